using System;
using System.Threading;
using FlexDeviceStandIn;
using Xunit;

namespace CytaRen.Tests.Core
{
  /// <summary>
  /// The network unit stand-in on 127.0.0.1:1500, the port the managers' Service always uses; the
  /// tests that reach it share this one collection so they never run at the same time.
  /// </summary>
  public sealed class NetworkUnitFixture : IDisposable
  {
    public NetworkUnitFixture()
    {
      // The requests' connect timeouts are short (100 ms); threads held by other tests of this
      // process must not delay the completion of a loopback connect beyond them.
      ThreadPool.SetMinThreads(Math.Max(32, Environment.ProcessorCount), Math.Max(32, Environment.ProcessorCount));
      Unit.Start();
    }

    public NetworkUnit Unit { get; } = new NetworkUnit { CpldVersion1 = 3, CpldVersion2 = 4 };

    public void Dispose() => Unit.Stop();
  }

  [CollectionDefinition(Name)]
  public class HwComCollection : ICollectionFixture<NetworkUnitFixture>
  {
    public const string Name = "HwCom port 1500";
  }
}

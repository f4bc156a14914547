/*
 * Checks how the device manager's scan merges the cards with the network unit reached through the
 * collection's fixture. It covers ordering by serial, which entry is kept when two serials
 * collide, and that an unreachable or silent host neither drops the cards nor stalls the scan. The
 * unit is shared by the whole collection, so the test that changes its serial puts it back in
 * finally.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using CytaRen.Core;
using Sytavio.Hardware.FlexCard;
using Xunit;

namespace CytaRen.Tests.Core
{
  [Collection(HwComCollection.Name)]
  public class DeviceManagerScanTests : DeviceManagerTestBase
  {
    public DeviceManagerScanTests(NetworkUnitFixture fixture) : base(fixture)
    {
    }

    [Fact]
    public async Task Scan_ListsCardsAndUnitBySerial_NetworkEntryWinsOnSharedSerial()
    {
      var serial = Fixture.Unit.SerialNumber;
      // Gives the unit the same serial as the type 14 card, 100002, so the result shows which of
      // the two entries is kept.
      Fixture.Unit.SerialNumber = 100002;
      try
      {
        var devices = (await Manager.GetDeviceAsync()).ToList();

        // Only two entries come back: the shared serial yields a single entry, and it is the
        // network unit's (devices[1]).
        Assert.Equal(new ulong[] { 100001, 100002 }, devices.Select(x => x.SerialNumber));
        var card = Assert.IsType<FlexCardDeviceInfo>(devices[0]);
        Assert.Equal(9, card.DeviceType);
        Assert.Equal(FlexCardDeviceId.FlexCardPMCII.ToString(), card.DeviceName);
        var unit = Assert.IsType<FlexDeviceDeviceInfo>(devices[1]);
        Assert.Equal(IPAddress.Loopback, unit.IPAddress);
        Assert.Equal(Fixture.Unit.DeviceType, unit.DeviceType);
        Assert.Equal(((FlexCardDeviceId)Fixture.Unit.DeviceType).ToString(), unit.DeviceName);
      }
      finally
      {
        Fixture.Unit.SerialNumber = serial;
      }
    }

    [Fact]
    public async Task Scan_UnreachableUnit_StillListsTheCards()
    {
      Manager.BroadCastAddresses = new[] { IPAddress.Parse("127.0.0.2") };

      var devices = await Manager.GetDeviceAsync();

      Assert.Equal(new ulong[] { 100001, 100002 }, devices.Select(x => x.SerialNumber));
      Assert.All(devices, x => Assert.IsType<FlexCardDeviceInfo>(x));
    }

    [Fact]
    public async Task Scan_SubnetAddressFindsUnitOnce_SkipsNullAndSilentHost()
    {
      // A host that accepts and never answers must not hold up the scan.
      var silent = new TcpListener(IPAddress.Parse("127.0.0.3"), 1500);
      silent.Start();
      try
      {
        // Both the subnet address and Loopback reach the unit, yet Assert.Single demands exactly
        // one unit entry; the null entry must be skipped without throwing.
        Manager.BroadCastAddresses = new[] { IPAddress.Parse("127.0.0.255"), null, IPAddress.Loopback };
        var scan = Manager.GetDeviceAsync();
        // WhenAny returns the scan task only if the scan finishes before the 20 s delay.
        Assert.Same(scan, await Task.WhenAny(scan, Task.Delay(TimeSpan.FromSeconds(20))));

        var unit = Assert.Single(await scan, x => x is FlexDeviceDeviceInfo);
        Assert.Equal(Fixture.Unit.SerialNumber, unit.SerialNumber);
      }
      finally
      {
        silent.Stop();
      }
    }
  }
}

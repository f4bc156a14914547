/*
 * Holds a named scan target that pairs a host address with a broadcast address; only the broadcast
 * address can change, and it raises change notifications.
 */
using System.Net;
using SYRAVEX.Avalonia.ViewModels;
using ReactiveUI.SourceGenerators;


namespace CytaRen.ViewModels
{
  public partial class BroadcastConfiguration : ViewModelBase
  {
    [Reactive] public partial IPAddress Broadcast { get; set; }


    /// <summary>
    /// Target entered by the user: the same address serves as both host and broadcast, with an
    /// empty description.
    /// </summary>
    public BroadcastConfiguration(IPAddress hostIp) : this("User specified", string.Empty, hostIp, hostIp) { }
    public BroadcastConfiguration(string name, string description, IPAddress hostIp, IPAddress broadcast)
    {
      Name = name;
      Description = description;
      HostIp = hostIp;
      Broadcast = broadcast;
    }

    public string      Name        { get; }
    public string      Description { get; }
    public IPAddress   HostIp      { get; }
  }
}

using System.Net;
using SYRAVEX.Avalonia.ViewModels;
using ReactiveUI.Fody.Helpers;


namespace CytaRen.ViewModels
{
  public class BroadcastConfiguration : ViewModelBase
  {
    /// <summary>
    /// Only Broadcast is reactive; the other properties are fixed at construction.
    /// </summary>
    [Reactive] public IPAddress Broadcast { get; set; }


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

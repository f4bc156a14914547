/*
 * Lists the local IPv4 addresses. GetNetworkInterfaces keeps the adapters that are up and are not
 * loopback. For each one it builds a NetworkInterfaceInfo whose IPAddressInfo entries pair every
 * IPv4 unicast address with the broadcast address that GetBroadcastAddress derives from the
 * address's mask. The two info classes only hold the values set in their constructors.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace CytaRen.Core
{
  /// <summary>
  /// The local network adapters that are up, without loopback, each with its IPv4 hosts and their
  /// broadcast addresses. Never null; empty when there is no such adapter.
  /// </summary>
  public static class NetworkHelper
  {
    public static IEnumerable<NetworkInterfaceInfo> GetNetworkInterfaces()
    {
      // Both the adapter list and each address list are materialised with ToList, so the system is
      // queried once and later enumeration sees a fixed snapshot.
      return NetworkInterface.GetAllNetworkInterfaces()
        .Where(x => x.OperationalStatus == OperationalStatus.Up && x.NetworkInterfaceType != NetworkInterfaceType.Loopback)
        .Select(x => new NetworkInterfaceInfo(x.Name, x.Description, x.GetIPProperties().UnicastAddresses
          .Where(a => a.Address.AddressFamily == AddressFamily.InterNetwork)
          .Select(a => new IPAddressInfo(a.Address, GetBroadcastAddress(a.Address, a.IPv4Mask)))
          .ToList()))
        .ToList();
    }

    private static IPAddress GetBroadcastAddress(IPAddress host, IPAddress mask)
    {
      // The host bits all set: 192.168.1.15 with 255.255.255.0 gives 192.168.1.255.
      var hostBytes = host.GetAddressBytes();
      var maskBytes = mask.GetAddressBytes();
      return new IPAddress(hostBytes.Select((b, i) => (byte)(b | ~maskBytes[i])).ToArray());
    }
  }

  public class NetworkInterfaceInfo
  {
    public NetworkInterfaceInfo(string name, string adapterDescription, IEnumerable<IPAddressInfo> ipAddressInfos)
    {
      this.Name = name;
      this.AdapterDescription = adapterDescription;
      this.IPAddressInfos = ipAddressInfos;
    }

    public string Name { get; }
    public string AdapterDescription { get; }
    public IEnumerable<IPAddressInfo> IPAddressInfos { get; }
  }

  public class IPAddressInfo
  {
    public IPAddressInfo(IPAddress host, IPAddress broadcastIp)
    {
      this.Host = host;
      this.BroadcastIp = broadcastIp;
    }

    public IPAddress Host { get; }
    public IPAddress BroadcastIp { get; }
  }
}

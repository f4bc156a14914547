using System.Net;
using System.Net.NetworkInformation;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    /// Represents settings of an ethernet frame filter.
    /// </summary>
    public class EthernetFilterConfiguration
    {
        /// <summary>
        /// Physical source address. To be disabled set to null.
        /// </summary>
        public PhysicalAddress SourcePhysicalAddress { get; set; }

        /// <summary>
        /// Physical destination address. To be disabled set to null.
        /// </summary>
        public PhysicalAddress DestinationPhysicalAddress { get; set; }

        /// <summary>
        /// VLAN Id in range 0-0X0FFF. To disable filtering by this feature set to null.
        /// </summary>
        public ushort? VlanId { get; set; }

        /// <summary>
        /// Ethernet type of frame.
        /// </summary>
        public ushort? EtherType { get; set; }

        /// <summary>
        /// Destination Ipv4 address. To be disabled set to null.
        /// </summary>
        public IPAddress DestinationIpv4Address { get; set; }

        /// <summary>
        /// Source Ipv4 address. To be disabled set to null.
        /// </summary>
        public IPAddress SourceIpv4Address { get; set; }

        /// <summary>
        /// Destination port of UDP or Tcp. To be disabled set to null and also by unseting <see cref="EtherType"/> parameter.Field <see cref="SourcePort"/> is used if this parameter is set to null.
        /// </summary>
        public ushort? DestinationPort { get; set; }

        /// <summary>
        /// Source port of UDP or Tcp.To be disabled set to null and also by unseting <see cref="EtherType"/> parameter.
        /// </summary>
        public ushort? SourcePort { get; set; }
    }
}

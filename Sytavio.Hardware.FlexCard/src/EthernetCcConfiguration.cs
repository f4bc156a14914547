using System;
using System.Net.NetworkInformation;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    /// Represents settings of an ethernet Cc channel.
    /// </summary>
    public class EthernetCcConfiguration
    {
        /// <summary>
        /// Observed ethernet mode.
        /// </summary>
        public EthernetMode Mode { get; set; }

        /// <summary>
        /// Physical address to transmit packets.
        /// </summary>
        public PhysicalAddress PhysicalAddress;

        /// <summary>
        /// The switch VSwitch for additional VLANs. Maximum possible records 10. Array will be truncated to 10 in case of exceeding 10 values.
        /// </summary>
        public short[] VLANsTags;

        /// <summary>
        /// Enables promiscuous mode.
        /// </summary>
        public bool PromiscuousMode { get; set; }
    }
}

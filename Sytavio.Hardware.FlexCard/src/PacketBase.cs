using System;
using System.Runtime.InteropServices;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    /// Base of every received packet. The layout is sequential because some packet classes ask
    /// for a sequential layout, and their base must have one too.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public abstract class PacketBase
    {
        /// <summary>
        /// The kind of the packet.
        /// </summary>
        public abstract PacketType Type { get; }

        /// <summary>
        /// Timestamp of the packet.
        /// </summary>
        public abstract uint TimeStamp { get; set; }
    }
}

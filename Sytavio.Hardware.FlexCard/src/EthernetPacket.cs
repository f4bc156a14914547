using System;
using System.Runtime.InteropServices;
using Sytavio.Hardware.FlexCard.Native;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    ///The ethernet events are used to receive ethernet frames via ethernet.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 8)]
    public class EthernetPacket : PacketBase
    {
        /// <summary>
        /// Construct a new instance with default values.
        /// </summary>
        public EthernetPacket() { }

        internal EthernetPacket(EthernetPacketInternal packetInternal)
        {
            TimeStamp = packetInternal.TimeStamp;
            PayloadLength = packetInternal.PayloadLength;
            Cc = packetInternal.CC;
            // Data is never null, and a zero length yields an empty array. The copy is skipped at
            // zero, so the native pointer is not read in that case.
            Data = new byte[PayloadLength];
            if (PayloadLength > 0)
                Marshal.Copy(packetInternal.Data, Data, 0, (int)PayloadLength);
        }

        /// <inheritdoc />
        public override PacketType Type => PacketType.PacketTypeEthernet;

        /// <inheritdoc />
        public override uint TimeStamp { get; set; }

        /// <summary>
        /// Shows the length in bytes of ethernet packet payload thatis, the actual data bytes.
        /// </summary>
        public uint PayloadLength { get; set; }

        /// <summary>
        /// Specifies the cc unit that has received this packet.
        /// </summary>
        public Cc Cc { get; set; }

        /// <summary>
        /// Payload raw data.
        /// </summary>
        public byte[] Data { get; set; }
    }
}

using Sytavio.Hardware.FlexCard.Native;
using System;
using System.Runtime.InteropServices;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    ///     Class that holds information from hardware to application when receiving a message from the CAN FD controller.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public class CANFDPacket : PacketBase
    {
        /// <summary>
        ///     Constructor for the <see cref="CANFDPacket" /> class. Used for serializing.
        /// </summary>
        /// <param name="packetInternal">The internal packet data to deserialize.</param>
        internal CANFDPacket(CANFDPacketInternal packetInternal)
        {
            // Bits 0 to 28 of Bf1 hold the identifier, enough for a 29-bit extended ID. Bit 29 is
            // the extended flag.
            Id = Bitfield.GetValue(packetInternal.Bf1, 0, 29);
            ExtendedId = Bitfield.GetValue(packetInternal.Bf1, 29);
            // Only the low word goes into TimeStamp; the full 64-bit value is assembled on the
            // next line.
            TimeStamp = packetInternal.TimeStampLow;
            TimeStampLong = ((ulong)packetInternal.TimeStampHigh << 32) | packetInternal.TimeStampLow;
            // In Bf2, bits 0 to 7 hold the buffer number, bits 8 to 11 the DLC, and the flags run
            // from bit 12 to bit 17.
            BufferNumber = Bitfield.GetValue(packetInternal.Bf2, 0, 8);
            DLC = Bitfield.GetValue(packetInternal.Bf2, 8, 4);
            Direction = Bitfield.GetValue(packetInternal.Bf2, 12);
            RemoteFrame = Bitfield.GetValue(packetInternal.Bf2, 13);
            MessageLost = Bitfield.GetValue(packetInternal.Bf2, 14);
            FdFormat = Bitfield.GetValue(packetInternal.Bf2, 15);
            BitRateSwitch = Bitfield.GetValue(packetInternal.Bf2, 16);
            ESI = Bitfield.GetValue(packetInternal.Bf2, 17);
            Cc = packetInternal.CC;
            // The CAN FD DLC is a code and must be converted to a byte count; the array is sized
            // from the converted length, not from the code.
            var length = FlexCardCommonHelper.ConvertCodedCanFdDlcToRealLength(DLC);
            Data = new byte[length];
            // Marshal.Copy is skipped for a length of zero, which leaves an empty array.
            if (length > 0)
            {
                Marshal.Copy(packetInternal.Data, Data, 0, length);
            }
        }

        /// <summary>
        ///     Constructor for <see cref="CANFDPacket" />, that allows manual creation of CANFD packets. Generally, you should not
        ///     need to create packets yourself.
        /// </summary>
        public CANFDPacket()
        {
        }

        /// <summary>
        ///     The type of the packet
        /// </summary>
        public override PacketType Type => PacketType.PacketTypeCANFD;

        /// <summary>
        ///     CAN Identifier
        /// </summary>
        public uint Id { get; set; }

        /// <summary>
        ///     Type of CAN identifier
        ///     Each buffer can either be configured independently to process messages with "standard" or "extended" identifier.
        ///     MCAN supports both identifier formats.
        /// </summary>
        public bool ExtendedId { get; set; }

        /// <inheritdoc />
        public override uint TimeStamp { get; set; }

        /// <summary>
        ///     Timestamp of the 64-bit transmitted or received CAN packet.
        /// </summary>
        public ulong TimeStampLong { get; set; }

        /// <summary>
        ///     Buffer number onto which the current CAN identifier is transmitted.
        /// </summary>
        public uint BufferNumber { get; set; }

        /// <summary>
        ///     Data Length code of the received message frame.
        /// </summary>
        public uint DLC { get; set; }

        /// <summary>
        ///     Direction of the received CAN packet.
        /// </summary>
        public bool Direction { get; set; }

        /// <summary>
        ///     True if a remote frame is received.
        /// </summary>
        public bool RemoteFrame { get; set; }

        /// <summary>
        ///     New data was written while the Rx message buffer was configured
        ///     to be read, resulting in loss of previously stored data.
        /// </summary>
        public bool MessageLost { get; set; }

        /// <summary>
        ///     True if a CAN FD frame is received.
        /// </summary>
        public bool FdFormat { get; set; }

        /// <summary>
        ///     True if the data field of a CAN FD frame is sent with bit rate switching.
        /// </summary>
        public bool BitRateSwitch { get; set; }

        /// <summary>
        ///     CAN FD: Error State Indicator of the transmitting node.
        /// </summary>
        public bool ESI { get; set; }

        /// <summary>
        ///     The CC interface in use.
        /// </summary>
        public Cc Cc { get; set; }

        /// <summary>
        ///     Data received.
        /// </summary>
        public byte[] Data { get; set; }
    }
}

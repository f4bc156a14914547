using Sytavio.Hardware.FlexCard.Native;
using System;
using System.Runtime.InteropServices;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    ///     Class that holds information from hardware to application when receiving a message from the CAN controller.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public class CANPacket : PacketBase
    {
        /// <summary>
        ///     Constructor for the CANPacket class. Used for serialization.
        /// </summary>
        /// <param name="packetInternal">The internal packet to deserialize.</param>
        internal CANPacket(CANPacketInternal packetInternal)
        {
            // The identifier comes from bits 0 to 28 of Bf1, and bit 29 is the extended-format
            // flag.
            Id = Bitfield.GetValue(packetInternal.Bf1, 0, 29);
            ExtendedId = Bitfield.GetValue(packetInternal.Bf1, 29);
            TimeStamp = packetInternal.TimeStamp;
            // Bf2 layout: buffer number in bits 0 to 7, DLC in bits 8 to 11, then direction,
            // remote frame and message lost in bits 12 to 14.
            BufferNumber = Bitfield.GetValue(packetInternal.Bf2, 0, 8);
            DLC = Bitfield.GetValue(packetInternal.Bf2, 8, 4);
            Direction = Bitfield.GetValue(packetInternal.Bf2, 12);
            RemoteFrame = Bitfield.GetValue(packetInternal.Bf2, 13);
            MessageLost = Bitfield.GetValue(packetInternal.Bf2, 14);
            Cc = packetInternal.CC;
            // The payload is the native 64-bit data field split into 8 bytes in machine byte
            // order.
            Data = BitConverter.GetBytes(packetInternal.Data);
        }

        /// <summary>
        ///     Constructor for the <see cref="CANPacket"/> class, that allows manual creation of CAN packets. Generally, you
        ///     should not need to create packets yourself.
        /// </summary>
        public CANPacket()
        {
        }

        /// <summary>
        ///     The packet type
        /// </summary>
        public override PacketType Type => PacketType.PacketTypeCAN;

        /// <summary>
        ///     CAN Identifier.
        /// </summary>
        public uint Id { get; set; }

        /// <summary>
        ///     Type of CAN identifier
        ///     Each buffer can either be configured independently to process messages with "standard" or "extended" identifier.
        ///     MCAN supports both identifier formats.
        /// </summary>
        public bool ExtendedId { get; set; }

        /// <inheritdoc />
        public sealed override uint TimeStamp { get; set; }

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
        ///     The CC interface in use.
        /// </summary>
        public Cc Cc { get; set; }

        /// <summary>
        ///     Data received.
        /// </summary>
        public byte[] Data { get; set; }
    }
}

using Sytavio.Hardware.FlexCard.Native;
using System;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    ///     Class that holds information from hardware to application when receiving a error message from the CAN FD
    ///     controller.
    /// </summary>
    [Serializable]
    public class CANFDErrorPacket : PacketBase
    {
        /// <summary>
        ///     Constructor for the <see cref="CANFDErrorPacket"/> class. Used for serializing.
        /// </summary>
        /// <param name="packetInternal">The internal packet to copy data from</param>
        internal CANFDErrorPacket(CANFDErrorPacketInternal packetInternal)
        {
            // Fields from the native error report are copied unchanged.
            ErrType = packetInternal.ErrType;
            State = packetInternal.State;
            // TimeStamp keeps only the low 32 bits so it stays compatible with the base class;
            // TimeStampLong holds the full value.
            TimeStamp = packetInternal.TimeStampLow;
            // The high word is cast to ulong before shifting, so no bits are lost: with high 1 and
            // low 5 the result is 4294967301.
            TimeStampLong = ((ulong)packetInternal.TimeStampHigh << 32) | packetInternal.TimeStampLow;
            ReceiveErrorCounter = packetInternal.ReceiveErrorCounter;
            TransmitErrorCounter = packetInternal.TransmitErrorCounter;
            Cc = packetInternal.CC;
        }

        /// <summary>
        ///     Constructor for the <see cref="CANFDErrorPacket" /> class, that allows manual creation of CANFD error packets.
        ///     Generally, you should not need to create packets yourself.
        /// </summary>
        public CANFDErrorPacket()
        {
        }

        /// <inheritdoc />
        /// <summary>
        ///     The type of the packet
        /// </summary>
        public override PacketType Type => PacketType.PacketTypeCANFDError;

        /// <summary>
        ///     Returns the <see cref="CANErrorType" /> of the packet. Whether it is a sent or received packet.
        /// </summary>
        public CANErrorType ErrType { get; set; }

        /// <summary>
        ///     Returns the <see cref="CANCcState" /> of the packet. NominalCCState or DataCCState
        /// </summary>
        public CANCcState State { get; set; }

        /// <inheritdoc />
        /// <summary>
        ///     Returns the Timestamp of the packet (32bit)
        /// </summary>
        public override uint TimeStamp { get; set; }

        /// <summary>
        ///     Returns the Timestamp of the packet (64-bit)
        /// </summary>
        public ulong TimeStampLong { get; set; }

        /// <summary>
        ///     Returns amount of receive errors
        /// </summary>
        public uint ReceiveErrorCounter { get; set; }

        /// <summary>
        ///     Returns amount of transmit errors
        /// </summary>
        public uint TransmitErrorCounter { get; set; }

        /// <summary>
        ///     Returns the selected CC interface by the user <see cref="CANMonitoringMode" /> of the packet.
        /// </summary>
        public Cc Cc { get; set; }
    }
}

using Sytavio.Hardware.FlexCard.Native;
using System;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    ///     Control Register Error Packet
    ///     Class that holds information from hardware to application when receiving a error message from the CAN controller.
    /// </summary>
    [Serializable]
    public class CANErrorPacket : PacketBase
    {
        /// <summary>
        ///     Constructor for the CANError packet. Used for serializing.
        /// </summary>
        /// <param name="packetInternal">The internal packet to copy data from.</param>
        internal CANErrorPacket(FcCANErrorPacketInternal packetInternal)
        {
            // All fields are copied one to one from the native error report.
            ErrType = packetInternal.ErrType;
            State = packetInternal.State;
            // The native packet has only a 32-bit timestamp, unlike the CAN FD error packet.
            TimeStamp = packetInternal.TimeStamp;
            ReceiveErrorCounter = packetInternal.ReceiveErrorCounter;
            TransmitErrorCounter = packetInternal.TransmitErrorCounter;
            Cc = packetInternal.CC;
        }

        /// <summary>
        ///     Constructor for the <see cref="CANErrorPacket" /> class, that allows manual creation of CAN error packets.
        ///     Generally, you should not need to create packets yourself.
        /// </summary>
        public CANErrorPacket()
        {
        }

        /// <summary>
        ///     Returns the <see cref="PacketType" /> of the packet.
        /// </summary>
        public override PacketType Type => PacketType.PacketTypeCANError;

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
        public sealed override uint TimeStamp { get; set; }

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

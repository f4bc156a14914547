using System;
using Sytavio.Hardware.FlexCard.Native;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    ///The error events are used to indicate to a network node a detected error with description.
    /// </summary>
    [Serializable]
    public class ErrorPacket : PacketBase
    {
        /// <summary>
        /// Construct a new instance with default values.
        /// </summary>
        public ErrorPacket() { }

        /// <summary>
        /// Flag is assigned first because SetFlaggedClass uses it to choose which info object to
        /// build.
        /// </summary>
        internal ErrorPacket(ErrorPacketInternal packetInternal)
        {
            Flag = packetInternal.Flag;
            TimeStamp = packetInternal.TimeStamp;
            CycleCount = packetInternal.CycleCount;
            SetFlaggedClass(Flag, packetInternal);
            Cc = packetInternal.CC;
        }

        /// <inheritdoc />
        public override PacketType Type => PacketType.PacketTypeError;

        /// <summary>
        /// Indicates the error occured with the received flexray packet.
        /// </summary>
        public ErrorPacketFlag Flag { get; set; }

        /// <inheritdoc/>
        public override sealed uint TimeStamp { get; set; }

        /// <summary>
        /// Shows the macrotick cycle count.
        /// </summary>
        public uint CycleCount { get; set; }

        /// <summary>
        /// The provided additional information. It is interpreted if <see cref="ErrorPacketFlag"/> is <see cref="ErrorPacketFlag.ErrPOCErrorModeChanged"/>.
        /// </summary>
        public ErrPOCErrorModeChangedInfo ErrPOCErrorModeChangedInfo { get; set; }

        /// <summary>
        /// The provided additional information. It is interpreted if <see cref="ErrorPacketFlag"/> is <see cref="ErrorPacketFlag.ErrSyncFramesBelowMinimum"/> or <see cref="ErrorPacketFlag.ErrSyncFrameOverflow"/>.
        /// </summary>
        public ErrSyncFramesInfo ErrSyncFramesInfo { get; set; }

        /// <summary>
        /// The provided additional info of slot status element. It is interpreted if <see cref="ErrorPacketFlag"/> is <see cref="ErrorPacketFlag.ErrSyntax"/> , <see cref="ErrorPacketFlag.ErrContent"/>,<see cref="ErrorPacketFlag.ErrSlotBoundaryViolation"/>,<see cref="ErrorPacketFlag.ErrTransmissionAcrossBoundary"/>,<see cref="ErrorPacketFlag.ErrLatestTransmitViolation"/>,<see cref="ErrorPacketFlag.ErrSyntaxSW"/> ,<see cref="ErrorPacketFlag.ErrSlotBoundaryViolationSW"/>,<see cref="ErrorPacketFlag.ErrTransmissionConflictSW"/>,<see cref="ErrorPacketFlag.ErrSyntaxNIT"/>,or <see cref="ErrorPacketFlag.ErrSlotBoundaryViolationNIT"/>.
        /// </summary>
        /// <remarks>
        /// For the <see cref="ErrorPacketFlag"/> values <see cref="ErrorPacketFlag.ErrTransmissionAcrossBoundary"/>,<see cref="ErrorPacketFlag.ErrLatestTransmitViolation"/>,<see cref="ErrorPacketFlag.ErrSyntaxSW"/> ,<see cref="ErrorPacketFlag.ErrSlotBoundaryViolationSW"/>,<see cref="ErrorPacketFlag.ErrTransmissionConflictSW"/> the value of <see cref="ErrSlotInfo"/> represent the channel but not the SlotID (<see cref="ErrSlotInfo.SlotCount"/> will be 0)!
        /// </remarks>
        public ErrSlotInfo ErrSlotInfo { get; set; }

        /// <summary>
        /// The provided additional info of communication error element. It is interpreted if the <see cref="ErrorPacketFlag"/> is <see cref="ErrorPacketFlag.ErrClockCorrectionFailure"/> .
        /// </summary>
        public ErrClockCorrectionFailureInfo ErrClockCorrectionFailureInfo { get; set; }

        /// <summary>
        /// The provided additional info of communication error element. It is interpreted if the <see cref="ErrorPacketFlag"/> is <see cref="ErrorPacketFlag.ErrFlexDeviceCommunication"/>, <see cref="ErrorPacketFlag.ErrParityError"/>, <see cref="ErrorPacketFlag.ErrReceiveFIFOOverrun"/>, <see cref="ErrorPacketFlag.ErrEmptyFIFOAccess"/> , <see cref="ErrorPacketFlag.ErrIllegalInputBufferAccess"/> or <see cref="ErrorPacketFlag.ErrIllegalOutputbufferAccess"/>.
        /// </summary>
        public ErrCommunicationInfo ErrCommunicationInfo { get; set; }

        /// <summary>
        /// Specifies the communication controller unit that has received this packet.
        /// </summary>
        public Cc Cc { get; set; }

        /// <summary>
        /// At most one info property is set per packet. For a flag not listed in the switch, every
        /// info property stays null and no exception is raised.
        /// </summary>
        private void SetFlaggedClass(ErrorPacketFlag flag, ErrorPacketInternal packetInternal)
        {
            // Joins the two 32-bit words with AdditionalInfoUnion2 as the high half. Example:
            // Union1 = 0x5 and Union2 = 0x7 give 0x0000000700000005.
            ulong info = ((ulong)packetInternal.AdditionalInfoUnion2 << 32) + packetInternal.AdditionalInfoUnion1;

            switch (flag)
            {
                case ErrorPacketFlag.ErrPOCErrorModeChanged:
                    ErrPOCErrorModeChangedInfo = new ErrPOCErrorModeChangedInfo(info);
                    return;
                case ErrorPacketFlag.ErrSyncFramesBelowMinimum:
                case ErrorPacketFlag.ErrSyncFrameOverflow:
                    ErrSyncFramesInfo = new ErrSyncFramesInfo(info);
                    return;
                case ErrorPacketFlag.ErrSyntax:
                case ErrorPacketFlag.ErrContent:
                case ErrorPacketFlag.ErrSlotBoundaryViolation:
                case ErrorPacketFlag.ErrTransmissionAcrossBoundary:
                case ErrorPacketFlag.ErrLatestTransmitViolation:
                case ErrorPacketFlag.ErrTransmissionConflictSW:
                case ErrorPacketFlag.ErrSyntaxSW:
                case ErrorPacketFlag.ErrSlotBoundaryViolationSW:
                case ErrorPacketFlag.ErrSyntaxNIT:
                case ErrorPacketFlag.ErrSlotBoundaryViolationNIT:
                    ErrSlotInfo = new ErrSlotInfo(info);
                    return;
                case ErrorPacketFlag.ErrClockCorrectionFailure:
                    ErrClockCorrectionFailureInfo = new ErrClockCorrectionFailureInfo(info);
                    return;
                case ErrorPacketFlag.ErrFlexDeviceCommunication:
                case ErrorPacketFlag.ErrParityError:
                case ErrorPacketFlag.ErrReceiveFIFOOverrun:
                case ErrorPacketFlag.ErrEmptyFIFOAccess:
                case ErrorPacketFlag.ErrIllegalInputBufferAccess:
                case ErrorPacketFlag.ErrIllegalOutputbufferAccess:
                    // This group takes the two raw words rather than the combined value, because
                    // each word carries its own field.
                    ErrCommunicationInfo = new ErrCommunicationInfo(packetInternal.AdditionalInfoUnion1, packetInternal.AdditionalInfoUnion2);
                    return;
            }
        }
    }
}

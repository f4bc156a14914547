using System;
using System.Runtime.InteropServices;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    /// The provided additional info of slot status element. It is interpreted if <see cref="ErrorPacketFlag"/> is <see cref="ErrorPacketFlag.ErrSyntax"/> , <see cref="ErrorPacketFlag.ErrContent"/>,<see cref="ErrorPacketFlag.ErrSlotBoundaryViolation"/>, <see cref="ErrorPacketFlag.ErrTransmissionAcrossBoundary"/>, <see cref="ErrorPacketFlag.ErrLatestTransmitViolation"/>, <see cref="ErrorPacketFlag.ErrSyntaxSW"/> ,<see cref="ErrorPacketFlag.ErrSlotBoundaryViolationSW"/>,<see cref="ErrorPacketFlag.ErrTransmissionConflictSW"/>, <see cref="ErrorPacketFlag.ErrSyntaxNIT"/>,or <see cref="ErrorPacketFlag.ErrSlotBoundaryViolationNIT"/>.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 8)]
    public class ErrSlotInfo
    {
        internal ErrSlotInfo() { }

        /// <summary>
        /// The low 32 bits hold the channel and the high 32 bits hold the slot count. Example:
        /// 0x0000001000000001 gives channel 1 and SlotCount 16. For the flags named in the remarks,
        /// the high half is 0.
        /// </summary>
        internal ErrSlotInfo(ulong additionalInfoUnion)
        {
            // Convert.ToInt32 throws OverflowException if the low word is 0x80000000 or above.
            Channel = (Channel)Convert.ToInt32(additionalInfoUnion & 0xFFFFFFFF);
            SlotCount = Convert.ToUInt32((additionalInfoUnion & 0xFFFFFFFF00000000) >> 32);
        }

        /// <summary>
        /// Shows the channel(s) the data were transmitted or received on.
        /// </summary>
        /// <remarks>
        /// For the <see cref="ErrorPacketFlag"/> values <see cref="ErrorPacketFlag.ErrTransmissionAcrossBoundary"/>,<see cref="ErrorPacketFlag.ErrLatestTransmitViolation"/>,<see cref="ErrorPacketFlag.ErrSyntaxSW"/> ,<see cref="ErrorPacketFlag.ErrSlotBoundaryViolationSW"/>,<see cref="ErrorPacketFlag.ErrTransmissionConflictSW"/> the channel value represent the channel but not the SlotID (<see cref="SlotCount"/> will be 0)!
        /// </remarks>
        public Channel Channel { get; set; }

        /// <summary>
        /// Shows the number of slot in which error detected.
        /// </summary>
        /// <remarks>
        /// For the <see cref="ErrorPacketFlag"/> values <see cref="ErrorPacketFlag.ErrTransmissionAcrossBoundary"/>,<see cref="ErrorPacketFlag.ErrLatestTransmitViolation"/>,<see cref="ErrorPacketFlag.ErrSyntaxSW"/> ,<see cref="ErrorPacketFlag.ErrSlotBoundaryViolationSW"/>,<see cref="ErrorPacketFlag.ErrTransmissionConflictSW"/> the channel value represent the channel but not the SlotID (<see cref="SlotCount"/> will be 0)!
        /// </remarks>
        public uint SlotCount { get; set; }
    }
}

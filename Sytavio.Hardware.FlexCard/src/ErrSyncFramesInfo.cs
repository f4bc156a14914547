using System;
using Sytavio.Hardware.FlexCard.Native;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    /// The provided additional info. It is interpreted if error is of type <see cref="ErrorPacketFlag.ErrSyncFramesBelowMinimum"/> or <see cref="ErrorPacketFlag.ErrSyncFrameOverflow"/>.
    /// </summary>
    [Serializable]
    public class ErrSyncFramesInfo
    {
        internal ErrSyncFramesInfo() { }

        /// <summary>
        /// The four 4-bit counts start at bit 0 here, unlike the clock correction info where they
        /// start at bit 4. Example: BfSync = 0x4321 gives EvenA 1, EvenB 2, OddA 3, OddB 4.
        /// </summary>
        internal ErrSyncFramesInfo(ErrSyncFramesInfoInternal infoInternal)
        {
            SyncFramesEvenA = infoInternal.BfSync & 0xF;
            SyncFramesEvenB = (infoInternal.BfSync & 0xF0) >> 4;
            SyncFramesOddA = (infoInternal.BfSync & 0xF00) >> 8;
            SyncFramesOddB = (infoInternal.BfSync & 0xF000) >> 12;
        }

        /// <summary>
        /// Only the low 16 bits are read, and each count stays within 0-15.
        /// </summary>
        internal ErrSyncFramesInfo(ulong additionalInfoUnion)
        {
            SyncFramesEvenA = Convert.ToUInt32(additionalInfoUnion & 0xF);
            SyncFramesEvenB = Convert.ToUInt32((additionalInfoUnion & 0xF0) >> 4);
            SyncFramesOddA = Convert.ToUInt32((additionalInfoUnion & 0xF00) >> 8);
            SyncFramesOddB = Convert.ToUInt32((additionalInfoUnion & 0xF000) >> 12);
        }

        /// <summary>
        /// The number of sync frames on channel A for even cycles in startup and wakeup.
        /// </summary>
        public uint SyncFramesEvenA { get; set; }

        /// <summary>
        /// The number of sync frames on channel B for even cycles in startup and wakeup.
        /// </summary>
        public uint SyncFramesEvenB { get; set; }

        /// <summary>
        /// The number of sync frames on channel A for odd cycles in startup and wakeup.
        /// </summary>
        public uint SyncFramesOddA { get; set; }

        /// <summary>
        /// The number of sync frames on channel B for odd cycles in startup and wakeup.
        /// </summary>
        public uint SyncFramesOddB { get; set; }
    }
}

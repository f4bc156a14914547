using System;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    /// The provided additional info of communication error element. It is interpreted if error is of type <see cref="ErrorPacketFlag.ErrClockCorrectionFailure"/>.
    /// </summary>
    [Serializable]
    public class ErrClockCorrectionFailureInfo
    {
        internal ErrClockCorrectionFailureInfo() { }

        /// <summary>
        /// Layout: bits 0-3 are the four correction flags, then four 4-bit sync frame counts
        /// starting at bit 4. Keep this in step with the ulong overload.
        /// </summary>
        internal ErrClockCorrectionFailureInfo(Native.ErrClockCorrectionFailureInfoInternal infoInternal)
        {
            MissingRateCorrection = (infoInternal.Bf1 & 0x1) == 0x1;
            RateCorrectionLimitReached = (infoInternal.Bf1 & 0x2) >> 1 == 0x1;
            OffsetCorrectionLimitReached = (infoInternal.Bf1 & 0x4) >> 2 == 0x1;
            MissingOffsetCorrection = (infoInternal.Bf1 & 0x8) >> 3 == 0x1;
            // Each count is a 4-bit field, so its range is 0-15. Example: Bf1 = 0x21A0 gives EvenA
            // 10, EvenB 1, OddA 2, OddB 0, and all four flags false.
            SyncFramesEvenA = (infoInternal.Bf1 & 0xF0) >> 4;
            SyncFramesEvenB = (infoInternal.Bf1 & 0xF00) >> 8;
            SyncFramesOddA = (infoInternal.Bf1 & 0xF000) >> 12;
            SyncFramesOddB = (infoInternal.Bf1 & 0xF0000) >> 16;
        }

        /// <summary>
        /// ErrorPacket calls this with the two info words combined. Only the low 20 bits are read,
        /// so the upper word never affects the result.
        /// </summary>
        internal ErrClockCorrectionFailureInfo(ulong additionalInfoUnion)
        {
            MissingRateCorrection = (additionalInfoUnion & 0x1) == 0x1;
            RateCorrectionLimitReached = (additionalInfoUnion & 0x2) >> 1 == 0x1;
            OffsetCorrectionLimitReached = (additionalInfoUnion & 0x4) >> 2 == 0x1;
            MissingOffsetCorrection = (additionalInfoUnion & 0x8) >> 3 == 0x1;
            // The masked value is at most 15, so Convert.ToUInt32 cannot overflow.
            SyncFramesEvenA = Convert.ToUInt32((additionalInfoUnion & 0xF0) >> 4);
            SyncFramesEvenB = Convert.ToUInt32((additionalInfoUnion & 0xF00) >> 8);
            SyncFramesOddA = Convert.ToUInt32((additionalInfoUnion & 0xF000) >> 12);
            SyncFramesOddB = Convert.ToUInt32((additionalInfoUnion & 0xF0000) >> 16);
        }

        /// <summary>
        /// A valid rate correction value is missing as the initial measurement remains unsuccessful.
        /// </summary>
        public bool MissingRateCorrection { get; set; }

        /// <summary>
        /// The rate correction value has reached a controller implementation specific maximum limit.
        /// </summary>
        public bool RateCorrectionLimitReached { get; set; }

        /// <summary>
        /// The offset correction value has reached a controller implementation specific maximum limit.
        /// </summary>
        public bool OffsetCorrectionLimitReached { get; set; }

        /// <summary>
        /// A valid offset correction value is missing as the initial measurement remains unsuccessful.
        /// </summary>
        public bool MissingOffsetCorrection { get; set; }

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

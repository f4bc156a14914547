using System;
using Sytavio.Hardware.FlexCard.Native;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    /// Base class for packets with info information.
    /// </summary>
  
    [Serializable]
    public class InfoPacket : PacketBase
    {
        public InfoPacket()
        { }

        internal InfoPacket(InfoPacketInternal packetInternal)
        {
            // Unpacks the native bit fields. Example: BfCorrection1 = 0x00003005 gives
            // RateCorrection 5 and OffsetCorrection 3.
            this.CurrentCycle = packetInternal.CurrentCycle;
            this.TimeStamp = packetInternal.TimeStamp;

            // Rate correction
            this.RateCorrection = packetInternal.BfCorrection1 & 0x00000FFF;

            // Offset correction
            this.OffsetCorrection = (packetInternal.BfCorrection1 & 0x7FFFF000) >> 12;

            // Correction failed counter
            this.ClockCorrectionFailedCounter = packetInternal.BfCorrection2 & 0x0000000F;

            // Passive to active count
            this.PassiveToActiveCount = (packetInternal.BfCorrection2 & 0x000001F0) >> 4;

            // Cc is copied straight from the packet.
            this.Cc = packetInternal.CC;
        }

        #region Members

        public override PacketType Type
        {
            // Fixed for this class, so the packet type never depends on the data.
            get { return PacketType.PacketTypeInfo; }
        }

        /// <summary>
        /// Current macrocycle number.
        /// </summary>
        public uint CurrentCycle { get; set; }

        /// <summary>
        /// Timestamp relative to cluster time in ns.
        /// </summary>
        public sealed override uint TimeStamp { get; set; }

        /// <summary>
        /// Calculated oscillator correction for the actual macrocycle.
        /// </summary>
        public uint RateCorrection { get; set; }

        /// <summary>
        /// Calculated clock offset correction.
        /// </summary>
        public uint OffsetCorrection { get; set; }

        /// <summary>
        /// Counter indicates how often any oscillation correction calculation has failed (reset at poc:normal active) [0 .. 15].
        /// </summary>
        public uint ClockCorrectionFailedCounter { get; set; }

        /// <summary>
        /// Counter indicates how often the protocol has made the step from active to passive (reset at poc:normal active) [0 .. 31].
        /// </summary>
        public uint PassiveToActiveCount { get; set; }

        /// <summary>
        /// CC state at the end of the info frame.
        /// </summary>
        public Cc Cc { get; set; }

        #endregion
    }
}

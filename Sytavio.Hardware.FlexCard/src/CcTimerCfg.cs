using Sytavio.Hardware.FlexCard.Native;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    /// Represents the configuration of the Cc-Unit's Timer.
    /// </summary>
    public class CcTimerCfg
    {
        /// <summary>
        /// Construct a new object with default values.
        /// </summary>
        public CcTimerCfg() { }

        /// <summary>
        /// Unpacks one native bitfield word into three settings. The bit offsets used here must
        /// match the native layout.
        /// </summary>
        internal CcTimerCfg(CcTimerCfgInternal intern)
        {
            ContinuousMode = Bitfield.GetValue(intern.Bf, 0);
            CycleCounterFilter = Bitfield.GetValue(intern.Bf, 1, 7);
            MacrotickOffset = Bitfield.GetValue(intern.Bf, 8, 14);
        }

        /// <summary>
        /// Shows the status of continuous mode of timer. If true then cycle counter in DCA is enabled.
        /// </summary>
        public bool ContinuousMode { get; set; }

        /// <summary>
        /// The cycle counter filter value. Valid when <see cref="ContinuousMode"/>=false.
        /// </summary>
        public uint CycleCounterFilter { get; set; }

        /// <summary>
        /// Specifies the offset for Macrotick counter. Valid when <see cref="ContinuousMode"/>=true.
        /// </summary>
        public uint MacrotickOffset { get; set; }
    }
}

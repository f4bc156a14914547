namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    /// Timestamp behavior of the card.
    /// </summary>
    public class TimeStampCfg
    {
        /// <summary>
        /// Source of the timestamps.
        /// </summary>
        public TimeStampSourceMode Mode { get; set; }
    }
}

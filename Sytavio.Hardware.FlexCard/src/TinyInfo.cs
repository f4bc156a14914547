using Sytavio.Hardware.FlexCard.Native;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    /// Transceiver fitted in one TinySlot.
    /// </summary>
    public class TinyInfo
    {
        internal TinyInfo(TinyInfoInternal info)
        {
            TinyType = info.TinyType;
        }

        /// <summary>
        /// Type of the transceiver.
        /// </summary>
        public TinyType TinyType { get; set; }
    }
}

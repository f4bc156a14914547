using Sytavio.Hardware.FlexCard.Native;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    /// Managed snapshot of the card's hardware and software info, copied out of driver memory by
    /// GetInfoFlexCard.
    /// </summary>
    public class Info
    {
        public Info()
        {
        }

        internal Info(InfoInternal info)
        {
            this.FlexCardId = info.FlexCardId;
            this.UserDefinedCardId = info.UserDefinedCardId;
            this.InfoSoftware = new InfoSw(info.InfoSoftware);
            this.InfoHardware = new InfoHw(info.InfoHardware);
            // Only bit 0 of BusyBf is read as the busy flag.
            Busy = Bitfield.GetValue(info.BusyBf, 0);            
        }

        #region Properties

        /// <summary>
        /// Gets or sets the FlexCard Id.
        /// </summary>
        /// <value>
        /// The FlexCard Id.
        /// </value>
        public virtual uint FlexCardId { get; set; }

        /// <summary>
        /// Gets or sets the user defined card Id.
        /// </summary>
        /// <value>
        /// The user defined card Id.
        /// </value>
        public virtual uint UserDefinedCardId { get; set; }

        /// <summary>
        /// Gets or sets the info software.
        /// </summary>
        /// <value>
        /// The info software.
        /// </value>
        public virtual InfoSw InfoSoftware { get; set; }

        /// <summary>
        /// Gets or sets the info hardware.
        /// </summary>
        /// <value>
        /// The info hardware.
        /// </value>
        public virtual InfoHw InfoHardware { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether busy.
        /// </summary>
        /// <value> True or False
        /// </value>
        public virtual bool Busy { get; set; }

        #endregion        
    }
}

using Sytavio.Hardware.FlexCard.Native;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    /// Information about the flexcard firmware.
    /// </summary>
    public class FWInfo
    {
        internal FWInfo(FWInfoInternal infoInternal)
        {
            // Copies fields out of the native struct so that the managed object does not depend on
            // driver memory.
            this.NumberOfCCs = infoInternal.NumberOfCCs;
            this.FwVersion = infoInternal.FwVersion;
            // Only bit 0 of the native field counts as the active flag; the other bits are
            // ignored.
            this.IsActive = Bitfield.GetValue(infoInternal.IsActive, 0);
        }

        /// <summary>
        /// Gets or sets the number of CCs.
        /// </summary>
        /// <value>
        /// The number of CCs.
        /// </value>
        public NumberCC NumberOfCCs { get; set; }

        /// <summary>
        /// Gets or sets the FW version.
        /// </summary>
        /// <value>
        /// The FW version.
        /// </value>
        public VersionNumber FwVersion { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is active.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is active; otherwise, <c>false</c>.
        /// </value>
        public bool IsActive { get; set; }
    }
}

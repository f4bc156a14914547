using Sytavio.Hardware.FlexCard.Native;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    /// Software versions and license flags of one card, copied from the native struct.
    /// </summary>
    public class InfoSw
    {
        public InfoSw()
        {
        }

        internal InfoSw(InfoSwInternal info)
        {
            this.VersionBaseDll = info.VersionBaseDll;
            this.VersionDeviceDriver = info.VersionDeviceDriver;
            // LicDrvBitField holds the driver licenses in bits 0 to 3. Example: 0x05 sets the
            // first and third flags only. Higher bits are ignored.
            this.LicensedForLinuxDriver = (info.LicDrvBitField & 0x01) == 0x01;
            this.LicensedForWindowsDriver = ((info.LicDrvBitField >> 1) & 0x01) == 0x01;
            this.LicensedForXenomaiDriver = ((info.LicDrvBitField >> 2) & 0x01) == 0x01;
            this.LicensedForLabviewDriver = ((info.LicDrvBitField >> 3) & 0x01) == 0x01;
        }

        #region Properties

        /// <summary>
        /// Gets or sets the version base dll.
        /// </summary>
        /// <value>
        /// The version base dll.
        /// </value>
        public virtual VersionNumber VersionBaseDll { get; set; }

        /// <summary>
        /// Gets or sets the version device driver.
        /// </summary>
        /// <value>
        /// The version device driver.
        /// </value>
        public virtual VersionNumber VersionDeviceDriver { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the device is licensed for linux driver.
        /// </summary>
        public virtual bool LicensedForLinuxDriver { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the devices is licensed for windows driver.
        /// </summary>
        public virtual bool LicensedForWindowsDriver { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the devices is licensed for xenomai driver.
        /// </summary>
        public virtual bool LicensedForXenomaiDriver { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the devices is licensed for labview driver.
        /// </summary>
        public virtual bool LicensedForLabviewDriver { get; set; }

        #endregion
    }
}

using Sytavio.Hardware.FlexCard.Native;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    /// Hardware details of one card, copied from the native struct, including a list built from a
    /// native linked list.
    /// </summary>
    public class InfoHw
    {
        public InfoHw()
        {
        }

        internal InfoHw(InfoHwInternal info)
        {
            this.Serial = info.Serial;
            this.DeviceId = info.DeviceId;
            this.VersionHardware = info.VersionHardware;
            this.VersionFirmware = info.VersionFirmware;
            this.SupportedCCs = info.SupportedCCs;
            this.LicensedCCs = info.LicensedCCs;
            this.UseableCCs = info.UseableCCs;
            this.ListVersionCC = GetVersionCCList(info.VersionCC);
            // Only a raw value of exactly 1 gives true. Any other nonzero value gives false.
            this.FullCommunicationControllerAccess = info.FullCommunicationControllerAccess == 1;
        }

        #region Properties

        /// <summary>
        /// Gets or sets the serial.
        /// </summary>
        /// <value>
        /// The serial.
        /// </value>
        public virtual ulong Serial { get; set; }

        /// <summary>
        /// Gets or sets the device identifier.
        /// </summary>
        /// <value>
        /// The device identifier.
        /// </value>
        public virtual FlexCardDeviceId DeviceId { get; set; }

        /// <summary>
        /// Gets or sets the FW version.
        /// </summary>
        /// <value>
        /// The FW version.
        /// </value>
        public virtual VersionNumber VersionFirmware { get; set; }

        /// <summary>
        /// Gets or sets the version hardware.
        /// </summary>
        /// <value>
        /// The version hardware.
        /// </value>
        public virtual VersionNumber VersionHardware { get; set; }

        /// <summary>
        /// Gets or sets the supported C cs.
        /// </summary>
        /// <value>
        /// The supported C cs.
        /// </value>
        public virtual NumberCC SupportedCCs { get; set; }

        /// <summary>
        /// Gets or sets the licensed C cs.
        /// </summary>
        /// <value>
        /// The licensed C cs.
        /// </value>
        public virtual NumberCC LicensedCCs { get; set; }

        /// <summary>
        /// Gets or sets the useable C cs.
        /// </summary>
        /// <value>
        /// The useable C cs.
        /// </value>
        public virtual NumberCC UseableCCs { get; set; }
                

        /// <summary>
        /// Gets or sets the list version CC.
        /// </summary>
        /// <value>
        /// The list version CC.
        /// </value>
        public virtual List<VersionCC> ListVersionCC { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is a full cc device.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is a full cc device; otherwise, <c>false</c>.
        /// </value>
        public virtual bool FullCommunicationControllerAccess { get; }

        #endregion

        #region private members

        /// <summary>
        /// Gets the list of CC versions.
        /// </summary>
        /// <param name="next">The first native VersionCC node.</param>
        /// <returns>List of VersionCC.</returns>
        private static List<VersionCC> GetVersionCCList(IntPtr next)
        {
            var versionCCList = new List<VersionCC>();
            
            // Walks a native singly linked list until Next is zero. Each node is copied before
            // moving on, and there is no guard against a cycle.
            while (IntPtr.Zero != next)
            {
                // Each node is read directly from driver memory, so the list must be walked while
                // that memory is still valid, before it is freed.
                var versionCC = (VersionCCInternal)Marshal.PtrToStructure(next, typeof(VersionCCInternal));
                versionCCList.Add(new VersionCC(versionCC));

                next = versionCC.Next;
            }
            
            return versionCCList;
        }

        #endregion
    }
}

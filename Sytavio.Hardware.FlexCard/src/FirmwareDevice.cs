using System;
using Sytavio.Hardware.FlexCard.Native;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    /// Use this class to execute firmware specific tasks like selecting a flash slot or checking each <see cref="FWInfo"/>
    /// </summary>
    public class FirmwareDevice : IFirmware
    {
        private readonly IntPtr handle;

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="handle">Handle to use.</param>
        internal FirmwareDevice(IntPtr handle)
        {
            this.handle = handle;
        }

        /// <summary>
        /// Gets the information of the specified firmware image.
        /// </summary>
        /// <param name="index">The firmware image index. Valid values are 1-4.</param>
        /// <param name="imageSlotInfo">Information about the specified firmware stored in the <see cref="FWInfo"/> structure </param>
        /// <returns>Last error occured. 0 if success(<see cref="Errors.FlexCardError"/>).</returns>
        public uint FWGetImageInfo(uint index, ref FWInfo imageSlotInfo)
        {
            // A zeroed struct is passed by ref. imageSlotInfo is overwritten even when the call
            // fails, so check the returned code before using it.
            FWInfoInternal fwInfoInternal = default(FWInfoInternal);
            uint errorCode = NativeMethods.fcbFWGetImageInfo(handle, index, ref fwInfoInternal);
            imageSlotInfo = new FWInfo(fwInfoInternal);
            return errorCode;
        }

        /// <summary>
        /// Selects the firmware image to be loaded in boot step.
        /// </summary>
        /// <param name="index">The firmware image index. Valid values are 1-4.0 means automatic.</param>
        /// <returns>Last error occured. 0 if success(<see cref="Errors.FlexCardError"/>).</returns>
        public uint FWSelectImage(uint index)
        {
            // Index 0 selects an image automatically, and 1-4 name a specific image.
            return NativeMethods.fcbFWSelectImage(handle, index);
        }
    }
}

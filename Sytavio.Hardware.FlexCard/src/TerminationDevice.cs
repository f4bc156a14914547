using Sytavio.Hardware.FlexCard.Native;
using System;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    /// Interface to the bus termination of the card.
    /// </summary>
    internal class TerminationDevice : ITermination
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TerminationDevice" /> class.
        /// </summary>
        /// <param name="handle">The handle.</param>
        public TerminationDevice(IntPtr handle)
        {
            this.handle = handle;
        }

        /// <summary>
        /// Switches the termination of a bus channel.
        /// </summary>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint SetBusTermination(BusChannel busChannel, BusType busType, bool termination)
        {
            return NativeMethods.fcbSetBusTermination(handle, busChannel, busType, termination);
        }

        /// <summary>
        /// Reads the termination of a bus channel.
        /// </summary>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint GetBusTermination(BusChannel busChannel, BusType busType, ref bool termination)
        {
            return NativeMethods.fcbGetBusTermination(handle, busChannel, busType, ref termination);
        }

        /// <summary>
        /// Switches the termination of a controller's channel.
        /// </summary>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint SetBusTerminationCc(BusType busType, Cc cc, Channel channel, bool termination)
        {
            return NativeMethods.fcbSetBusTerminationCc(handle, busType, cc, channel, termination);
        }

        /// <summary>
        /// Reads the termination of a controller's channel.
        /// </summary>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint GetBusTerminationCc(BusType busType, Cc cc, Channel channel, ref bool termination)
        {
            return NativeMethods.fcbGetBusTerminationCc(handle, busType, cc, channel, ref termination);
        }

        /// <summary>
        /// Device Handle
        /// </summary>
        private readonly IntPtr handle;
    }
}

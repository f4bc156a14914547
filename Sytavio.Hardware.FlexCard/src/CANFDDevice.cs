using Sytavio.Hardware.FlexCard.Native;
using System;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    ///     A class representing a CAN peripheral on the device. All interaction with CAN controller areas happens through
    ///     here.
    /// </summary>
    public class CANFDDevice : ICANFD
    {
        /// <summary>
        /// Handle of the native peripheral; this class neither owns it nor releases it.
        /// </summary>
        private readonly IntPtr _handle;

        /// <summary>
        ///     Instantiates a new instance of <see cref="CANFDDevice" />.
        /// </summary>
        /// <param name="handle">The handle to the CAN peripheral.</param>
        public CANFDDevice(IntPtr handle)
        {
            _handle = handle;
        }

        /// <summary>
        ///     This function is used to configure a CC for transmission of CAN FD frames (ISO 11898-1). All buffers are
        ///     reinitialized according to the selected memory partitioning.
        /// </summary>
        /// <param name="cc">Specifies the CC to use for the transmission. Cc1 or Cc2</param>
        /// <param name="cfg">The configuration to set</param>
        /// <returns>Returns 0 on successful set, and error code otherwise.</returns>
        public uint SetCcConfiguration(Cc cc, CANFDCcConfig cfg)
        {
            // The public configuration, including both bit time objects, is converted to the
            // native layout before the call.
            var cfgInternal = new CANFDCcConfigInternal(cfg);
            return NativeMethods.fcbCANFDSetCcConfiguration(_handle, cc, cfgInternal);
        }

        /// <summary>
        ///     Configure a received identifiers acceptance filter as filter list or as dual filter.<br />
        ///     The user can use one of these functions to clear all messages of a selected incoming frame format (standard frame,
        ///     extended frame and/or CAN FD).
        /// </summary>
        /// <param name="cc">The CC to configure. Cc1 or Cc2</param>
        /// <param name="id">The CAN identifier value to accept or reject.</param>
        /// <param name="bExt">Extended Identifier? (true - extended identifier is selected, false standard identifier)</param>
        /// <param name="bCanFd">(true - CAN FD identifier is selected, false standard or extended identifier)</param>
        /// <param name="reset">If true, all filters will be reset before setting the new filter</param>
        /// <returns>Returns 0 on success, and an error code otherwise</returns>
        public uint SetFilterConfiguration(Cc cc, uint id, bool bExt, bool bCanFd, bool reset)
        {
            // The filter call is the same native function that CANDevice uses, but here the CAN FD
            // selector is passed through.
            return NativeMethods.fcbCANSetFilterConfiguration(_handle, cc, id, bExt, bCanFd, reset);
        }

        /// <summary>
        ///     Transmits a CAN frame using a configured message buffer
        /// </summary>
        /// <param name="cc">Specifies the CC to use for the transmission. Cc1 or Cc2</param>
        /// <param name="frame">The frame to transmit</param>
        /// <returns>Returns 0 on success, and an error code otherwise.</returns>
        public uint Transmit(Cc cc, CANFDTxFrame frame)
        {
            // The frame is converted first; the native function receives the internal structure by
            // reference.
            var internFrame = new CANFDTxFrameInternal(frame);
            return NativeMethods.fcbCANFDTransmit(_handle, cc, ref internFrame);
        }
    }
}

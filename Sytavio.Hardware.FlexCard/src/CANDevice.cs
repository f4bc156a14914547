using Sytavio.Hardware.FlexCard.Native;
using System;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    ///     A class representing a CAN peripheral on the device. All interaction with CAN controller areas happens through here.
    /// </summary>
    internal class CANDevice : IControllerAreaNetwork
    {
        /// <summary>
        /// This is the native peripheral handle; every call passes it through, and this class never
        /// opens or releases it.
        /// </summary>
        private readonly IntPtr handle;

        /// <summary>
        ///     Instantiates a new instance of CANDevice.
        /// </summary>
        /// <param name="handle">The handle to the CAN peripheral.</param>
        public CANDevice(IntPtr handle)
        {
            this.handle = handle;
        }

        /// <summary>
        ///     Configures a CC as CAN controller
        /// </summary>
        /// <param name="cc">The CC to configure (Cc1 or Cc2)</param>
        /// <param name="cfg">The configuration to apply</param>
        /// <returns>Returns an errorcode or 0</returns>
        public uint SetCcConfiguration(Cc cc, CANCcConfig cfg)
        {
            // The public configuration is converted to the native structure before it is passed
            // across the interop boundary.
            var cfgInternal = new CANCcConfigInternal(cfg);
            return NativeMethods.fcbCANSetCcConfiguration(handle, cc, cfgInternal);
        }

        /// <summary>
        ///     Configures a message buffer in RAM
        /// </summary>
        /// <param name="cc">The CC to configure (Cc1 or Cc2)</param>
        /// <param name="bufferNumber">The buffer number to configure</param>
        /// <param name="cfg">The message buffer configuration</param>
        /// <param name="ignoreTxRqstLock">
        ///     true: Overwriting a TxRequest occurs <br />
        ///     false: Configuration of a message buffer is ignored, because of an existing transmit request (TxRequest = 1)
        /// </param>
        /// <returns>Returns an errorcode or 0</returns>
        public uint SetMessageBuffer(Cc cc, uint bufferNumber, CANBufCfg cfg, bool ignoreTxRqstLock)
        {
            // The conversion relies on cfg.Type and the matching back-reference that the derived
            // constructors set.
            var cfgInternal = new CANBufCfgInternal(cfg);
            return NativeMethods.fcbCANSetMessageBuffer(handle, cc, bufferNumber, cfgInternal, ignoreTxRqstLock);
        }

        /// <summary>
        ///     Returns the configuration of the specified message buffer.
        /// </summary>
        /// <param name="cc">The CC to get the results from. (Cc1 or Cc2)</param>
        /// <param name="bufferNumber">The number of the buffed to get</param>
        /// <param name="cfg">The resulting configuration.</param>
        /// <returns>Returns an errorcode or FC_SUCCESS</returns>
        public uint GetMessageBuffer(Cc cc, uint bufferNumber, out CANBufCfg cfg)
        {
            // A failed read returns its error code without a configuration.
            var ret = NativeMethods.fcbCANGetMessageBuffer(handle, cc, bufferNumber, out var cfgInternal);
            if (ret != 0)
            {
                cfg = null;
                return ret;
            }
            // The dispatch on the type reported by the hardware decides which concrete
            // configuration class is created.
            switch (cfgInternal.Type)
            {
                case CANBufCfgType.CANBufCfgTypeRxAll:
                    cfg = new CANBufCfgRxAll(cfgInternal);
                    break;
                case CANBufCfgType.CANBufCfgTypeRx:
                    cfg = new CANBufCfgRx(cfgInternal);
                    break;
                case CANBufCfgType.CANBufCfgTypeTx:
                    cfg = new CANBufCfgTx(cfgInternal);
                    // Tx is set to a second, separate copy, because the deserializing constructor
                    // does not set the back-reference itself.
                    cfg.Tx = new CANBufCfgTx(cfgInternal);
                    break;
                case CANBufCfgType.CANBufCfgTypeRemoteRx:
                    cfg = new CANBufCfgRemoteRx(cfgInternal);
                    break;
                case CANBufCfgType.CANBufCfgTypeRemoteTx:
                    cfg = new CANBufCfgRemoteTx(cfgInternal);
                    break;
                case CANBufCfgType.CANBufCfgTypeCommon:
                    cfg = new CANBufCfgCommon(cfgInternal);
                    break;
                case CANBufCfgType.CANBufCfgTypeNone:
                default:
                    // A buffer of type None, or of any unknown type, throws instead of returning a
                    // status code.
                    throw new InvalidOperationException(@"CANBufCfgType CANBufCfgTypeNone not supported");
            }

            // A successful read returns its status once a configuration object has been built.
            return ret;
        }

        /// <summary>
        ///     Configures the hardware FIFO
        /// </summary>
        /// <param name="cc">The CC interface selection (Cc1 or Cc2)</param>
        /// <param name="cfg">The configuration to set</param>
        /// <returns>Returns a non-zero error code on failure, and 0 on success</returns>
        public uint SetTxFifoConfiguration(Cc cc, CANTxFifoConfig cfg)
        {
            var intern = new CANTxFifoConfigInternal(cfg);
            return NativeMethods.fcbCANSetTxFifoConfiguration(handle, cc, intern);
        }

        /// <summary>
        ///     Reads the current configuration of the Hardware Tx FIFO.
        /// </summary>
        /// <param name="cc">Controller to use. Cc1 or Cc2</param>
        /// <param name="cfg">The resulting configuration</param>
        /// <returns>Returns a non-zero error code on failure, and 0 on success</returns>
        public uint GetTxFifoConfiguration(Cc cc, out CANTxFifoConfig cfg)
        {
            // The structure starts zeroed and is filled in by the native call through ref.
            CANTxFifoConfigInternal internCfg = default;
            var ret = NativeMethods.fcbCANGetTxFifoConfiguration(handle, cc, ref internCfg);
            // The result is converted even when the native call reports an error.
            cfg = new CANTxFifoConfig(internCfg);
            return ret;
        }

        /// <summary>
        ///     Start monitoring all CAN messages on this node in transceiver Listen Only mode (no dominant bits) and without
        ///     acknowledgement.
        /// </summary>
        /// <param name="cc">The CC to continue monitoring on (Cc1 or Cc2)</param>
        /// <param name="resetTimestamps">Determines whether the time stamp values should be reset to zero before monitoring</param>
        /// <param name="mode">Determines how monitored messages are stamped. Hardware or Software</param>
        /// <returns>Returns an errorcode or 0</returns>
        public uint MonitoringStart(Cc cc, bool resetTimestamps, CANMonitoringMode mode)
        {
            // The timestamp reset and the stamping mode are passed to the native layer unchanged.
            return NativeMethods.fcbCANMonitoringStart(handle, cc, resetTimestamps, mode);
        }

        /// <summary>
        ///     Stop monitoring all CAN messages on this node in transceiver Listen Only mode (no dominant bits) and without
        ///     acknowledge.
        /// </summary>
        /// <param name="cc">The CC to stop monitoring on (Cc1 or Cc2)</param>
        /// <returns>Returns an errorcode or 0</returns>
        public uint MonitoringStop(Cc cc)
        {
            return NativeMethods.fcbCANMonitoringStop(handle, cc);
        }

        /// <summary>
        ///     Get the current state of the CAN Controller
        /// </summary>
        /// <param name="cc">The active CC to get the state from. (Cc1 or Cc2)</param>
        /// <param name="state">The resulting state.</param>
        /// <returns>Returns an errorcode or 0</returns>
        public uint GetCcState(Cc cc, out CANCcState state)
        {
            return NativeMethods.fcbCANGetCcState(handle, cc, out state);
        }

        /// <summary>
        ///     Clears all buffers in the TX FIFO
        /// </summary>
        /// <param name="cc">The CC to clear the buffer on (Cc1 or Cc2)</param>
        /// <param name="onlyCurrent">
        ///     true: If there is a current transmission request, this is the only transmission request which
        ///     is canceled. Subsequent transmission requests are allowed again following a successful re-initialization. <br />
        ///     false: Clears all current transmission requests (all buffers in the FIFO are disabled).
        /// </param>
        /// <returns>Returns an errorcode or 0</returns>
        public uint TxFifoReset(Cc cc, bool onlyCurrent)
        {
            // This is forwarded unchanged; onlyCurrent selects between cancelling only the current
            // request and cancelling all of them.
            return NativeMethods.fcbCANTxFifoReset(handle, cc, onlyCurrent);
        }

        /// <summary>
        ///     Transmits a CAN message using a configured message buffer
        /// </summary>
        /// <param name="cc">The CC to transmitt on (Cc1 or Cc2)</param>
        /// <param name="bufferNumber">Buffer number to use for transmitting a CAN message</param>
        /// <param name="data">
        ///     The message to be sent. This parameter is specified for each message buffer individually. It can
        ///     be used to update the data content (maximum 8 bytes).
        /// </param>
        /// <param name="transmitNewData">The bit is used when updating the data content of the message buffer.</param>
        /// <param name="ignoreTxRqstLock">
        ///     true: Overwriting a TxRequest occurs <br />
        ///     false: Configuration of a message buffer is ignored, because of an existing transmit request (TxRequest = 1
        /// </param>
        /// <returns>An error code of 0 on success.</returns>
        public uint Transmit(Cc cc, uint bufferNumber, byte[] data, bool transmitNewData,
          bool ignoreTxRqstLock)
        {
            // The data array is passed directly to the native call; its length is not checked
            // here.
            return NativeMethods.fcbCANTransmit(handle, cc, bufferNumber, data,
              transmitNewData, ignoreTxRqstLock);
        }

        /// <summary>
        ///     Transmits a CAN message using the TX FIFO
        /// </summary>
        /// <param name="cc">The CC to transmitt on (Cc1 or Cc2)</param>
        /// <param name="id">The identifier to use</param>
        /// <param name="ext">
        ///     true: Identifier is an extended identifier <br />
        ///     false: Standard identifier
        /// </param>
        /// <param name="data">The message to be sent (maximum 8 bytes).</param>
        /// <param name="dlc">and Data Length Code.</param>
        /// <returns>An error code of 0 on success.</returns>
        public uint TxFifoTransmit(Cc cc, uint id, bool ext, byte[] data, uint dlc)
        {
            // DLC and data length are passed on independently, so they are not checked against
            // each other.
            return NativeMethods.fcbCANTxFifoTransmit(handle, cc, id, ext, data, dlc);
        }

        /// <summary>
        ///     Clear all messages of a selected incoming frame format (standard frame, extended frame) and/or CAN FD.
        /// </summary>
        /// <param name="cc">The CC on which to clear the messages.</param>
        /// <param name="id">The identifier.</param>
        /// <param name="bExt">
        ///     true: Selection of extended format <br />
        ///     false: Standard format
        /// </param>
        /// <param name="reset">true to reset the filter</param>
        /// <returns>Returns an errorcode or 0</returns>
        public uint SetFilterConfiguration(Cc cc, uint id, bool bExt, bool reset)
        {
            // The CAN FD selector is always false on this classic CAN device.
            return NativeMethods.fcbCANSetFilterConfiguration(handle, cc, id, bExt, false, reset);
        }
    }
}

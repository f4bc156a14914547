using Sytavio.Hardware.FlexCard.Native;
using System;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    /// Interface to FlexRay device functions
    /// </summary>
    internal class FRDevice : IFlexRay
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FRDevice" /> class.
        /// </summary>
        /// <param name="handle">The handle.</param>
        public FRDevice(IntPtr handle)
        {
            this.handle = handle;
        }
        
        /// <summary>
        /// Configures a message buffer.
        /// </summary>
        /// <param name="cc">Index of Communication Controller on FlexCard.</param>
        /// <param name="bufferId">Index of message buffer to create.</param>
        /// <param name="cfg">Requested message buffer configuration.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint ConfigureMessageBuffer(Cc cc, ref uint bufferId, MsgBufCfg cfg)
        {
            MsgBufCfgInternal messageBufferInternal = new MsgBufCfgInternal();

            // MsgBufNone, or any type without a case, sends a default-constructed buffer
            // description to the driver.
            switch (cfg.Type)
            {
                case MsgBufType.MsgBufRx:
                    // The "as" cast gives null when the runtime class does not match Type. The
                    // Type reported by the object decides which constructor runs, not its actual
                    // class.
                    messageBufferInternal = new MsgBufCfgInternal(cfg as MsgBufCfgRx);
                    break;
                case MsgBufType.MsgBufTx:
                    messageBufferInternal = new MsgBufCfgInternal(cfg as MsgBufCfgTx);
                    break;
                case MsgBufType.MsgBufFifo:
                    messageBufferInternal = new MsgBufCfgInternal(cfg as MsgBufCfgFifo);
                    break;
                case MsgBufType.MsgBufNone:
                    break;
            }
            
            // bufferId is passed by ref, so the driver can write back the index it actually
            // assigned.
            return NativeMethods.fcbFRConfigureMessageBuffer(
                handle,
                cc,
                ref bufferId,
                messageBufferInternal);
        }

        /// <summary>
        /// Reconfigures an already created message buffer.
        /// </summary>
        /// <param name="cc">Index of Communication Controller on FlexCard.</param>
        /// <param name="bufferId">Message buffer ID.</param>
        /// <param name="cfg">Requested message buffer configuration.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint ReconfigureMessageBuffer(Cc cc, uint bufferId, MsgBufCfg cfg)
        {
            MsgBufCfgInternal messageBufferInternal = new MsgBufCfgInternal();

            switch (cfg.Type)
            {
                case MsgBufType.MsgBufRx:
                    messageBufferInternal = new MsgBufCfgInternal(cfg as MsgBufCfgRx);
                    break;
                case MsgBufType.MsgBufTx:
                    messageBufferInternal = new MsgBufCfgInternal(cfg as MsgBufCfgTx);
                    break;
                case MsgBufType.MsgBufFifo:
                    messageBufferInternal = new MsgBufCfgInternal(cfg as MsgBufCfgFifo);
                    break;
                case MsgBufType.MsgBufNone:
                    break;
            }

            // Unlike ConfigureMessageBuffer, bufferId goes by value here. The buffer must already
            // exist, and its index is never changed.
            return NativeMethods.fcbFRReconfigureMessageBuffer(
                handle,
                cc,
                bufferId,
                messageBufferInternal);
        }

        /// <summary>
        /// Gets a message buffer.
        /// </summary>
        /// <param name="cc">Index of Communication Controller on FlexCard.</param>
        /// <param name="bufferId">Message buffer ID.</param>
        /// <param name="cfg">Message buffer configuration.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint GetMessageBuffer(Cc cc, uint bufferId, out MsgBufCfg cfg)
        {
            MsgBufCfgInternal messageBufferInternal = new MsgBufCfgInternal();

            var result = NativeMethods.fcbFRGetMessageBuffer(
                handle,
                cc,
                bufferId,
                ref messageBufferInternal);

            // The wrapper is built whatever the driver returned. After a failure it reflects
            // whatever the struct holds, so check the result before trusting cfg.
            switch (messageBufferInternal.Type)
            {
                case MsgBufType.MsgBufFifo:
                    cfg = new MsgBufCfgFifo(messageBufferInternal);
                    break;
                case MsgBufType.MsgBufRx:
                    cfg = new MsgBufCfgRx(messageBufferInternal);
                    break;
                case MsgBufType.MsgBufTx:
                    cfg = new MsgBufCfgTx(messageBufferInternal);
                    break;
                default:
                    // Unknown or MsgBufNone types give a null cfg, so callers must handle null
                    // even when the call succeeds.
                    cfg = null;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Sets the timer configuration and gets the Communication Controller's proCCTime RAM content.
        /// </summary>
        /// <param name="cc">Index of Communication Controller on FlexCard.</param>
        /// <param name="cfg">Timer config (microtickNo and cycleNo boundaries).</param>
        /// <param name="enable">Timer enable.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint SetCcTimerConfig(Cc cc, CcTimerCfg cfg, bool enable)
        {
            CcTimerCfgInternal cfgInternal = new CcTimerCfgInternal(cfg);

            return NativeMethods.fcbFRSetCcTimerConfig(
                handle,
                cc,
                cfgInternal,
                enable);
        }

        /// <summary>
        /// Gets the timer configuration.
        /// </summary>
        /// <param name="cc">Index of Communication Controller on FlexCard.</param>
        /// <param name="cfg">Timer config (microtickNo and cycleNo boundaries).</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint GetCcTimerConfig(Cc cc, ref CcTimerCfg cfg)
        {
            CcTimerCfgInternal cfgInternal = new CcTimerCfgInternal();

            var result = NativeMethods.fcbFRGetCcTimerConfig(
                handle,
                cc,
                ref cfgInternal);

            // cfg is replaced even when the driver reports an error. The caller's previous value
            // is lost in that case.
            cfg = new CcTimerCfg(cfgInternal);

            return result;
        }

        /// <summary>
        /// Starts the online monitoring mode of the CC.
        /// </summary>
        /// <param name="cc">Index of Communication Controller on FlexCard.</param>
        /// <param name="mode">Monitoring mode.</param>
        /// <param name="restartTimestamps">If TRUE all timestamps captured are initialized to zero, regardless of what type of event they capture.</param>
        /// <param name="enableCycleStartEvents">If TRUE FlexCard receives an info packet that reports the protocol state at the start of each communication cycle.</param>
        /// <param name="enableColdstart">Enables cold start.</param>
        /// <param name="enableWakeup">Enables wakeup.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint MonitoringStart(Cc cc, MonitoringModes mode, bool restartTimestamps, bool enableCycleStartEvents, bool enableColdstart, bool enableWakeup)
        {
            return NativeMethods.fcbFRMonitoringStart(
                handle,
                cc,
                mode,
                restartTimestamps,
                enableCycleStartEvents,
                enableColdstart,
                enableWakeup);
        }

        /// <summary>
        /// Stops the online monitoring mode of the CC.
        /// </summary>
        /// <param name="cc">Index of Communication Controller on FlexCard.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint MonitoringStop(Cc cc)
        {
            return NativeMethods.fcbFRMonitoringStop(handle, cc);
        }

        /// <summary>
        /// Returns the current state of the CC.
        /// </summary>
        /// <param name="cc">Index of Communication Controller on FlexCard.</param>
        /// <param name="state">Controller's current state.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint GetCcState(Cc cc, ref State state)
        {
            return NativeMethods.fcbFRGetCcState(
                handle,
                cc,
                ref state);
        }

        /// <summary>
        /// Puts the transceiver chip into the requested mode.
        /// </summary>
        /// <param name="cc">Index of Communication Controller on FlexCard.</param>
        /// <param name="stateChA">Transceiver state.</param>
        /// <param name="stateChB">Transceiver state.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint SetTransceiverState(Cc cc, TransceiverState stateChA, TransceiverState stateChB)
        {
            return NativeMethods.fcbFRSetTransceiverState(
                handle,
                cc,
                stateChA,
                stateChB);
        }

        /// <summary>
        /// Gets the current transceiver state of the channel.
        /// </summary>
        /// <param name="cc">Index of Communication Controller on FlexCard.</param>
        /// <param name="stateChA">Transceiver state.</param>
        /// <param name="stateChB">Transceiver state.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint GetTransceiverState(Cc cc, ref TransceiverState stateChA, ref TransceiverState stateChB)
        {
            return NativeMethods.fcbFRGetTransceiverState(
                handle,
                cc,
                ref stateChA,
                ref stateChB);
        }

        /// <summary>
        /// Writes a Communication Controller register.
        /// </summary>
        /// <param name="cc">Index of Communication Controller on FlexCard.</param>
        /// <param name="address">Address of the register.</param>
        /// <param name="value">Value.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint SetCcRegister(Cc cc, uint address, uint value)
        {
            return NativeMethods.fcbFRSetCcRegister(handle, cc, address, value);
        }

        /// <summary>
        /// Reads a Communication Controller register.
        /// </summary>
        /// <param name="cc">Index of Communication Controller on FlexCard.</param>
        /// <param name="address">Address of the register.</param>
        /// <param name="value">Value.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint GetCcRegister(Cc cc, uint address, ref uint value)
        {
            return NativeMethods.fcbFRGetCcRegister(handle, cc, address, ref value);
        }

        /// <summary>
        /// Transfers the configuration data of CC to the device from a CHI configurator file.
        /// </summary>
        /// <param name="cc">Index of Communication Controller on FlexCard.</param>
        /// <param name="chiPath">Path to CHI configurator file.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint SetCcConfigurationChi(Cc cc, string chiPath)
        {
            return NativeMethods.fcbFRSetCcConfigurationChi(handle, cc, chiPath);
        }

        /// <summary>
        /// Transfers the configuration data of CC to the device from a CANdb file.
        /// </summary>
        /// <param name="cc">Index of Communication Controller on FlexCard.</param>
        /// <param name="canDbPath">Path to CANdb file.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint SetCcConfigurationCANdb(Cc cc, string canDbPath)
        {
            return NativeMethods.fcbFRSetCcConfigurationCANdb(
                handle,
                cc,
                canDbPath);
        }

        /// <summary>
        /// Gets the CC configuration.
        /// </summary>
        /// <param name="cc">Index of Communication Controller on FlexCard.</param>
        /// <param name="cfg">CC configuration.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint GetCcConfiguration(Cc cc, ref FRCcConfig cfg)
        {
            // FRCcConfig is a value type passed by ref. The driver fills the caller's copy
            // directly, so its field layout must match the native struct exactly.
            return NativeMethods.fcbFRGetCcConfiguration(
                handle,
                cc,
                ref cfg);
        }

        /// <summary>
        /// Sets the CC configuration.
        /// </summary>
        /// <param name="cc">Index of Communication Controller on FlexCard.</param>
        /// <param name="cfg">CC configuration.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint SetCcConfiguration(Cc cc, FRCcConfig cfg)
        {
            // Passed by value, so later changes to the caller's struct do not reach the card
            // without another call.
            return NativeMethods.fcbFRSetCcConfiguration(
                handle,
                cc,
                cfg);
        }

        /// <summary>
        /// Sets the message buffers available to the CC or host.
        /// </summary>
        /// <param name="mode">Message buffer config mode.</param>
        /// <returns>see enum DeviceErrorCode</returns>        
        public uint SetMsgBufCfgMode(FRMsgBufCfgMode mode)
        {
            return NativeMethods.fcbFRSetMsgBufCfgMode(handle, mode);
        }


        /// <summary>
        /// Resets all message buffers for a specified CC.
        /// </summary>
        /// <param name="cc">Index of Communication Controller on FlexCard.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint ResetMessageBuffers(Cc cc)
        {
            return NativeMethods.fcbFRResetMessageBuffers(handle, cc);
        }

        /// <summary>
        /// Sets the first acceptance level of the host-based acceptance filtering.
        /// </summary>
        /// <param name="cc">Index of Communication Controller on FlexCard.</param>
        /// <param name="channel">FlexRay channel.</param>
        /// <param name="data">Encoded description of the acceptance filter.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint SetSoftwareAcceptanceFilter(Cc cc, Channel channel, uint[] data)
        {
            // The size is the element count of data, not a byte count. A null array throws here
            // before the driver is called.
            return NativeMethods.fcbFRSetSoftwareAcceptanceFilter(handle, cc, channel, data, Convert.ToUInt32(data.Length));
        }        

        /// <summary>
        /// Sets the second acceptance level of the host-based acceptance filtering.
        /// </summary>
        /// <param name="cc">Index of Communication Controller on FlexCard.</param>
        /// <param name="channel">FlexRay channel.</param>
        /// <param name="data">Encoded description of the acceptance filter.</param>
        /// <param name="size">Length of data param.</param>
        /// <param name="reset">If TRUE the first level of acceptance filtering will be disabled.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint SetHardwareAcceptanceFilter(Cc cc, Channel channel, ref uint[] data, uint size, bool reset)
        {
            // size is passed as given and not checked against data.Length. data is ref but never
            // reassigned here.
            return NativeMethods.fcbFRSetHardwareAcceptanceFilter(handle, cc, channel, data, size, reset);
        }

        /// <summary>
        /// Supplemental SetHardwareAcceptanceFilter method without data len parameter.
        /// </summary>
        /// <param name="cc">Index of Communication Controller on FlexCard.</param>
        /// <param name="channel">FlexRay channel.</param>
        /// <param name="data">Encoded description of the acceptance filter.</param>
        /// <param name="reset">If TRUE the first level of acceptance filtering will be disabled.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint SetHardwareAcceptanceFilter(Cc cc, Channel channel, uint[] data, bool reset)
        {
            // The length comes from the array itself, so size and contents cannot disagree. A null
            // array throws.
            return NativeMethods.fcbFRSetHardwareAcceptanceFilter(
                handle, cc, channel, data, Convert.ToUInt32(data.Length), reset);
        }

        /// <summary>
        /// Sets the third acceptance level on FlexCard.
        /// </summary>
        /// <param name="cc">Index of Communication Controller on FlexCard.</param>
        /// <param name="channel">FlexRay channel.</param>
        /// <param name="data">Encoded description of the acceptance filter.</param>
        /// <param name="size">Length of data param.</param>
        /// <param name="reject">TRUE if the filter should reject, FALSE if it should accept.</param>
        /// <param name="reset">If TRUE the second level of acceptance filtering will be disabled.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint SetHardwareTransmitFilter(Cc cc, Channel channel, ref uint[] data, uint size, bool reject, bool reset)
        {
            return NativeMethods.fcbFRSetHardwareTransmitFilter(handle, cc, channel, data, size, reject, reset);
        }

        /// <summary>
        /// Supplemental SetHardwareTransmitFilter method without data len parameter.
        /// </summary>
        /// <param name="cc">Index of Communication Controller on FlexCard.</param>
        /// <param name="channel">FlexRay channel.</param>
        /// <param name="data">Encoded description of the acceptance filter.</param>
        /// <param name="reject">TRUE if the filter should reject, FALSE if it should accept.</param>
        /// <param name="reset">If TRUE the second level of acceptance filtering will be disabled.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint SetHardwareTransmitFilter(Cc cc, Channel channel, uint[] data, bool reject, bool reset)
        {
            // Same as the overload above: the count is data.Length in elements, and a null array
            // throws before the native call.
            return NativeMethods.fcbFRSetHardwareTransmitFilter(
                handle, cc, channel, data, Convert.ToUInt32(data.Length), reject, reset);
        }

        /// <summary>
        /// Transmits a FlexRay message.
        /// </summary>
        /// <param name="cc">Index of Communication Controller on FlexCard.</param>
        /// <param name="bufferId">Message buffer ID.</param>
        /// <param name="payload">Message payload.</param>
        /// <param name="payloadLength">Length of message payload.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint Transmit(Cc cc, uint bufferId, UInt16[] payload, byte payloadLength)
        {
            // payload holds 16-bit words. payloadLength is a byte, so at most 255, and it is
            // passed as given without checking it against payload.Length.
            return NativeMethods.fcbFRTransmit(handle, cc, bufferId, payload, payloadLength);
        }

        /// <summary>
        /// Calculates the macrotick offset for slot start or dynamic segment start.
        /// </summary>      
        /// <param name="cc">Index of Communication Controller on FlexCard.</param>
        /// <param name="cyclePosition">Calculation reference.</param>
        /// <param name="slotId">Slot ID to calculate, not used if cyclePosition is CyclePosDynStart.</param>
        /// <param name="value">Macrotick offset.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint CalculateMacrotickOffset(Cc cc, CyclePos cyclePosition, uint slotId, ref uint value)
        {
            return NativeMethods.fcbFRCalculateMacrotickOffset(
                handle, cc, cyclePosition, slotId, ref value);
        }

        /// <summary>
        /// Transmits a protocol symbol.
        /// </summary>      
        /// <param name="cc">Index of Communication Controller on FlexCard.</param>
        /// <param name="type">Symbol type.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint TransmitSymbol(Cc cc, SymbolType type)
        {
            return NativeMethods.fcbFRTransmitSymbol(handle, cc, type);
        }

        /// <summary>
        /// Device Handle
        /// </summary>
        private readonly IntPtr handle;
    }
}

using Sytavio.Hardware.FlexCard.Native;
using System;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    /// Interface to the FlexRay self-sync controller of the card. It has no Cc argument because a
    /// card has at most one.
    /// </summary>
    internal class SelfSyncDevice : ISelfSync
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelfSyncDevice" /> class.
        /// </summary>
        /// <param name="handle">The handle.</param>
        public SelfSyncDevice(IntPtr handle)
        {
            this.handle = handle;
        }

        /// <summary>
        /// Configures a message buffer.
        /// </summary>
        /// <param name="bufferId">Index of message buffer to create.</param>
        /// <param name="cfg">Requested message buffer configuration.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint ConfigureMessageBuffer(ref uint bufferId, MsgBufCfg cfg)
        {
            return NativeMethods.fcbFRSelfSyncConfigureMessageBuffer(handle, ref bufferId, ToInternal(cfg));
        }

        /// <summary>
        /// Reconfigures an already created message buffer.
        /// </summary>
        /// <param name="bufferId">Message buffer ID.</param>
        /// <param name="cfg">Requested message buffer configuration.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint ReconfigureMessageBuffer(uint bufferId, MsgBufCfg cfg)
        {
            return NativeMethods.fcbFRSelfSyncReconfigureMessageBuffer(handle, bufferId, ToInternal(cfg));
        }

        /// <summary>
        /// Gets a message buffer.
        /// </summary>
        /// <param name="bufferId">Message buffer ID.</param>
        /// <param name="cfg">Message buffer configuration, null for an unknown type.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint GetCcMessageBuffer(uint bufferId, ref MsgBufCfg cfg)
        {
            MsgBufCfgInternal messageBufferInternal = new MsgBufCfgInternal();

            var result = NativeMethods.fcbFRSelfSyncGetCcMessageBuffer(handle, bufferId, ref messageBufferInternal);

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
                    cfg = null;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Reinitializes the message buffer configuration.
        /// </summary>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint ReinitializeCcMessageBuffer()
        {
            return NativeMethods.fcbFRSelfSyncReinitializeCcMessageBuffer(handle);
        }

        /// <summary>
        /// Resets all message buffers.
        /// </summary>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint ResetCcMessageBuffer()
        {
            return NativeMethods.fcbFRSelfSyncResetCcMessageBuffer(handle);
        }

        /// <summary>
        /// Transmits a FlexRay message.
        /// </summary>
        /// <param name="bufferId">Message buffer ID.</param>
        /// <param name="payload">Message payload.</param>
        /// <param name="payloadLength">Length of message payload in words.</param>
        /// <returns>see enum DeviceErrorCode</returns>
        public uint Transmit(uint bufferId, ushort[] payload, byte payloadLength)
        {
            return NativeMethods.fcbFRSelfSyncTransmit(handle, bufferId, payload, payloadLength);
        }

        /// <summary>
        /// Converts a buffer description as FRDevice does: the Type decides the view.
        /// </summary>
        private static MsgBufCfgInternal ToInternal(MsgBufCfg cfg)
        {
            switch (cfg.Type)
            {
                case MsgBufType.MsgBufRx:
                    return new MsgBufCfgInternal(cfg as MsgBufCfgRx);
                case MsgBufType.MsgBufTx:
                    return new MsgBufCfgInternal(cfg as MsgBufCfgTx);
                case MsgBufType.MsgBufFifo:
                    return new MsgBufCfgInternal(cfg as MsgBufCfgFifo);
                default:
                    return new MsgBufCfgInternal();
            }
        }

        /// <summary>
        /// Device Handle
        /// </summary>
        private readonly IntPtr handle;
    }
}

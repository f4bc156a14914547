/*
 * Message buffer setup, reinitialisation, reset and transmission like IFlexRay's, but without a Cc
 * parameter.
 */
namespace Sytavio.Hardware.FlexCard
{
    public interface ISelfSync
    {
        /// <summary>
        /// bufferId is ref, as in IFlexRay.ConfigureMessageBuffer.
        /// </summary>
        uint ConfigureMessageBuffer(ref uint bufferId, MsgBufCfg cfg);

        uint ReconfigureMessageBuffer(uint bufferId, MsgBufCfg cfg);

        uint GetCcMessageBuffer(uint bufferId, ref MsgBufCfg cfg);

        uint ReinitializeCcMessageBuffer();

        uint ResetCcMessageBuffer();

        uint Transmit(uint bufferId, ushort[] payload, byte payloadLength);
    }
}

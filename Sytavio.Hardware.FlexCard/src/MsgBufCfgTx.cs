using Sytavio.Hardware.FlexCard.Native;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    /// Transmit buffer: sends its payload in the slot of one frame id.
    /// </summary>
    public class MsgBufCfgTx : MsgBufCfg
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public MsgBufCfgTx()
            : base(MsgBufType.MsgBufTx)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public MsgBufCfgTx(Channel channelFilter, uint cycleCounterFilter)
            : base(channelFilter, cycleCounterFilter, MsgBufType.MsgBufTx)
        {
        }

        internal MsgBufCfgTx(MsgBufCfgInternal intern)
            : base(intern.UnionMsgBufCfgInternal.Tx.ChannelFilter, intern.UnionMsgBufCfgInternal.Tx.CycleCounterFilter, MsgBufType.MsgBufTx)
        {
            FrameId = intern.UnionMsgBufCfgInternal.Tx.FrameId;
        }

        /// <summary>
        /// Frame id (slot) of the buffer, 1-2047.
        /// </summary>
        public uint FrameId { get; set; }
    }
}

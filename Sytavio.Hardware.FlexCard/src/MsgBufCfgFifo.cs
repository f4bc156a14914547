using Sytavio.Hardware.FlexCard.Native;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    /// Receive FIFO: takes the frames that pass the slot filter and no other buffer takes.
    /// </summary>
    public class MsgBufCfgFifo : MsgBufCfg
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public MsgBufCfgFifo()
            : base(MsgBufType.MsgBufFifo)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public MsgBufCfgFifo(Channel channelFilter, uint cycleCounterFilter)
            : base(channelFilter, cycleCounterFilter, MsgBufType.MsgBufFifo)
        {
        }

        internal MsgBufCfgFifo(MsgBufCfgInternal intern)
            : base(intern.UnionMsgBufCfgInternal.Fifo.ChannelFilter, intern.UnionMsgBufCfgInternal.Fifo.CycleCounterFilter, MsgBufType.MsgBufFifo)
        {
        }
    }
}

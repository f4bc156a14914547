using Sytavio.Hardware.FlexCard.Native;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    /// Receive buffer: takes the frames of one frame id that pass the slot filter.
    /// </summary>
    public class MsgBufCfgRx : MsgBufCfg
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public MsgBufCfgRx()
            : base(MsgBufType.MsgBufRx)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public MsgBufCfgRx(Channel channelFilter, uint cycleCounterFilter)
            : base(channelFilter, cycleCounterFilter, MsgBufType.MsgBufRx)
        {
        }

        internal MsgBufCfgRx(MsgBufCfgInternal intern)
            : base(intern.UnionMsgBufCfgInternal.Rx.ChannelFilter, intern.UnionMsgBufCfgInternal.Rx.CycleCounterFilter, MsgBufType.MsgBufRx)
        {
            FrameId = intern.UnionMsgBufCfgInternal.Rx.FrameId;
        }

        /// <summary>
        /// Frame id (slot) of the buffer, 1-2047.
        /// </summary>
        public uint FrameId { get; set; }
    }
}

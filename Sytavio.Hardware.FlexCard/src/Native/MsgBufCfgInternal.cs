/*
 * Packs a receive, transmit or FIFO buffer description into one struct for the driver, setting
 * Type to match the view it fills.
 */
namespace Sytavio.Hardware.FlexCard.Native
{
	/// <summary>
	/// Type picks the view of UnionMsgBufCfgInternal that holds the buffer description.
	/// </summary>
	internal struct MsgBufCfgInternal
	{
		internal MsgBufCfgInternal(MsgBufCfgRx cfg)
		{
			Type = MsgBufType.MsgBufRx;
			// Zeroes the whole union first, so bytes that the chosen view does not cover reach the
			// driver as zero; the FIFO constructor relies on this, since its view has no FrameId.
			UnionMsgBufCfgInternal = default;
			UnionMsgBufCfgInternal.Rx.FrameId = cfg.FrameId;
			UnionMsgBufCfgInternal.Rx.ChannelFilter = cfg.ChannelFilter;
			UnionMsgBufCfgInternal.Rx.CycleCounterFilter = cfg.CycleCounterFilter;
		}

		internal MsgBufCfgInternal(MsgBufCfgTx cfg)
		{
			Type = MsgBufType.MsgBufTx;
			UnionMsgBufCfgInternal = default;
			UnionMsgBufCfgInternal.Tx.FrameId = cfg.FrameId;
			UnionMsgBufCfgInternal.Tx.ChannelFilter = cfg.ChannelFilter;
			UnionMsgBufCfgInternal.Tx.CycleCounterFilter = cfg.CycleCounterFilter;
		}

		internal MsgBufCfgInternal(MsgBufCfgFifo cfg)
		{
			Type = MsgBufType.MsgBufFifo;
			UnionMsgBufCfgInternal = default;
			UnionMsgBufCfgInternal.Fifo.ChannelFilter = cfg.ChannelFilter;
			UnionMsgBufCfgInternal.Fifo.CycleCounterFilter = cfg.CycleCounterFilter;
		}

		internal MsgBufType Type;

		internal UnionMsgBufCfgInternal UnionMsgBufCfgInternal;
	}
}

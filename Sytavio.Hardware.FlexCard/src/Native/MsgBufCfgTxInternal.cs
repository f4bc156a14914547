namespace Sytavio.Hardware.FlexCard.Native
{
	/// <summary>
	/// Transmit buffer view of UnionMsgBufCfgInternal.
	/// </summary>
	internal struct MsgBufCfgTxInternal
	{
		internal uint FrameId;

		internal Channel ChannelFilter;

		internal uint CycleCounterFilter;
	}
}

namespace Sytavio.Hardware.FlexCard.Native
{
	/// <summary>
	/// Receive buffer view of UnionMsgBufCfgInternal.
	/// </summary>
	internal struct MsgBufCfgRxInternal
	{
		internal uint FrameId;

		internal Channel ChannelFilter;

		internal uint CycleCounterFilter;
	}
}

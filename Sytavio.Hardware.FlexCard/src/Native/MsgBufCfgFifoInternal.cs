namespace Sytavio.Hardware.FlexCard.Native
{
	/// <summary>
	/// FIFO view of UnionMsgBufCfgInternal.
	/// </summary>
	internal struct MsgBufCfgFifoInternal
	{
		internal Channel ChannelFilter;

		internal uint CycleCounterFilter;
	}
}

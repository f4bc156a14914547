/*
 * Message buffer kinds: MsgBufNone is 0, then Rx, Tx and Fifo as 1 to 3.
 */
namespace Sytavio.Hardware.FlexCard
{
	public enum MsgBufType
	{
		MsgBufNone,
		MsgBufRx,
		MsgBufTx,
		MsgBufFifo
	}
}

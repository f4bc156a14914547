/*
 * Transmit modes for a message buffer: single shot is 0, continuous is 1.
 */
namespace Sytavio.Hardware.FlexCard
{
	public enum MsgBufTxMode
	{
		MsgBufTxSingleShot,
		MsgBufTxContinous
	}
}

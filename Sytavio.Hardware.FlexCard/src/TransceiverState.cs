/*
 * Transceiver states set per channel through IFlexRay: normal is 0, sleep is 1.
 */
namespace Sytavio.Hardware.FlexCard
{
	public enum TransceiverState
	{
		TransceiverNormal,
		TransceiverSleep
	}
}

/*
 * Wakeup outcomes held in StatusWakeupInfo; Undefined is 0 and the six outcomes run 1 to 6.
 */
namespace Sytavio.Hardware.FlexCard
{
	public enum WakeupStatus
	{
		WakeupStatusUndefined = 0,
		WakeupStatusReceiveHeader,
		WakeupStatusReceiveWUP,
		WakeupStatusCollisionHeader,
		WakeupStatusCollisionWUP,
		WakeupStatusCollisionUnknown,
		WakeupStatusTransmitted
	}
}

/*
 * Notification kinds; FR-prefixed names alias the plain ones, so CycleStarted and FRCycleStarted
 * are both 1, Timer 2, Wakeup 3.
 */
namespace Sytavio.Hardware.FlexCard
{
	public enum NotificationType
	{
		NotificationTypeCycleStarted = 1,
		NotificationTypeFRCycleStarted = 1,
		NotificationTypeTimer,
		NotificationTypeWakeup,
		NotificationTypeFRWakeup = 3,
		/// <summary>
		/// Jumps to 12; SurpriseRemoval, Standby and ReceiveBufferLevel follow as 13 to 15.
		/// </summary>
		NotificationTypeCcTimer = 12,
		NotificationTypeFRCcTimer = 12,
		NotificationTypeSurpriseRemoval,
		NotificationTypeStandby,
		NotificationTypeReceiveBufferLevel
	}
}

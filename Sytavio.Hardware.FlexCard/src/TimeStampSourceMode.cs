/*
 * Timestamp sources: TimeStampModeDefault is 0 and TimeStampModeTriggerIn is 1.
 */
namespace Sytavio.Hardware.FlexCard
{
	public enum TimeStampSourceMode
	{
		TimeStampModeDefault,
		TimeStampModeTriggerIn
	}
}

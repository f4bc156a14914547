namespace Sytavio.Hardware.FlexCard
{
	/// <summary>
	/// Cause of a communication error, taken from the low byte of the native info word. Codes
	/// without a name are kept as numbers.
	/// </summary>
	public enum CommunicationErrorType
	{
		CommunicationErrorTypeNone
	}
}

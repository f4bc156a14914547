namespace Sytavio.Hardware.FlexCard
{
	/// <summary>
	/// Tells whether a CAN error was seen while receiving or while sending.
	/// </summary>
	public enum CANErrorType
	{
		CANErrorTypeReceive,
		CANErrorTypeTransmit
	}
}

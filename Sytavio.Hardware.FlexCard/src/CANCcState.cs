namespace Sytavio.Hardware.FlexCard
{
	/// <summary>
	/// State of a CAN controller. Unknown is 0, so a zeroed read reports unknown.
	/// </summary>
	public enum CANCcState
	{
		CANCcStateUnknown,
		CANCcStateConfig,
		CANCcStateErrorActive,
		CANCcStateErrorPassive,
		CANCcStateBusOff
	}
}

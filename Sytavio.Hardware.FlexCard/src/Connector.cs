namespace Sytavio.Hardware.FlexCard
{
	/// <summary>
	/// Connector a communication controller is wired to, counted from 0.
	/// </summary>
	public enum Connector
	{
		Connector1,
		Connector2,
		Connector3,
		Connector4
	}
}

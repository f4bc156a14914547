namespace Sytavio.Hardware.FlexCard
{
	/// <summary>
	/// Index of a communication controller on the card, counted from 0 as the driver counts it.
	/// The CAN calls name the controllers Cc1 and Cc2, the Ethernet calls CcA, CcB and CcBoth.
	/// </summary>
	public enum Cc
	{
		Cc1,
		Cc2,
		CcA = Cc1,
		CcB = Cc2,
		CcBoth
	}
}

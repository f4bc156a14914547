namespace Sytavio.Hardware.FlexCard
{
	/// <summary>
	/// Physical bus channel of the card, one per transceiver slot, counted from 0.
	/// </summary>
	public enum BusChannel
	{
		BusChannel1,
		BusChannel2,
		BusChannel3,
		BusChannel4
	}
}

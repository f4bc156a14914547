namespace Sytavio.Hardware.FlexCard
{
	/// <summary>
	/// Bus of a communication controller. The driver reports the raw value, so keep the order.
	/// </summary>
	public enum BusType
	{
		BusTypeUnknown,
		BusTypeFlexRay,
		BusTypeCAN,
		BusTypeEthernet
	}
}

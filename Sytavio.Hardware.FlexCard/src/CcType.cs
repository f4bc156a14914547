namespace Sytavio.Hardware.FlexCard
{
	/// <summary>
	/// Kind of communication controller. Unknown is 0.
	/// </summary>
	public enum CcType
	{
		CcTypeUnknown,
		CcTypeFlexRay,
		CcTypeCAN,
		CcTypeCANFD,
		CcTypeEthernet
	}
}

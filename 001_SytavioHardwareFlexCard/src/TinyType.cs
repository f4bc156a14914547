namespace Sytavio.Hardware.FlexCard
{
	/// <summary>
	/// Unknown is 0. The values are sequential up to BroadR_Reach at 17.
	/// </summary>
	public enum TinyType
	{
		TinyTypeUnknown = 0,
		TinyTypeFlexRay,
		TinyTypeCAN,
		TinyTypeEthernet,
		TinyTypeRS232,
		TinyTypeCAN_LS,
		TinyTypeCAN_HS,
		TinyTypeLIN,
		TinyTypeK_Line,
		TinyTypeFlexRayIso,
		TinyTypeCAN_HS_Iso,
		TinyTypeCAN_LS_Iso,
		TinyTypeLIN_Iso,
		TinyTypeRS232_Iso,
		TinyTypeCAN_FD,
		TinyTypeCAN_FD_Iso,
		TinyTypeUSB,
		TinyTypeBroadR_Reach
	}
}

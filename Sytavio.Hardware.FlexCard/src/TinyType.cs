namespace Sytavio.Hardware.FlexCard
{
	/// <summary>
	/// Unknown is 0. The values are sequential up to BroadR_Reach at 17. The CC_ names and RS232
	/// stand for the same 18 values in the same order.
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
		TinyTypeBroadR_Reach,
		CC_Empty = TinyTypeUnknown,
		CC_FRAY = TinyTypeFlexRay,
		CC_CAN = TinyTypeCAN,
		CC_ETHERNET = TinyTypeEthernet,
		RS232 = TinyTypeRS232,
		CC_CAN_LS = TinyTypeCAN_LS,
		CC_CAN_HS = TinyTypeCAN_HS,
		CC_LIN = TinyTypeLIN,
		CC_KLINE = TinyTypeK_Line,
		CC_FRAY_ISO = TinyTypeFlexRayIso,
		CC_CAN_HS_ISO = TinyTypeCAN_HS_Iso,
		CC_CAN_LS_ISO = TinyTypeCAN_LS_Iso,
		CC_CAN_LIN_ISO = TinyTypeLIN_Iso,
		CC_CAN_RS232_ISO = TinyTypeRS232_Iso,
		CC_CAN_FD = TinyTypeCAN_FD,
		CC_CAN_FD_ISO = TinyTypeCAN_FD_Iso,
		CC_CAN_USB = TinyTypeUSB,
		CC_AETH = TinyTypeBroadR_Reach
	}
}

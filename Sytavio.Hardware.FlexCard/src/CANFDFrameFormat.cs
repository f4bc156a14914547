namespace Sytavio.Hardware.FlexCard
{
	/// <summary>
	/// CAN FD frame format. The ISO 11898-1 format is 0 and the default.
	/// </summary>
	public enum CANFDFrameFormat
	{
		CANFDFormatIso11898_1,
		CANFDFormatNonIso
	}
}

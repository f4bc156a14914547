namespace Sytavio.Hardware.FlexCard.Native
{
	/// <summary>
	/// Rx view of UnionCanBufCfgInternal. Bf1 holds the extended id flag in bit 0 and the mask
	/// enable flag in bit 1.
	/// </summary>
	internal struct CANBufCfgRxInternal
	{
		internal uint ID;

		internal uint MaskID;

		internal uint Bf1;
	}
}

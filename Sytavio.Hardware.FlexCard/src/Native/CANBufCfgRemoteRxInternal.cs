namespace Sytavio.Hardware.FlexCard.Native
{
	/// <summary>
	/// Remote Rx view of UnionCanBufCfgInternal. Bf holds the DLC in bits 0-3, then extended id,
	/// Tx acknowledge and Tx request in bits 4-6.
	/// </summary>
	internal struct CANBufCfgRemoteRxInternal
	{
		internal uint ID;

		internal uint Bf;
	}
}

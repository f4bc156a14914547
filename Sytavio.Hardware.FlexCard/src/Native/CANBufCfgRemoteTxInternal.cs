namespace Sytavio.Hardware.FlexCard.Native
{
	/// <summary>
	/// Remote Tx view of UnionCanBufCfgInternal. Bf holds the DLC in bits 0-3, then extended id,
	/// Tx acknowledge, Tx request, auto response and NewData in bits 4-8.
	/// </summary>
	internal struct CANBufCfgRemoteTxInternal
	{
		internal uint ID;

		internal byte Data1;

		internal byte Data2;

		internal byte Data3;

		internal byte Data4;

		internal byte Data5;

		internal byte Data6;

		internal byte Data7;

		internal byte Data8;

		internal uint Bf;
	}
}

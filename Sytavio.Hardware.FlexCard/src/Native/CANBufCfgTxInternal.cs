namespace Sytavio.Hardware.FlexCard.Native
{
	/// <summary>
	/// Tx view of UnionCanBufCfgInternal. Bf holds the DLC in bits 0-3, then extended id, Tx
	/// acknowledge, Tx request and NewData in bits 4-7.
	/// </summary>
	internal struct CANBufCfgTxInternal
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

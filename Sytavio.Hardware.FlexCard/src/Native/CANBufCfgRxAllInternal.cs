namespace Sytavio.Hardware.FlexCard.Native
{
	/// <summary>
	/// RxAll view of UnionCanBufCfgInternal.
	/// </summary>
	internal struct CANBufCfgRxAllInternal
	{
		internal uint Condition;

		internal uint Reserved1;

		internal uint Reserved2;
	}
}

namespace Sytavio.Hardware.FlexCard
{
	/// <summary>
	/// None is 0, which marks an unconfigured buffer. The driver reports the raw value, which
	/// also picks the view of UnionCanBufCfgInternal.
	/// </summary>
	public enum CANBufCfgType
	{
		CANBufCfgTypeNone,
		CANBufCfgTypeRxAll,
		CANBufCfgTypeRx,
		CANBufCfgTypeTx,
		CANBufCfgTypeRemoteRx,
		CANBufCfgTypeRemoteTx,
		CANBufCfgTypeCommon
	}
}

using System.Runtime.InteropServices;

namespace Sytavio.Hardware.FlexCard.Native
{
	/// <summary>
	/// All views start at offset 0, so only one is meaningful, chosen by CANBufCfgType. The size
	/// is that of the largest view.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Pack = 8)]
	internal struct UnionCanBufCfgInternal
	{
		[FieldOffset(0)]
		internal CANBufCfgRxAllInternal RxAll;

		[FieldOffset(0)]
		internal CANBufCfgRxInternal Rx;

		[FieldOffset(0)]
		internal CANBufCfgTxInternal Tx;

		[FieldOffset(0)]
		internal CANBufCfgRemoteRxInternal RemoteRx;

		[FieldOffset(0)]
		internal CANBufCfgRemoteTxInternal RemoteTx;
	}
}

/*
 * Overlays the Fifo, Rx and Tx buffer configurations at offset 0, so they share memory and the
 * struct is as large as the largest.
 */
using System.Runtime.InteropServices;

namespace Sytavio.Hardware.FlexCard.Native
{
	[StructLayout(LayoutKind.Explicit, Pack = 8)]
	internal struct UnionMsgBufCfgInternal
	{
		[FieldOffset(0)]
		internal MsgBufCfgFifoInternal Fifo;

		[FieldOffset(0)]
		internal MsgBufCfgRxInternal Rx;

		[FieldOffset(0)]
		internal MsgBufCfgTxInternal Tx;
	}
}

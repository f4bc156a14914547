/*
 * Native transmit acknowledge packet: buffer id, timestamp, cycle count, two Bf words, a Data
 * pointer, the Channel and the Cc.
 */
using System;
using System.Runtime.InteropServices;

namespace Sytavio.Hardware.FlexCard.Native
{
	[StructLayout(LayoutKind.Sequential, Pack = 8)]
	internal struct TxAcknowledgePacketInternal
	{
		internal uint BufferId;

		internal uint TimeStamp;

		internal uint CycleCount;

		internal uint Bf1;

		internal uint Bf2;

		/// <summary>
		/// Five uints precede Data, so in a 64-bit process Pack = 8 puts it at offset 24 after four
		/// padding bytes.
		/// </summary>
		internal IntPtr Data;

		internal Channel Channel;

		internal Cc CC;
	}
}

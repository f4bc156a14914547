/*
 * Native FlexRay packet, 8-byte packed: three uint Bf words, a data pointer, the Channel,
 * timestamp and Cc in that order.
 */
using System;
using System.Runtime.InteropServices;

namespace Sytavio.Hardware.FlexCard.Native
{
	[StructLayout(LayoutKind.Sequential, Pack = 8)]
	internal struct FlexRayPacketInternal
	{
		internal uint Bf1;

		internal uint Bf2;

		internal IntPtr IntPtrData;

		internal Channel Channel;

		internal uint Bf3;

		internal uint TimeStamp;

		internal Cc CC;
	}
}

/*
 * Native CAN packet; Pack = 4 caps field alignment at 4 bytes, so the ulong Data is not padded to
 * an 8-byte boundary.
 */
using System.Runtime.InteropServices;

namespace Sytavio.Hardware.FlexCard.Native
{
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	internal struct CANPacketInternal
	{
		internal uint Bf1;

		internal uint TimeStamp;

		internal uint Bf2;

		internal uint Reserved;

		internal Cc CC;

		internal ulong Data;
	}
}

/*
 * Native error packet: an ErrorPacketFlag, timestamp, cycle count, two uint words of additional
 * info, the Cc and a reserved uint, 8-byte packed.
 */
using System.Runtime.InteropServices;

namespace Sytavio.Hardware.FlexCard.Native
{
	[StructLayout(LayoutKind.Sequential, Pack = 8)]
	internal struct ErrorPacketInternal
	{
		internal ErrorPacketFlag Flag;

		internal uint TimeStamp;

		internal uint CycleCount;

		internal uint AdditionalInfoUnion1;

		internal uint AdditionalInfoUnion2;

		internal Cc CC;

		internal uint Reserved;
	}
}

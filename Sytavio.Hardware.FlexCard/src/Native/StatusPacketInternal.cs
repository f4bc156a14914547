/*
 * Native status packet: a StatusPacketFlag, timestamp, cycle count, StatusWakeupInfo inline, the
 * Cc and two reserved uints.
 */
using System.Runtime.InteropServices;

namespace Sytavio.Hardware.FlexCard.Native
{
	[StructLayout(LayoutKind.Sequential, Pack = 8)]
	internal struct StatusPacketInternal
	{
		internal StatusPacketFlag Flag;

		internal uint TimeStamp;

		internal uint CycleCount;

		internal StatusWakeupInfo StatusWakeupInfo;

		internal Cc CC;

		internal uint Reserved1;

		internal uint Reserved2;
	}
}

/*
 * Native info packet: current cycle, timestamp, two correction words and the Cc, 8-byte packed.
 */
using System.Runtime.InteropServices;

namespace Sytavio.Hardware.FlexCard.Native
{
	[StructLayout(LayoutKind.Sequential, Pack = 8)]
	internal struct InfoPacketInternal
	{
		internal uint CurrentCycle;

		internal uint TimeStamp;

		internal uint BfCorrection1;

		internal uint BfCorrection2;

		internal Cc CC;
	}
}

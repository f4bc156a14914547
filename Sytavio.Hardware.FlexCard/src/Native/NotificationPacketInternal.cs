/*
 * Native notification packet: timestamp, sequence counter and one reserved uint, 8-byte packed.
 */
using System.Runtime.InteropServices;

namespace Sytavio.Hardware.FlexCard.Native
{
	[StructLayout(LayoutKind.Sequential, Pack = 8)]
	internal struct NotificationPacketInternal
	{
		internal uint TimeStamp;

		internal uint SequenceCounter;

		internal uint Reserved;
	}
}

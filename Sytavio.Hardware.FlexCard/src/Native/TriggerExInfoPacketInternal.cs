/*
 * Native extended trigger packet: condition, timestamp, sequence count, a 64-bit performance
 * counter, edge and trigger line, plus five reserved uints.
 */
using System.Runtime.InteropServices;

namespace Sytavio.Hardware.FlexCard.Native
{
	[StructLayout(LayoutKind.Sequential, Pack = 8)]
	internal struct TriggerExInfoPacketInternal
	{
		internal uint Condition;

		internal uint TimeStamp;

		internal uint SequenceCount;

		/// <summary>
		/// Three uints precede Reserved0, so PerformanceCounter starts at offset 16, already 8-byte
		/// aligned.
		/// </summary>
		internal uint Reserved0;

		internal ulong PerformanceCounter;

		internal uint Edge;

		internal uint TriggerLine;

		internal uint Reserved1;

		internal uint Reserved2;

		internal uint Reserved3;

		internal uint Reserved4;
	}
}

/*
 * Native CAN FD packet with no StructLayout attribute, so the default sequential layout applies;
 * Data is a pointer.
 */
using System;

namespace Sytavio.Hardware.FlexCard.Native
{
	internal struct CANFDPacketInternal
	{
		internal uint Bf1;

		internal uint TimeStampLow;

		internal uint TimeStampHigh;

		internal uint Bf2;

		internal uint Reserved;

		internal Cc CC;

		internal IntPtr Data;
	}
}

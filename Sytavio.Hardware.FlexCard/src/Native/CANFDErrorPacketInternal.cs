/*
 * Native CAN FD error packet, sequential with 8-byte packing, so field order must match the native
 * side; the timestamp arrives as low and high uint halves.
 */
using System.Runtime.InteropServices;

namespace Sytavio.Hardware.FlexCard.Native
{
	[StructLayout(LayoutKind.Sequential, Pack = 8)]
	internal struct CANFDErrorPacketInternal
	{
		internal CANErrorType ErrType;

		internal CANCcState State;

		internal uint TimeStampLow;

		internal uint TimeStampHigh;

		internal uint ReceiveErrorCounter;

		internal uint TransmitErrorCounter;

		internal Cc CC;

		internal uint Reserved1;

		internal uint Reserved2;

		internal uint Reserved3;
	}
}

/*
 * Native CAN error packet shaped like CANFDErrorPacketInternal but with one uint TimeStamp and two
 * reserved words instead of three.
 */
using System.Runtime.InteropServices;

namespace Sytavio.Hardware.FlexCard.Native
{
	[StructLayout(LayoutKind.Sequential, Pack = 8)]
	internal struct FcCANErrorPacketInternal
	{
		internal CANErrorType ErrType;

		internal CANCcState State;

		internal uint TimeStamp;

		internal uint ReceiveErrorCounter;

		internal uint TransmitErrorCounter;

		internal Cc CC;

		internal uint Reserved1;

		internal uint Reserved2;
	}
}

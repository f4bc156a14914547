/*
 * Native Ethernet packet with default sequential layout; PayloadLength is a ushort and Data a
 * pointer.
 */
using System;

namespace Sytavio.Hardware.FlexCard.Native
{
	internal struct EthernetPacketInternal
	{
		internal uint TimeStamp;

		internal Cc CC;

		internal ushort PayloadLength;

		internal ushort Reserved;

		internal IntPtr Data;
	}
}

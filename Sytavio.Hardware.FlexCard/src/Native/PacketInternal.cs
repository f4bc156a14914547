/*
 * Native packet node: a PacketType, a pointer to the typed body, and NextPacket, a pointer to the
 * following node.
 */
using System;
using System.Runtime.InteropServices;

namespace Sytavio.Hardware.FlexCard.Native
{
	[StructLayout(LayoutKind.Sequential, Pack = 8)]
	internal struct PacketInternal
	{
		internal PacketType Type;

		internal IntPtr UnionPtr;

		internal IntPtr NextPacket;
	}
}

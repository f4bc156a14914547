/*
 * A TinyType followed by a reserved uint, 8-byte packed.
 */
using System.Runtime.InteropServices;

namespace Sytavio.Hardware.FlexCard.Native
{
	[StructLayout(LayoutKind.Sequential, Pack = 8)]
	internal struct TinyInfoInternal
	{
		internal TinyType TinyType;

		internal uint Reserved;
	}
}

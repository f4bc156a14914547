/*
 * Native clock correction failure info held in one uint, Bf1.
 */
using System.Runtime.InteropServices;

namespace Sytavio.Hardware.FlexCard.Native
{
	[StructLayout(LayoutKind.Sequential, Pack = 8)]
	internal struct ErrClockCorrectionFailureInfoInternal
	{
		internal uint Bf1;
	}
}

/*
 * Native sync frame error info held in one uint, BfSync.
 */
using System.Runtime.InteropServices;

namespace Sytavio.Hardware.FlexCard.Native
{
	[StructLayout(LayoutKind.Sequential, Pack = 8)]
	internal struct ErrSyncFramesInfoInternal
	{
		internal uint BfSync;
	}
}

/*
 * Wraps a fixed array of 255 TinyInfoInternal entries, marshalled inline by value.
 */
using System.Runtime.InteropServices;

namespace Sytavio.Hardware.FlexCard.Native
{
	internal struct TinyInfoCollectionInternal
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
		internal TinyInfoInternal[] Info;
	}
}

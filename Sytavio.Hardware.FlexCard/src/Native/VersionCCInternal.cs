/*
 * Native controller version record: bus type, Cc index, CcType, controller and protocol versions,
 * a Next pointer, FcVersionCCBf, connector index and a reserved uint.
 */
using System;
using System.Runtime.InteropServices;

namespace Sytavio.Hardware.FlexCard.Native
{
	[StructLayout(LayoutKind.Sequential, Pack = 8)]
	internal struct VersionCCInternal
	{
		internal BusType BusType;

		internal Cc CCIndex;

		internal CcType CCType;

		internal VersionNumber CCVersion;

		internal VersionNumber Protocol;

		internal IntPtr Next;

		internal uint FcVersionCCBf;

		internal Connector ConnectorIndex;

		internal uint Reserved1;
	}
}

/*
 * Native hardware info: serial, device id, firmware and hardware versions, three NumberCC counts,
 * a VersionCC pointer, an access flag and seven reserved uints.
 */
using System;

namespace Sytavio.Hardware.FlexCard.Native
{
	internal struct InfoHwInternal
	{
		internal ulong Serial;

		internal FlexCardDeviceId DeviceId;

		internal VersionNumber VersionFirmware;

		internal VersionNumber VersionHardware;

		internal NumberCC SupportedCCs;

		internal NumberCC LicensedCCs;

		internal NumberCC UseableCCs;

		internal IntPtr VersionCC;

		internal uint FullCommunicationControllerAccess;

		internal uint Reserved0;

		internal uint Reserved1;

		internal uint Reserved2;

		internal uint Reserved3;

		internal uint Reserved4;

		internal uint Reserved5;

		internal uint Reserved6;
	}
}

/*
 * Native software info: base DLL and driver versions as VersionNumber values, LicDrvBitField, then
 * four reserved uints.
 */
namespace Sytavio.Hardware.FlexCard.Native
{
	internal struct InfoSwInternal
	{
		internal VersionNumber VersionBaseDll;

		internal VersionNumber VersionDeviceDriver;

		internal uint LicDrvBitField;

		internal uint Reserved0;

		internal uint Reserved1;

		internal uint Reserved2;

		internal uint Reserved3;
	}
}

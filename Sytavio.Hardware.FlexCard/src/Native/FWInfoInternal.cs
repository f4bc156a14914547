namespace Sytavio.Hardware.FlexCard.Native
{
	/// <summary>
	/// Information about one firmware image slot. Only bit 0 of IsActive is read.
	/// </summary>
	internal struct FWInfoInternal
	{
		internal NumberCC NumberOfCCs;

		internal VersionNumber FwVersion;

		internal uint IsActive;
	}
}

namespace GarveRen.Core
{
    /// <summary>
    /// Independent flags; several operating systems can be licensed together.
    /// </summary>
    public interface ILicenseOperatingSystemOptions
    {
        bool Windows { get; set; }

        bool Linux { get; set; }

        bool Xenomai { get; set; }

        bool LabView { get; set; }
    }
}

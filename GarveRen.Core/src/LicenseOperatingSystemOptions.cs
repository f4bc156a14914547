namespace GarveRen.Core
{
    /// <summary>
    /// Plain settable flags; no option here excludes another, so any combination may be set.
    /// </summary>
    public class LicenseOperatingSystemOptions : ILicenseOperatingSystemOptions
    {
        public bool Windows { get; set; }

        public bool Linux { get; set; }

        public bool Xenomai { get; set; }

        public bool LabView { get; set; }
    }
}

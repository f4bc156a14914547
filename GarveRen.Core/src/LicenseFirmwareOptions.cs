/*
 * Settable feature flags; LicenseKeyEncoder packs each into a single key bit, and Humanizer lists
 * the true ones in its Firmware section.
 */
namespace GarveRen.Core
{
    public class LicenseFirmwareOptions : ILicenseFirmwareOptions
    {
        public bool Os { get; set; }
        public bool Logging { get; set; }
        public bool RemainingBusSimulation { get; set; }
        public bool Gateway { get; set; }
        public bool Analyzing { get; set; }
        public bool Control { get; set; }
        public bool Driver { get; set; }
        public bool Xcp { get; set; }
        public bool MCPU { get; set; }
      
    }
}

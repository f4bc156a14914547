using System;

namespace GarveRen.Core
{
    /// <summary>
    /// Both dates are nullable, so each runtime tier can be absent independently of the other.
    /// </summary>
    public class LicenseRuntimeOptions : ILicenseRuntimeOptions
    {
        public DateTime? ExpiryDateRuntimeStandard { get; set; }
        public DateTime? ExpiryDateRuntimeExtended { get; set; }
    }
}

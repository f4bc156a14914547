using System;

namespace GarveRen.Core
{
    /// <summary>
    /// A null date means that runtime tier has no expiry set.
    /// </summary>
    public interface ILicenseRuntimeOptions
    {
        DateTime? ExpiryDateRuntimeStandard { get; set; }
        DateTime? ExpiryDateRuntimeExtended { get; set; }
    }
}

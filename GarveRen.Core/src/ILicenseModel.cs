using SYRAVEXDevice.Infos;
using System;

namespace GarveRen.Core
{
    /// <summary>
    /// Each option group has its own Enabled switch, so an option's value matters only while its
    /// group is enabled.
    /// </summary>
    public interface ILicenseModel
    {
        HardwareType HardwareType { get; set; }

        ulong SerialNumber { get; set; }

        /// <summary>
        /// Get-only array reference; callers change the key by writing into its elements.
        /// </summary>
        ulong[] Key { get; }

        bool FirmwareOptionsEnabled { get; set; }

        bool OperatingSystemOptionsEnabled { get; set; }

        bool BusOptionsEnabled { get; set; }

        bool CommunicationControllerOptionsEnabled { get; set; }

        bool RuntimeOptionsEnabled { get; set; }

        ILicenseFirmwareOptions FirmwareOptions { get; }

        ILicenseRuntimeOptions RuntimeOptions { get; }

        ILicenseOperatingSystemOptions OperatingSystemOptions { get; }

        ILicenseBusOptions BusOptions { get; }

        ILicenseCommunicationControllerOptions CommunicationControllerOptions { get; }

        string CreatedBy { get; set; }

        DateTime CreatedTime { get; set; }
    }
}

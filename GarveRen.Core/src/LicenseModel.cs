/*
 * Holds one license: its serial number, its four-word Key and the option groups that
 * LicenseKeyEncoder and Humanizer read and write. The constructor creates every option group and a
 * four-element Key, so the encoder finds no null group, and those properties are get-only. Encode
 * overwrites the Key elements in place. HardwareType, the five Enabled flags, CreatedBy and
 * CreatedTime are not packed into Key by LicenseKeyEncoder.
 */
using SYRAVEXDevice.Infos;
using System;

namespace GarveRen.Core
{
    public class LicenseModel : ILicenseModel
    {
        public LicenseModel()
        {
            this.FirmwareOptions = new LicenseFirmwareOptions();
            this.OperatingSystemOptions = new LicenseOperatingSystemOptions();
            this.BusOptions = new LicenseBusOptions();
            this.CommunicationControllerOptions = new LicenseCommunicationControllerOptions();
            this.RuntimeOptions = new LicenseRuntimeOptions();
            this.Key = new ulong[4];

        }

        public HardwareType HardwareType { get; set; }
        public ulong SerialNumber { get; set; }
        public ulong[] Key { get; }


        public bool FirmwareOptionsEnabled { get; set; }
        public bool OperatingSystemOptionsEnabled { get; set; }
        public bool BusOptionsEnabled { get; set; }
        public bool CommunicationControllerOptionsEnabled { get; set; }
        public bool RuntimeOptionsEnabled { get; set; }


        public ILicenseFirmwareOptions FirmwareOptions { get; }
        public ILicenseRuntimeOptions RuntimeOptions { get; }
        public ILicenseOperatingSystemOptions OperatingSystemOptions { get; }
        public ILicenseBusOptions BusOptions { get; }
        public ILicenseCommunicationControllerOptions CommunicationControllerOptions { get; }

        public string CreatedBy { get; set; }
        public DateTime CreatedTime { get; set; }
    }
}

#nullable enable
using SYRAVEXDevice.Infos;
using GarveRen.Core.LicenseFile;
using System.Collections.Generic;

namespace GarveRen.Core
{
    /// <summary>
    /// Converts between the licence model and the XML file type and a flat string map.
    /// </summary>
    public interface ILicenseModelFactory
    {
        /// <summary>
        /// Mutates the given model in place instead of returning a new one.
        /// </summary>
        void Change(ILicenseModel licenseModel, HardwareType newHardwareType);

        ILicenseModel Clone(ILicenseModel licenseModel);

        ILicenseModel Create(HardwareType hardwareType);

        ILicenseModel Create(TelvilinElectronicsLicenseFile licenseFile);

        TelvilinElectronicsLicenseFile Create(ILicenseModel licenseModel);

        IDictionary<string, string> FlattenLicenseOptions(ILicenseModel licenseModel);

        /// <summary>
        /// Writes dictionary values into an existing model; the counterpart of
        /// FlattenLicenseOptions.
        /// </summary>
        void MapDictionaryToLicenseModel(ILicenseModel licenseModel, IDictionary<string, string> dictionary);
    }
}

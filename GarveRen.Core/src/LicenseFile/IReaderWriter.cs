#nullable enable
using System.IO;

namespace GarveRen.Core.LicenseFile
{
    public interface IReaderWriter
    {
        /// <summary>
        /// Returns null instead of throwing when the stream cannot be read.
        /// </summary>
        ILicenseModel? Read(Stream stream);

        void Write(ILicenseModel licenseModel, Stream stream);

        /// <summary>
        /// Overwrites an existing file of the same name.
        /// </summary>
        void Write(ILicenseModel licenseModel, string fileName);
    }
}

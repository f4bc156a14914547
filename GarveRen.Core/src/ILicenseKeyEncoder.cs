namespace GarveRen.Core
{
    /// <summary>
    /// Both methods mutate the given model in place; encryption is on unless disabled.
    /// </summary>
    public interface ILicenseKeyEncoder
    {
        void Encode(ILicenseModel licenseModel, bool useEncryption = true);

        void Decode(ILicenseModel licenseModel, bool useEncryption = true);
    }
}

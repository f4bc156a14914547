namespace GarveRen.Core
{
    /// <summary>
    /// Works on 64-bit word arrays; Decrypt is expected to reverse Encrypt.
    /// </summary>
    public interface IKeyEncryption
    {
        ulong[] Encrypt(ulong[] input);

        ulong[] Decrypt(ulong[] input);
    }
}

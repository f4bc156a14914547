/*
 * Writes four 64-bit license key words as a 32-byte payload with a four-second reply timeout; any
 * decoded reply yields true.
 */
using System;
using System.Buffers.Binary;

namespace CytaRen.Core.Internal.HwCom
{
  public class WriteLicenseKeyRequest : Message<bool>
  {
    private readonly ulong[] encryptedKeys;

    public WriteLicenseKeyRequest(ulong[] encryptedKeys) : base(HwCom.MessageCategory.LowLevelFunctions, HwCom.MessageCode.SetFeature)
    {
      this.encryptedKeys = encryptedKeys;
      this.ReadTimeout = TimeSpan.FromSeconds(4);
    }

    public override byte[] GetPayloadForRequest()
    {
      // 4 * 64bit
      byte[] decryptedKeys = new byte[32];
      Span<byte> decryptedKeysSpan = decryptedKeys;

      for (int i = 0; i < 4; i++)
      {
        // Needs at least four words. Each word's two 32-bit halves are written big-endian: on a
        // little-endian host, 0x0000000200000001 becomes 00 00 00 01 00 00 00 02.
        var decryptedKeyBytes = BitConverter.GetBytes(encryptedKeys[i]);

        BinaryPrimitives.WriteUInt32BigEndian(decryptedKeysSpan.Slice(i * 8, 4), BitConverter.ToUInt32(decryptedKeyBytes, 0));
        BinaryPrimitives.WriteUInt32BigEndian(decryptedKeysSpan.Slice((i * 8) + 4, 4), BitConverter.ToUInt32(decryptedKeyBytes, 4));
      }


      return decryptedKeys;
    }

    public override bool DecodeResponse(Span<byte> payloadBytes)
    {
      return true;
    }
  }
}

/*
 * Reads the license key as 24 reply bytes, six big-endian 32-bit words. It rebuilds four 64-bit
 * words in which every fourth byte comes from the current serial number.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;

namespace CytaRen.Core.Internal.HwCom
{
  public class ReadLicenseKeyRequest : Message<ulong[]>
  {
    private readonly ulong currentSerialNumber;

    public ReadLicenseKeyRequest(ulong currentSerialNumber) : base(HwCom.MessageCategory.HwInfo, HwCom.MessageCode.GetLicenseConfig, responseSizeHint: 24)
    {
      this.currentSerialNumber = currentSerialNumber;
      this.ReadTimeout = TimeSpan.FromSeconds(4);
    }

    public override ulong[] DecodeResponse(Span<byte> payloadBytes)
    {
      var payload = new List<byte>();

      // Each big-endian word is re-emitted in host order, so on a little-endian host 0x01020304
      // becomes 04 03 02 01.
      for (int i = 0; i < payloadBytes.Length; i += 4)
      {
        var value = BinaryPrimitives.ReadUInt32BigEndian(payloadBytes.Slice(i, 4));
        payload.AddRange(BitConverter.GetBytes(value));
      }

      var currentSerialNumberBytes = BitConverter.GetBytes(this.currentSerialNumber);
      byte[] receivedData = new byte[32];

      var receivedDataIndex = 0;
      for (int i = 0; i < 32; i++)
      {
        // Positions 0, 4, 8 up to 28 take serial bytes 0 to 7 in turn, so each 64-bit word holds
        // two serial bytes.
        if (i % 4 == 0)
        {
          // First part of 64bit number needs to be filled with the current serial number and not with the license key.
          receivedData[i] = currentSerialNumberBytes[i / 4];
        }
        else
        {
          // The 24 payload bytes fill the other three slots of each four-byte group in order.
          receivedData[i] = payload[receivedDataIndex];
          receivedDataIndex++;
        }
      }

      var outputData = new ulong[4];

      for (int i = 0; i < outputData.Length; i++)
      {
        outputData[i] = BitConverter.ToUInt64(receivedData, i * 8);
      }

      return outputData;
    }
  }
}

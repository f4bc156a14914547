using System;
using System.Buffers.Binary;

namespace CytaRen.Core.Internal.HwCom
{
  /// <summary>
  /// Reads the unit's hardware parameters. The 19 data bytes are, big-endian: u16 device type, u64
  /// serial, u16 CPLD version 1, u16 CPLD version 2, u8 flags (bit 0 internal SD card, bit 1
  /// external SD card) and four u8 transceiver type codes.
  /// </summary>
  public class GetHwConfigRequest : Message<HwConfig>
  {
    public GetHwConfigRequest() : base(HwCom.MessageCategory.HwInfo, HwCom.MessageCode.GetHwConfig, 19)
    {
    }

    public override HwConfig DecodeResponse(Span<byte> payloadBytes)
    {
      return new HwConfig(
        BinaryPrimitives.ReadUInt16BigEndian(payloadBytes.Slice(0, 2)),
        BinaryPrimitives.ReadUInt64BigEndian(payloadBytes.Slice(2, 8)),
        BinaryPrimitives.ReadUInt16BigEndian(payloadBytes.Slice(10, 2)),
        BinaryPrimitives.ReadUInt16BigEndian(payloadBytes.Slice(12, 2)),
        (payloadBytes[14] & 0x01) != 0,
        (payloadBytes[14] & 0x02) != 0,
        payloadBytes.Slice(15, 4).ToArray());
    }
  }

  public class HwConfig
  {
    public HwConfig(int deviceType, ulong serialNumber, int cpldVersion1, int cpldVersion2, bool internalSdCard, bool externalSdCard, byte[] tinyTypes)
    {
      DeviceType = deviceType;
      SerialNumber = serialNumber;
      CpldVersion1 = cpldVersion1;
      CpldVersion2 = cpldVersion2;
      InternalSdCard = internalSdCard;
      ExternalSdCard = externalSdCard;
      TinyTypes = tinyTypes;
    }

    public int DeviceType { get; }
    public ulong SerialNumber { get; }
    public int CpldVersion1 { get; }
    public int CpldVersion2 { get; }
    public bool InternalSdCard { get; }
    public bool ExternalSdCard { get; }
    public byte[] TinyTypes { get; }
  }
}

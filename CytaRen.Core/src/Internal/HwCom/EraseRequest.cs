using System;

namespace CytaRen.Core.Internal.HwCom
{
  /// <summary>
  /// Erases one flash area before a download. The single data byte is the target: 0 firmware,
  /// 1 fpga, 2 fpga2.
  /// </summary>
  public class EraseRequest : Message<bool>
  {
    private readonly byte target;

    public EraseRequest(byte target) : base(HwCom.MessageCategory.HwInit, HwCom.MessageCode.Erase)
    {
      this.target = target;
      // Erasing a flash area takes longer than the default one-second read timeout.
      this.ReadTimeout = TimeSpan.FromSeconds(10);
    }

    public override byte[] GetPayloadForRequest() => new[] { target };

    public override bool DecodeResponse(Span<byte> payloadBytes)
    {
      return true;
    }
  }
}

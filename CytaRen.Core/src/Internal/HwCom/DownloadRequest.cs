using System;
using System.Buffers.Binary;

namespace CytaRen.Core.Internal.HwCom
{
  /// <summary>
  /// Sends one chunk of a firmware image. Data: u8 target, big-endian u32 byte offset of the chunk
  /// in the image, then the chunk. A frame holds at most 65535 bytes, so images go in chunks.
  /// </summary>
  public class DownloadRequest : Message<bool>
  {
    private readonly byte target;
    private readonly uint offset;
    private readonly byte[] chunk;

    public DownloadRequest(byte target, uint offset, byte[] chunk) : this(HwCom.MessageCode.Download, target, offset, chunk)
    {
    }

    protected DownloadRequest(byte code, byte target, uint offset, byte[] chunk) : base(HwCom.MessageCategory.HwInit, code)
    {
      this.target = target;
      this.offset = offset;
      this.chunk = chunk;
      this.ReadTimeout = TimeSpan.FromSeconds(4);
    }

    public override byte[] GetPayloadForRequest()
    {
      var payload = new byte[5 + chunk.Length];
      payload[0] = target;
      BinaryPrimitives.WriteUInt32BigEndian(payload.AsSpan(1, 4), offset);
      chunk.CopyTo(payload, 5);
      return payload;
    }

    public override bool DecodeResponse(Span<byte> payloadBytes)
    {
      return true;
    }
  }
}

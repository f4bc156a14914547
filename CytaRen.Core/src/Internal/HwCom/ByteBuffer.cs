/*
 * Writes a fixed-size byte array in sequence: each Add writes at a running index and returns the
 * buffer so calls chain. The caller must size it to the exact total beforehand.
 */
using System;
using System.Buffers.Binary;

namespace CytaRen.Core.Internal.HwCom
{
  public class ByteBuffer
  {
    uint byteIndex;

    public ByteBuffer(uint bufferLength)
    {
      byteIndex = 0;
      Buffer = new byte[bufferLength];
    }

    public byte[] Buffer { get; }

    public ByteBuffer AddEmptyByte() => Add(0);

    public ByteBuffer Add(byte v)
    {
      Buffer[(int)byteIndex] = v;
      byteIndex++;
      return this;
    }

    public ByteBuffer Add(ushort v)
    {
      // Big-endian, so 0x000C is written as 0x00 then 0x0C.
      BinaryPrimitives.WriteUInt16BigEndian(new Span<byte>(Buffer, (int)byteIndex, 2), v);
      byteIndex += 2;
      return this;
    }

    public ByteBuffer Add(byte[] payload)
    {
      // A null payload adds nothing, as for requests without data.
      if (payload != null)
      {
        payload.CopyTo(Buffer, byteIndex);
        byteIndex += (uint)payload.Length;
      }
      return this;
    }
  }
}

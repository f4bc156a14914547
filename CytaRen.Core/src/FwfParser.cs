using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CytaRen.Core
{
  /// <summary>
  /// Reads a card firmware file (.fwf), all little-endian: "FWF1", u32 image count, then per image
  /// u32 device id, u32 name length, the UTF-8 name, u32 data length (a multiple of 64) and the
  /// data. All images are read in the constructor, which throws on a malformed file.
  /// </summary>
  public class FwfParser
  {
    public FwfParser(Stream stream)
    {
      using (var reader = new BinaryReader(stream, Encoding.UTF8, leaveOpen: true))
      {
        if (Encoding.ASCII.GetString(ReadBytes(reader, 4)) != "FWF1")
        {
          throw new InvalidDataException("Not a firmware file");
        }
        uint count = reader.ReadUInt32();
        var images = new List<FwfImageInfo>();
        for (uint i = 0; i < count; i++)
        {
          int deviceId = (int)reader.ReadUInt32();
          string name = Encoding.UTF8.GetString(ReadBytes(reader, reader.ReadUInt32()));
          uint dataLength = reader.ReadUInt32();
          // The card writes 64-byte blocks, and the version words must be there.
          if (dataLength == 0 || dataLength % 64 != 0)
          {
            throw new InvalidDataException($"Image {name} has a data length of {dataLength}, not a multiple of 64");
          }
          images.Add(new FwfImageInfo(deviceId, name, ReadBytes(reader, dataLength)));
        }
        this.Images = images;
      }
    }

    public IEnumerable<FwfImageInfo> Images { get; }

    private static byte[] ReadBytes(BinaryReader reader, uint length)
    {
      if (length > reader.BaseStream.Length - reader.BaseStream.Position)
      {
        throw new EndOfStreamException("Firmware file is truncated");
      }
      return reader.ReadBytes((int)length);
    }
  }
}

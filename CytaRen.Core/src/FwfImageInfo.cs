using System;

namespace CytaRen.Core
{
  /// <summary>
  /// One card firmware image of a .fwf file. The version is read from the first four
  /// little-endian words of the image (major, minor, update, release).
  /// </summary>
  public class FwfImageInfo
  {
    public FwfImageInfo(int deviceId, string name, byte[] data)
    {
      this.DeviceId = deviceId;
      this.Name = name;
      this.Data = data;
      this.Version = new Version(BitConverter.ToInt32(data, 0), BitConverter.ToInt32(data, 4), BitConverter.ToInt32(data, 8), BitConverter.ToInt32(data, 12));
    }

    public int DeviceId { get; }
    public string Name { get; }
    public Version Version { get; }
    public byte[] Data { get; }

    public override string ToString() => $"{Name} {Version}";
  }
}

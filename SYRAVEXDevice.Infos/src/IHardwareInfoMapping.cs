using System.Collections.Generic;
using System.IO;

namespace SYRAVEXDevice.Infos
{
  /// <summary>
  /// The device catalogue: type information, internal names and pictures.
  /// </summary>
  public interface IHardwareInfoMapping
  {
    /// <summary>
    /// Null for a type without a catalogue entry.
    /// </summary>
    IHardwareInfo GetHardwareInfo(HardwareType hardwareType);

    /// <summary>
    /// Unknown for a name without a catalogue entry.
    /// </summary>
    HardwareType GetHardwareTypeFromInternalName(string internalName);

    /// <summary>
    /// Every catalogued type except Unknown.
    /// </summary>
    IEnumerable<HardwareType> GetSupportedHardwareTypes();

    /// <summary>
    /// A new PNG stream of the device picture, owned by the caller.
    /// </summary>
    Stream GetBitmap(int deviceType);
  }
}

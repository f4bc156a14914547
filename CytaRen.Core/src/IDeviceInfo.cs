using System.Net;

namespace CytaRen.Core
{
  /// <summary>
  /// General information about a device
  /// </summary>
  public interface IDeviceInfo
  {
    /// <summary>
    /// Device type specification
    /// </summary>
    int DeviceType { get; }

    /// <summary>
    /// Device specific identification string
    /// </summary>
    string DeviceName { get; }

    /// <summary>
    /// Serial number
    /// </summary>
    ulong SerialNumber { get; }

    /// <summary>
    /// IP address of the device
    /// </summary>
    IPAddress IPAddress { get; }

    /// <summary>
    /// Shows whether the device is currently occupied.
    /// </summary>
    bool IsBusy { get; }
  }
}

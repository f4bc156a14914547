/*
 * Holds one device for display: it keeps the device info, decodes the picture for its type to 400
 * pixels wide at construction, and exposes the hardware type and serial number read from that
 * info.
 */
using Avalonia.Media.Imaging;
using SYRAVEX.Avalonia.ViewModels;
using CytaRen.Core;
using SYRAVEXDevice.Infos;

namespace CytaRen.ViewModels;

public class DeviceViewModel : ViewModelBase
{
  private readonly IHardwareInfoMapping hardwareInfoMapping =
    new HardwareInfoMapping(false);

  public DeviceViewModel(IDeviceInfo deviceInfo)
  {
    DeviceInfo = deviceInfo;
    // The picture stream is disposed once the constructor ends.
    using var stream = hardwareInfoMapping.GetBitmap(DeviceInfo.DeviceType);
    Picture = Bitmap.DecodeToWidth(stream, 400, BitmapInterpolationMode.HighQuality);
  }

  public IDeviceInfo DeviceInfo { get; }

  public Bitmap Picture { get; }

  public HardwareType HardwareType
  {
    get => (HardwareType)DeviceInfo!.DeviceType;
  }

  public ulong Serial => DeviceInfo!.SerialNumber;
}

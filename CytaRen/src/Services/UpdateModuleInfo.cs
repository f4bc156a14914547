using GarveRen.Avalonia.Services;
using SYRAVEXDevice.Infos;
using SYRAVEXDevice.Infos.Avalonia.Services;

namespace CytaRen.Services
{
  /// <summary>
  /// What this program hands the licence services: the device catalogue it was built with.
  /// </summary>
  public class UpdateModuleInfo : IModuleInfo
  {
    public UpdateModuleInfo(DeviceInfos deviceInfos)
    {
      HardwareInfoMapping = deviceInfos.HardwareInfoMapping;
    }

    public IHardwareInfoMapping HardwareInfoMapping { get; }
  }
}

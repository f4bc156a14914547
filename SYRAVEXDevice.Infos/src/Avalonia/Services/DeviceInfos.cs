using System.Threading.Tasks;

namespace SYRAVEXDevice.Infos.Avalonia.Services
{
  /// <summary>
  /// Start-up service that builds the device catalogue for the licence services.
  /// </summary>
  public class DeviceInfos
  {
    public IHardwareInfoMapping HardwareInfoMapping { get; private set; }

    public Task InitializeServices()
    {
      HardwareInfoMapping = new HardwareInfoMapping(false);
      return Task.CompletedTask;
    }
  }
}

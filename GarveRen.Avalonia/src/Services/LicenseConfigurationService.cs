using System.Threading.Tasks;
using SYRAVEXDevice.Infos;
using Splat;

namespace GarveRen.Avalonia.Services
{
    /// <summary>
    /// Start-up of the licence part: registers the program's hardware catalogue in Splat, where
    /// HardwareTypeConverter and the licence model factory look it up.
    /// </summary>
    public class LicenseConfigurationService
    {
        public Task Initialize(IModuleInfo moduleInfo)
        {
            Locator.CurrentMutable.RegisterConstant(moduleInfo.HardwareInfoMapping, typeof(IHardwareInfoMapping));
            return Task.CompletedTask;
        }
    }
}

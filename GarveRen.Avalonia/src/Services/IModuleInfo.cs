using SYRAVEXDevice.Infos;

namespace GarveRen.Avalonia.Services
{
    /// <summary>
    /// What the program tells the licence part about itself at start-up.
    /// </summary>
    public interface IModuleInfo
    {
        IHardwareInfoMapping HardwareInfoMapping { get; }
    }
}

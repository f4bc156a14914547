using SYRAVEXDevice.Infos;
using System.Collections.Generic;

namespace GarveRen.Core
{
    /// <summary>
    /// Groups every runtime order recorded for one device.
    /// </summary>
    public interface IRuntimeInfo
    {
        HardwareType HardwareType { get; }

        ulong SerialNumber { get; }

        IEnumerable<IRuntimeOrder> RuntimeOptions { get; }
    }
}

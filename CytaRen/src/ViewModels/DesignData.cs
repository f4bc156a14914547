/*
 * Supplies sample view models for design-time previews. Every property builds new instances on
 * each access, so DeviceViewModel and DevicesViewModel also get a fresh DeviceInfo each time.
 */
using System.Collections.Generic;
using System.Net;
using CytaRen.Core;

namespace CytaRen.ViewModels;

public static class DesignData
{
	public static IDeviceInfo DeviceInfo => new FlexDeviceDeviceInfo(IPAddress.Parse("192.168.1.15"), 23, "FlexDevice S", 30010150240012);

	public static DeviceViewModel DeviceViewModel => new(DeviceInfo);

	public static DeviceUpdateViewModel DeviceUpdateViewModel => new(DeviceInfo, null, null, null);

	/// <summary>
	/// The device manager is null, so the scan started by the constructor finds nothing. The two
	/// sample devices are then added to the Devices list by the collection initializer.
	/// </summary>
	public static DevicesViewModel DevicesViewModel => new(null!, ReactiveUI.RxApp.MainThreadScheduler)
	{
		Devices = 
		{
			DeviceViewModel,
			new DeviceViewModel(new FlexCardDeviceInfo(1, 9, "FlexCard PMC2", 30010150240012, false))
		}
	};

	public static ConfigureScanViewModel ConfigureScanViewModel
    {
		get
        {
            // Builds one entry per address on each live network interface, with no check for
            // repeated broadcast addresses.
            var broadcastConfiguration = new List<BroadcastConfiguration>();
            var networkInterfaceInfos = NetworkHelper.GetNetworkInterfaces();

            foreach (var networkInterfaceInfo in networkInterfaceInfos)
            {
                foreach (var ipAddressInfo in networkInterfaceInfo.IPAddressInfos)
                {
                    broadcastConfiguration.Add(new BroadcastConfiguration(networkInterfaceInfo.Name,
                        networkInterfaceInfo.AdapterDescription, ipAddressInfo.Host, ipAddressInfo.BroadcastIp));
                }
            }

            return new ConfigureScanViewModel(broadcastConfiguration);
        }
    }
}

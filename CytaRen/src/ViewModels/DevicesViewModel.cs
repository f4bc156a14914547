/*
 * Lists the devices found by a broadcast scan and shows one child view model at a time in Content:
 * either a device update view or the scan configuration view. The constructor refreshes the
 * broadcast addresses and starts a scan at once. Scan results flow into Devices on the given
 * scheduler, and the command's running state flows into IsScanning. Selecting a device or opening
 * the scan configuration replaces Content, and each child's Close stream clears it again. The
 * broadcastConfiguration list is shared by scans, the configuration view and the device manager,
 * and this class only adds to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using SYRAVEX.Avalonia;
using SYRAVEX.Avalonia.ViewModels;
using GarveRen.Core.LicenseFile;
using CytaRen.Core;
using ReactiveUI;
using Splat;

namespace CytaRen.ViewModels;

public class DevicesViewModel : ViewModelBase, IClosing
{
    /// <summary>
    /// When this is null, scans return an empty list and the broadcast addresses are not passed on.
    /// </summary>
    private readonly IDeviceManager? deviceManager;
    private readonly List<BroadcastConfiguration> broadcastConfiguration = new();
    private IClosing? content;
    private DeviceViewModel? selectedDevice;
    private ObservableAsPropertyHelper<List<DeviceViewModel>>? devicesHelper;
    private ObservableAsPropertyHelper<bool>? isScanningHelper;

    public DevicesViewModel(IDeviceManager? deviceManager, IScheduler scheduler)
    {
        this.deviceManager = deviceManager;
        
        UpdateDeviceManagerBroadcastAddresses();
        
        ScanForHardware = ReactiveCommand.CreateFromTask(ScanForDevices);
        devicesHelper = ScanForHardware
            .ToProperty(this,
                nameof(Devices),
                scheduler: scheduler);
        isScanningHelper = ScanForHardware
            .IsExecuting
            .ToProperty(this,
                nameof(IsScanning));
        
        // Execute returns an observable that does nothing until subscribed, so Subscribe is what
        // starts the initial scan.
        ScanForHardware.Execute().Subscribe();

        SelectDevice = ReactiveCommand.Create<DeviceViewModel?, Unit>(model =>
        {
            if (model != null)
            {
                var deviceUpdateViewModel = new DeviceUpdateViewModel(model.DeviceInfo, this.deviceManager,
                    Locator.Current.GetService<IReaderWriter>(),
                    Locator.Current.GetService<IDialogServiceFactory>()!.Create("MainDialogHost"));
                // Closing also resets SelectedDevice. Because RaiseAndSetIfChanged only raises on
                // a change, this lets the same device be picked again to reopen it.
                deviceUpdateViewModel.Close
                    .Subscribe(x =>
                    {
                        Content = null;
                        SelectedDevice = null;
                    });

                Content = deviceUpdateViewModel;
            }

            return Unit.Default;
        });
        
        ConfigureScan = ReactiveCommand.Create(() =>
        {
            UpdateDeviceManagerBroadcastAddresses();
            var configureScanViewModel = new ConfigureScanViewModel(broadcastConfiguration);
            configureScanViewModel.Close
                .Subscribe(x =>
                {
                    // Merges the addresses chosen in the dialog into the existing entries without
                    // removing any, then rescans with the merged set.
                    var scanIps = new List<BroadcastConfiguration>(x.ScanIps);
                    UpdateDeviceManagerBroadcastAddresses(scanIps);
                    Content = null;
                    ScanForHardware.Execute().Subscribe();
                });
            Content = configureScanViewModel;

            return Unit.Default;
        }, this.WhenAnyValue(x => x.IsScanning, isScanning => !isScanning));
        
        // Every change of SelectedDevice invokes SelectDevice, including the initial null and the
        // reset on close. Those null values do nothing.
        this.WhenAnyValue(x => x.SelectedDevice)
            .InvokeCommand(SelectDevice);
    }

    public IClosing? Content
    {
        get => content;
        set => this.RaiseAndSetIfChanged(ref content, value);
    }

    public ReactiveCommand<DeviceViewModel?, Unit> SelectDevice { get; }

    public ReactiveCommand<Unit, List<DeviceViewModel>> ScanForHardware { get; }

    public ReactiveCommand<Unit, Unit> ConfigureScan { get; }

    public List<DeviceViewModel>? Devices => devicesHelper?.Value;

    public DeviceViewModel? SelectedDevice
    {
        get => selectedDevice;
        set => this.RaiseAndSetIfChanged(ref selectedDevice, value);
    }

    public bool IsScanning => isScanningHelper?.Value ?? false;

    private async Task<List<DeviceViewModel>> ScanForDevices()
    {
        var list = new List<DeviceViewModel>();
        if (deviceManager != null)
        {
            // Refreshes from the current network interfaces before each scan, so adapters that
            // appeared since the last scan are included.
            UpdateDeviceManagerBroadcastAddresses();

            var result = await deviceManager.GetDeviceAsync();
            foreach (var deviceViewModel in result.Select(x => new DeviceViewModel(x))) 
                list.Add(deviceViewModel);
        }
        
        return list;
    }

    /// <summary>
    /// Closing is allowed when nothing is shown, or when the shown child allows it.
    /// </summary>
    public bool CanClose => Content == null || Content.CanClose;

    /// <summary>
    /// First adds an entry for each interface broadcast address that is not yet present. Then it
    /// adds each item of list whose Broadcast is not yet present, matching with object.Equals. For
    /// example, two addresses on one subnet that share a broadcast address yield one entry, and a
    /// list item with that same broadcast is skipped.
    /// </summary>
    private void UpdateDeviceManagerBroadcastAddresses(IList<BroadcastConfiguration>? list = null)
    {
        var networkInterfaceInfos = NetworkHelper.GetNetworkInterfaces();

        foreach (var networkInterfaceInfo in networkInterfaceInfos)
        {
            foreach (var ipAddressInfo in networkInterfaceInfo.IPAddressInfos)
            {
                if (!broadcastConfiguration.Exists(x => object.Equals(x.Broadcast, ipAddressInfo.BroadcastIp)))
                {
                    broadcastConfiguration.Add(new BroadcastConfiguration(networkInterfaceInfo.Name,
                        networkInterfaceInfo.AdapterDescription, ipAddressInfo.Host, ipAddressInfo.BroadcastIp));
                }
            }
        }

        if (list != null)
        {
            foreach (var item in list)
            {
                if (!broadcastConfiguration.Any(x => object.Equals(x.Broadcast, item.Broadcast)))
                {
                    broadcastConfiguration.Add(item);
                }
            }
        }

        
        if (deviceManager != null)
        {
            // Select is deferred, so the device manager sees entries added to
            // broadcastConfiguration later, whenever it enumerates the sequence.
            deviceManager.BroadCastAddresses = broadcastConfiguration.Select(x => x.Broadcast);
        }
    }
}

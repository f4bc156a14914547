using SYRAVEX.Avalonia.ViewModels;
using FL3XDevice.Infos;
using GarveRen.Core;
using ReactiveUI.Fody.Helpers;
using System;

namespace GarveRen.Avalonia.ViewModels
{
  public class LicenseModelViewModel : ViewModelBase, ILicenseModel
  {
    public LicenseModelViewModel()
    {
      // Each option group is created once and exposed get-only, so a binding to a group never
      // needs re-pointing.
      FirmwareOptions = new LicenseFirmwareOptionsViewModel();
      OperatingSystemOptions = new LicenseOperationSystemOptionsViewModel();
      BusOptions = new LicenseBusOptionsViewModel();
      CommunicationControllerOptions = new LicenseCommunicationControllerOptionsViewModel();
      RuntimeOptions = new LicenseRuntimeOptionsViewModel();
      // Key always has four elements and has no setter, so callers fill it in place; element
      // writes raise no change notification.
      Key = new ulong[4];
    }

    [Reactive] public HardwareType HardwareType { get; set; }
    [Reactive] public ulong SerialNumber { get; set; }
    public ulong[] Key { get; }

    [Reactive] public bool FirmwareOptionsEnabled { get; set; }
    [Reactive] public bool OperatingSystemOptionsEnabled { get; set; }
    [Reactive] public bool BusOptionsEnabled { get; set; }
    [Reactive] public bool CommunicationControllerOptionsEnabled { get; set; }
    [Reactive] public bool RuntimeOptionsEnabled { get; set; }

    public ILicenseFirmwareOptions FirmwareOptions { get; }
    public ILicenseRuntimeOptions RuntimeOptions { get; }
    public ILicenseOperatingSystemOptions OperatingSystemOptions { get; }
    public ILicenseBusOptions BusOptions { get; }
    public ILicenseCommunicationControllerOptions CommunicationControllerOptions { get; }

    [Reactive] public string CreatedBy { get; set; }
    [Reactive] public DateTime CreatedTime { get; set; }
  }
}

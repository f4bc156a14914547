/*
 * Gathers one license's data into a bindable view model: hardware type, serial number, a
 * four-element key, enable flags, five option groups and creation details. The constructor creates
 * each option group and the key array, so these read-only members are never null after
 * construction. Scalar values change through reactive setters that notify bound views.
 */
using SYRAVEX.Avalonia.ViewModels;
using SYRAVEXDevice.Infos;
using GarveRen.Core;
using ReactiveUI.SourceGenerators;
using System;

namespace GarveRen.Avalonia.ViewModels
{
  public partial class LicenseModelViewModel : ViewModelBase, ILicenseModel
  {
    public LicenseModelViewModel()
    {
      FirmwareOptions = new LicenseFirmwareOptionsViewModel();
      OperatingSystemOptions = new LicenseOperationSystemOptionsViewModel();
      BusOptions = new LicenseBusOptionsViewModel();
      CommunicationControllerOptions = new LicenseCommunicationControllerOptionsViewModel();
      RuntimeOptions = new LicenseRuntimeOptionsViewModel();
      // Four zeroed 64-bit elements. The array reference is fixed, but its elements can still be
      // written, and those writes raise no change notification.
      Key = new ulong[4];
    }

    [Reactive] public partial HardwareType HardwareType { get; set; }
    [Reactive] public partial ulong SerialNumber { get; set; }
    public ulong[] Key { get; }

    /// <summary>
    /// These flags are separate from the option objects below. Setting one does not alter or reset
    /// the group it names.
    /// </summary>
    [Reactive] public partial bool FirmwareOptionsEnabled { get; set; }
    [Reactive] public partial bool OperatingSystemOptionsEnabled { get; set; }
    [Reactive] public partial bool BusOptionsEnabled { get; set; }
    [Reactive] public partial bool CommunicationControllerOptionsEnabled { get; set; }
    [Reactive] public partial bool RuntimeOptionsEnabled { get; set; }

    /// <summary>
    /// These are typed as interfaces but always backed by the concrete view models made in the
    /// constructor.
    /// </summary>
    public ILicenseFirmwareOptions FirmwareOptions { get; }
    public ILicenseRuntimeOptions RuntimeOptions { get; }
    public ILicenseOperatingSystemOptions OperatingSystemOptions { get; }
    public ILicenseBusOptions BusOptions { get; }
    public ILicenseCommunicationControllerOptions CommunicationControllerOptions { get; }

    /// <summary>
    /// CreatedBy starts as null and CreatedTime as DateTime.MinValue until a caller sets them.
    /// </summary>
    [Reactive] public partial string CreatedBy { get; set; }
    [Reactive] public partial DateTime CreatedTime { get; set; }
  }
}

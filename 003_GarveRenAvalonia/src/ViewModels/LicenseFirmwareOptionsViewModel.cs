using SYRAVEX.Avalonia.ViewModels;
using GarveRen.Core;
using ReactiveUI.Fody.Helpers;

namespace GarveRen.Avalonia.ViewModels
{
  /// <summary>
  /// One switch per firmware feature. The [Reactive] setter notifies bindings only when the value
  /// actually changes.
  /// </summary>
  public class LicenseFirmwareOptionsViewModel : ViewModelBase, ILicenseFirmwareOptions
  {
    [Reactive] public bool OperatingSystem { get; set; }
    [Reactive] public bool Logging { get; set; }
    [Reactive] public bool RemainingBusSimulation { get; set; }
    [Reactive] public bool Gateway { get; set; }
    [Reactive] public bool Analyzing { get; set; }
    [Reactive] public bool Control { get; set; }
    [Reactive] public bool Driver { get; set; }
    [Reactive] public bool Xcp { get; set; }
    [Reactive] public bool MCPU { get; set; }
  }
}

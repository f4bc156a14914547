/*
 * Holds four on/off flags that serve as the ILicenseOperatingSystemOptions values; the Reactive
 * attribute makes the source generator implement each partial property with change notification.
 */
using SYRAVEX.Avalonia.ViewModels;
using GarveRen.Core;
using ReactiveUI.SourceGenerators;

namespace GarveRen.Avalonia.ViewModels
{
  /// <summary>
  /// One switch per operating system; OperatingSystemOptionsView binds them.
  /// </summary>
  public partial class LicenseOperationSystemOptionsViewModel : ViewModelBase, ILicenseOperatingSystemOptions
  {
    [Reactive] public partial bool Windows { get; set; }
    [Reactive] public partial bool Linux { get; set; }
    [Reactive] public partial bool Xenomai { get; set; }
    [Reactive] public partial bool LabView { get; set; }
  }
}

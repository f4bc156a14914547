using SYRAVEX.Avalonia.ViewModels;
using GarveRen.Core;
using ReactiveUI.Fody.Helpers;

namespace GarveRen.Avalonia.ViewModels
{
  /// <summary>
  /// Each flag's setter is woven by ReactiveUI.Fody to raise change notification.
  /// </summary>
  public class LicenseBusOptionsViewModel : ViewModelBase, ILicenseBusOptions
  {
    [Reactive] public bool FlexRay { get; set; }
    [Reactive] public bool CANFD { get; set; }
    [Reactive] public bool Ethernet { get; set; }
  }
}

using SYRAVEX.Avalonia.ViewModels;
using GarveRen.Core;
using ReactiveUI.Fody.Helpers;

namespace GarveRen.Avalonia.ViewModels
{
  public class LicenseCommunicationControllerOptionsViewModel : ViewModelBase, ILicenseCommunicationControllerOptions
  {
    /// <summary>
    /// These are controller counts, not switches; uint keeps them from going negative.
    /// </summary>
    [Reactive] public uint FlexRay { get; set; }
    [Reactive] public uint FlexRaySelfSync { get; set; }
    [Reactive] public uint CAN { get; set; }
  }
}

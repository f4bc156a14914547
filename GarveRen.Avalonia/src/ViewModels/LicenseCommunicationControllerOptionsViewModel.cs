/*
 * Holds the communication-controller part of a license as three unsigned reactive values, so bound
 * views see every change.
 */
using SYRAVEX.Avalonia.ViewModels;
using GarveRen.Core;
using ReactiveUI.SourceGenerators;

namespace GarveRen.Avalonia.ViewModels
{
  public partial class LicenseCommunicationControllerOptionsViewModel : ViewModelBase, ILicenseCommunicationControllerOptions
  {
    [Reactive] public partial uint FlexRay { get; set; }
    [Reactive] public partial uint FlexRaySelfSync { get; set; }
    [Reactive] public partial uint CAN { get; set; }
  }
}

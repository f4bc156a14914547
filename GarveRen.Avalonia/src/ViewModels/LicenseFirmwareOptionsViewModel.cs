/*
 * Exposes nine on/off firmware license flags as reactive properties that satisfy
 * ILicenseFirmwareOptions. ReactiveUI's source generator supplies each property body, so setting a
 * flag raises a change notification for bound views.
 */
using SYRAVEX.Avalonia.ViewModels;
using GarveRen.Core;
using ReactiveUI.SourceGenerators;

namespace GarveRen.Avalonia.ViewModels
{
  public partial class LicenseFirmwareOptionsViewModel : ViewModelBase, ILicenseFirmwareOptions
  {
    /// <summary>
    /// Every flag starts as false, so a new instance has all firmware options off until a caller
    /// sets them.
    /// </summary>
    [Reactive] public partial bool Os { get; set; }
    [Reactive] public partial bool Logging { get; set; }
    [Reactive] public partial bool RemainingBusSimulation { get; set; }
    [Reactive] public partial bool Gateway { get; set; }
    [Reactive] public partial bool Analyzing { get; set; }
    [Reactive] public partial bool Control { get; set; }
    [Reactive] public partial bool Driver { get; set; }
    [Reactive] public partial bool Xcp { get; set; }
    [Reactive] public partial bool MCPU { get; set; }
  }
}

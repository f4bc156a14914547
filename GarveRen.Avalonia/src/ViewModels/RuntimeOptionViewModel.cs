using SYRAVEX.Avalonia.ViewModels;
using GarveRen.Core;
using ReactiveUI;
using ReactiveUI.SourceGenerators;
using System;
using System.Globalization;

namespace GarveRen.Avalonia.ViewModels
{
  /// <summary>
  /// One runtime tier. When Enabled it expires YearsOption years after the start date RunTime, or
  /// never when YearsOption is -1 (Lifetime).
  /// </summary>
  public partial class RuntimeOptionViewModel : ViewModelBase
  {
    public RuntimeOptionViewModel(string name)
    {
      Name = name;
      RunTime = DateTime.Today;
      YearsOption = 1;
      ShowDate = true;
      this.WhenAnyValue(x => x.RunTime, x => x.YearsOption)
        .Subscribe(_ =>
        {
          this.RaisePropertyChanged(nameof(Lifetime));
          this.RaisePropertyChanged(nameof(ComputedDateTime));
        });
    }

    public string Name { get; }
    [Reactive] public partial bool Enabled { get; set; }
    [Reactive] public partial DateTimeOffset? RunTime { get; set; }
    [Reactive] public partial int YearsOption { get; set; }

    /// <summary>
    /// False hides the date and its picker, leaving the year choice counted from RunTime.
    /// </summary>
    [Reactive] public partial bool ShowDate { get; set; }

    public bool Lifetime => YearsOption == -1;

    public string ComputedDateTime => ComputeDate()?.ToString("d", CultureInfo.CurrentCulture);

    /// <summary>
    /// Null when the tier is off, DateTimeHelper.LifeTime for a lifetime tier. A date given is
    /// taken as the start date with no years added.
    /// </summary>
    internal DateTime? ExpiryDate
    {
      get => Enabled ? ComputeDate() : null;
      set
      {
        Enabled = value.HasValue;
        if (value == DateTimeHelper.LifeTime)
        {
          YearsOption = -1;
        }
        else if (value.HasValue)
        {
          RunTime = value.Value.Date;
          YearsOption = 0;
        }
      }
    }

    private DateTime? ComputeDate()
    {
      return Lifetime ? DateTimeHelper.LifeTime : RunTime?.Date.AddYears(YearsOption);
    }
  }
}

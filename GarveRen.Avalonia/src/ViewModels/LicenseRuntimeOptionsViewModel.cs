using SYRAVEX.Avalonia.ViewModels;
using GarveRen.Core;
using System;
using System.Collections.Generic;

namespace GarveRen.Avalonia.ViewModels
{
  /// <summary>
  /// The two runtime tiers as LicenseRuntimeOptionsView edits them; each expiry date is read from
  /// and written to its tier.
  /// </summary>
  public class LicenseRuntimeOptionsViewModel : ViewModelBase, ILicenseRuntimeOptions
  {
    public LicenseRuntimeOptionsViewModel()
    {
      Standard = new RuntimeOptionViewModel("Standard");
      Extended = new RuntimeOptionViewModel("Extended");
    }

    public RuntimeOptionViewModel Standard { get; }
    public RuntimeOptionViewModel Extended { get; }

    /// <summary>
    /// -1 is lifetime; any other value is the number of years added to the start date.
    /// </summary>
    public IEnumerable<int> YearOptions { get; } = new[] { -1, 0, 1, 2, 3, 4, 5 };

    public DateTime? ExpiryDateRuntimeStandard
    {
      get => Standard.ExpiryDate;
      set => Standard.ExpiryDate = value;
    }

    public DateTime? ExpiryDateRuntimeExtended
    {
      get => Extended.ExpiryDate;
      set => Extended.ExpiryDate = value;
    }
  }
}

/*
 * Backs a dialog that edits a list of broadcast scan targets seeded from the caller. Add is
 * enabled only for dotted IPv4 text not already used as a broadcast address, and Delete only while
 * an item is selected. Close hands the view model back so the caller can read the edited list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Reactive;
using System.Reactive.Linq;
using System.Text.RegularExpressions;
using ReactiveUI;
using ReactiveUI.SourceGenerators;
using ReactiveUI.Validation.Extensions;
using ReactiveUI.Validation.Helpers;


namespace CytaRen.ViewModels
{
  public partial class ConfigureScanViewModel : ReactiveValidationObject, IClosing
  {
    [Reactive] public partial BroadcastConfiguration?  SelectedItem     { get; set; }
    [Reactive] public partial string?                  InputIpAddress   { get; set; }

  
    
 
    public ConfigureScanViewModel(IEnumerable<BroadcastConfiguration> configuration)
    {
      ScanIps = new ObservableCollection<BroadcastConfiguration>(configuration);

      Close = ReactiveCommand.Create(() => this);

      var hasSelection = this.WhenAnyValue(x => x.SelectedItem).Select(item => item != null);
      Delete = ReactiveCommand.Create<BroadcastConfiguration, Unit>(broadCastConfiguration =>
      {
        ScanIps.Remove(broadCastConfiguration);
        return Unit.Default;
      }, hasSelection);


      // Watching ScanIps.Count re-runs this check after each add or delete, so an address becomes
      // addable again once its entry is removed.
      var canAdd = this.WhenAnyValue(x => x.InputIpAddress, x => x.ScanIps.Count, (address, ipCount) =>
      {
        if (string.IsNullOrEmpty(address) || !IsValidIpV4(address))
          return false;

        var ip = IPAddress.Parse(address);
        return ScanIps.FirstOrDefault(x => x.Broadcast.Equals(ip)) == null;
      });
      // The parameter is parsed on its own, while the enable check looks at InputIpAddress, so the
      // view must pass that same text.
      Add = ReactiveCommand.Create<string, Unit>(ipAddress =>
      {
        var ipHost = IPAddress.Parse(ipAddress);
        ScanIps.Add(new BroadcastConfiguration(ipHost));
        return Unit.Default;
      }, canAdd);
      
      
      
      
      // Empty text is not flagged, so a blank box shows no error while Add stays disabled.
      this.ValidationRule(viewModel => viewModel.InputIpAddress, ipAddress => string.IsNullOrEmpty(ipAddress) || IsValidIpV4(ipAddress), 
        "Invalid ip address");
    }

   
    public ReactiveCommand<string, Unit>                    Add                { get; }
    public ReactiveCommand<BroadcastConfiguration, Unit>    Delete             { get; }
    public ReactiveCommand<Unit, ConfigureScanViewModel>    Close              { get; }
    public ObservableCollection<BroadcastConfiguration>     ScanIps            { get; }
    
    public bool CanClose => true;






    private bool IsValidIpV4(string input)
    {
      var regex = new Regex("^((25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\\.){3}(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)$");
      return regex.IsMatch(input);
    }

   
    
  }
}

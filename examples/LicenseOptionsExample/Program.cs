/*
 * Starts an Avalonia desktop app whose window stacks five licence option views, each under a bold
 * header, all bound to parts of one licence view model. The model comes from a factory for
 * HardwareType.Unknown, and its serial number and both runtime expiry dates are set before any
 * view is bound. Each view gets its option group as DataContext and is enabled by the model's
 * matching flag. The button writes Humanizer's text for the whole model into a text block below
 * the views.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Layout;
using Avalonia.ReactiveUI;
using Avalonia.Styling;
using Avalonia.Themes.Fluent;
using GarveRen.Avalonia.ViewModels;
using GarveRen.Avalonia.Views;
using GarveRen.Core;
using Material.Styles.Themes;
using SYRAVEXDevice.Infos;

namespace LicenseOptionsExample
{
    /// <summary>
    /// Shows GarveRen.Avalonia's five licence option views on one licence model. The model is made
    /// by LicenseModelFactory for the generic hardware type, which enables every option group, and
    /// starts with both runtime tiers set; "Show licence" prints what the views have set.
    /// </summary>
    internal class Program
    {
        [STAThread]
        public static void Main(string[] args) => AppBuilder.Configure<App>()
            .UsePlatformDetect()
            .UseReactiveUI()
            .StartWithClassicDesktopLifetime(args);
    }

    internal class App : Application
    {
        public override void Initialize()
        {
            // The Light variant matches the Light base theme given to the Material theme below.
            RequestedThemeVariant = ThemeVariant.Light;
            Styles.Add(new FluentTheme());
            Styles.Add(new MaterialTheme { BaseTheme = "Light", PrimaryColor = "Green", SecondaryColor = "Indigo" });
        }

        public override void OnFrameworkInitializationCompleted()
        {
            var factory = new LicenseModelFactory<LicenseModelViewModel>(new HardwareInfoMapping(false));
            // Create returns a more general type, so the result is cast back to the view-model
            // type the factory was built with.
            var model = (LicenseModelViewModel)factory.Create(HardwareType.Unknown);
            model.SerialNumber = 1234;
            model.RuntimeOptions.ExpiryDateRuntimeStandard = new DateTime(2030, 1, 15);
            // The extended tier gets DateTimeHelper.LifeTime rather than a calendar date like the
            // standard tier.
            model.RuntimeOptions.ExpiryDateRuntimeExtended = DateTimeHelper.LifeTime;

            var summary = new TextBlock { TextWrapping = Avalonia.Media.TextWrapping.Wrap };
            var show = new Button { Content = "Show licence" };
            // The text is built anew on each click, so it reflects any edits made in the views
            // since the last click.
            show.Click += (_, _) => summary.Text = Humanizer.HumanizeOptions(model);

            var panel = new StackPanel { Margin = new Thickness(16), Spacing = 8 };
            // DataContext is set before the view is added; when enabled is false the group is
            // still shown, but the view does not accept input.
            void Add(string header, Control view, object options, bool enabled)
            {
                panel.Children.Add(new TextBlock { Text = header, FontWeight = Avalonia.Media.FontWeight.Bold });
                view.DataContext = options;
                view.IsEnabled = enabled;
                panel.Children.Add(view);
            }
            Add("Firmware", new LicenseFirmwareOptionsView(), model.FirmwareOptions, model.FirmwareOptionsEnabled);
            Add("Runtime", new LicenseRuntimeOptionsView(), model.RuntimeOptions, model.RuntimeOptionsEnabled);
            Add("Operating systems", new OperatingSystemOptionsView(), model.OperatingSystemOptions, model.OperatingSystemOptionsEnabled);
            Add("Bus", new LicenseBusOptionsView(), model.BusOptions, model.BusOptionsEnabled);
            Add("Communication controllers", new LicenseCommunicationControllerOptionsView(), model.CommunicationControllerOptions, model.CommunicationControllerOptionsEnabled);
            panel.Children.Add(show);
            panel.Children.Add(summary);

            // A window is created only under the classic desktop lifetime that Main starts; any
            // other lifetime gets none.
            if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
            {
                // The ScrollViewer lets the five stacked groups scroll when they are taller than
                // the 900-pixel window.
                desktop.MainWindow = new Window
                {
                    Title = "Licence options",
                    Width = 640,
                    Height = 900,
                    Content = new ScrollViewer { Content = panel }
                };
            }

            base.OnFrameworkInitializationCompleted();
        }
    }
}

/*
 * Runs the main window against the two cards and the network unit fixture of the HwCom collection.
 * Each test starts a fresh window through ProgramHost and waits for its first scan. The tests look
 * at the device list, the Configure Scan and About views, and the unit screen's close handling.
 * One test instead starts the built program as its own process, with no display.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using CytaRen.Tests.Core;
using CytaRen.ViewModels;
using CytaRen.Views;
using SYRAVEX.Avalonia.Views;
using Xunit;
using static CytaRen.Tests.Program.ProgramHost;

namespace CytaRen.Tests.Program
{
    [Collection(HwComCollection.Name)]
    public class MainWindowTests
    {
        /// <summary>
        /// Given by xUnit from the collection; its serial is what the rescan must list.
        /// </summary>
        private readonly NetworkUnitFixture unit;

        public MainWindowTests(NetworkUnitFixture unit)
        {
            this.unit = unit;
        }

        /// <summary>
        /// All texts of every device entry, flattened into one array.
        /// </summary>
        private static string[] ListedTexts(MainWindow window) =>
            Find<DeviceView>(window).SelectMany(Find<TextBlock>).Select(x => x.Text).ToArray();

        [AvaloniaFact]
        public void MainWindowScansAtOnceAndListsTheCards()
        {
            var window = StartMainWindow();
            // The start-up scan alone finds the two cards; nothing is configured first.
            WaitFor(() => Find<DeviceView>(window).Count() == 2);

            var texts = ListedTexts(window);
            Assert.Contains("FlexCard PMC II", texts);
            Assert.Contains("FlexCard USB", texts);
        }

        [Fact]
        public void StartWithoutADisplayLogsTheErrorAndEndsWithExitCodeOne()
        {
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "CytaRen.dll")) { RedirectStandardOutput = true };
            // Without DISPLAY the program has no screen to open and should end on its error path.
            start.Environment.Remove("DISPLAY");
            using var program = Process.Start(start)!;
            // Output is read to the end before WaitForExit, so a full pipe cannot hold the
            // process.
            var output = program.StandardOutput.ReadToEnd();
            program.WaitForExit();

            Assert.Equal(1, program.ExitCode);
            Assert.Contains("The program ended on an error", output);
        }

        [AvaloniaFact]
        public void ConfigureScanAddsAnAddressAndItsCloseRescansForTheUnit()
        {
            var window = StartMainWindow();
            UnitScreens.ScanLoopback(window);
            // Three entries: the two cards and the unit at the added address.
            WaitFor(() => Find<DeviceView>(window).Count() == 3);

            var texts = ListedTexts(window);
            Assert.Contains($"Serial: {unit.Unit.SerialNumber}", texts);
            Assert.Contains("IP: 127.0.0.1", texts);
        }

        [AvaloniaFact]
        public void ConfigureScanRefusesInvalidAndDuplicateAddresses()
        {
            var window = StartMainWindow();
            Click(ButtonNamed(window, "Configure Scan"));
            var view = View<ConfigureScanView>(window);
            var address = Find<TextBox>(view).Single();
            var add = ButtonNamed(view, "Add");

            address.Text = "300.1.2.3";
            // A condition that is already true still runs one round of UI jobs, which lets the
            // validation reach the text box.
            WaitFor(() => true);
            Assert.Contains("Invalid ip address", DataValidationErrors.GetErrors(address)!.Cast<object>().Select(x => x.ToString()));
            Assert.False(add.IsEffectivelyEnabled);

            address.Text = "127.0.0.9";
            WaitFor(() => add.IsEffectivelyEnabled);
            Assert.False(DataValidationErrors.GetHasErrors(address));
            Click(add);
            // The address just added now counts as a duplicate, so Add is disabled again.
            Assert.False(add.IsEffectivelyEnabled);
        }

        [AvaloniaFact]
        public void AboutShowsTheApplicationNameAndVersion()
        {
            var window = StartMainWindow();
            Click(ButtonNamed(window, "About"));
            var about = View<AboutView>(window);
            var model = (SYRAVEX.Avalonia.ViewModels.AboutViewModel)about.DataContext!;
            var texts = Find<TextBlock>(about).Select(x => x.Text).ToArray();
            Assert.Contains(model.ApplicationName, texts);
            // The version shown is that of the assembly holding MainWindowViewModel.
            Assert.Contains(texts, x => x != null && x.Contains(typeof(MainWindowViewModel).Assembly.GetName().Version!.ToString()));
        }

        [AvaloniaFact]
        public void WindowAndUnitScreenRefuseToCloseWhileBusy()
        {
            var window = StartMainWindow();
            var devices = window.ViewModel!.DevicesViewModel;
            // Selecting a device opens its DeviceUpdateViewModel as the list's Content.
            devices.SelectedDevice = devices.Devices!.First();
            var close = ButtonNamed(View<DeviceUpdateView>(window), "Close");
            var screen = (DeviceUpdateViewModel)devices.Content!;

            // While BlockInput is set, closing the window is refused and the screen's Close button
            // is disabled.
            screen.BlockInput = true;
            window.Close();
            Assert.True(window.IsVisible);
            WaitFor(() => true);
            Assert.False(close.IsEffectivelyEnabled);

            screen.BlockInput = false;
            WaitFor(() => close.IsEffectivelyEnabled);
            Click(close);
            // Close clears Content; only after that may the window itself close.
            Assert.Null(devices.Content);
            window.Close();
            Assert.False(window.IsVisible);
        }
    }
}

using System;
using System.IO;
using System.Linq;
using Avalonia.Controls;
using Avalonia.Controls.Notifications;
using CytaRen.ViewModels;
using CytaRen.Views;
using GarveRen.Core;
using GarveRen.Core.LicenseFile;
using SYRAVEX.Avalonia.Views;
using SYRAVEXDevice.Infos;
using static CytaRen.Tests.Program.ProgramHost;

namespace CytaRen.Tests.Program
{
    /// <summary>
    /// What a user does on a unit screen of the program's main window.
    /// </summary>
    public static class UnitScreens
    {
        public static readonly LicenseModelFactory<LicenseModel> Factory = new(new HardwareInfoMapping(false));

        /// <summary>
        /// Picks the unit in the device list and waits until its screen shows its licence.
        /// </summary>
        public static DeviceUpdateView Open(MainWindow window, ulong serial)
        {
            var list = Find<ListBox>(View<DevicesView>(window)).Single();
            list.SelectedItem = list.Items.Cast<DeviceViewModel>().Single(x => x.Serial == serial);
            var screen = View<DeviceUpdateView>(window);
            WaitFor(() => screen.ViewModel?.CurrentLicense != null);
            return screen;
        }

        /// <summary>
        /// Adds 127.0.0.1 in Configure Scan and waits for the rescan.
        /// </summary>
        public static void ScanLoopback(MainWindow window)
        {
            Click(ButtonNamed(window, "Configure Scan"));
            var view = View<ConfigureScanView>(window);
            Find<TextBox>(view).Single().Text = "127.0.0.1";
            Click(ButtonNamed(view, "Add"));
            Click(ButtonNamed(view, "Close"));
            WaitFor(() => window.ViewModel!.DevicesViewModel.Content == null && !window.ViewModel.DevicesViewModel.IsScanning);
        }

        /// <summary>
        /// Answers the next file dialog of the view model with the given path, as the user picking it.
        /// </summary>
        public static void PickFile(ViewModelFileLoadingSupport viewModel, string path)
        {
            viewModel.ShowOpenFileDialog.RegisterHandler(x => x.SetOutput(path));
        }

        /// <summary>
        /// Waits for a message box with the given title and presses its Ok button.
        /// </summary>
        public static string ConfirmMessageBox(MainWindow window, string title)
        {
            WaitFor(() => Find<MessageBoxView>(window).Any(x => Find<TextBlock>(x).Any(t => t.Text == title)));
            var box = Find<MessageBoxView>(window).Single();
            var text = string.Join("\n", Find<TextBlock>(box).Select(x => x.Text));
            Click(ButtonNamed(box, "Ok"));
            WaitFor(() => !Find<MessageBoxView>(window).Contains(box));
            return text;
        }

        public static string[] Notifications(MainWindow window) =>
            Find<NotificationCard>(window).Select(x => x.Content).OfType<INotification>().Select(x => x.Title + ": " + x.Message).ToArray();

        public static string[] Texts(Control view) => Find<TextBlock>(view).Select(x => x.Text).ToArray();

        /// <summary>
        /// A licence file for the unit, with its key encoded as licence files carry it.
        /// </summary>
        public static string LicenseFile(int deviceType, ulong serial, Action<ILicenseModel> options, bool encode = true)
        {
            var license = Factory.Create((HardwareType)deviceType);
            license.SerialNumber = serial;
            options(license);
            if (encode)
                new LicenseKeyEncoder(null).Encode(license, false);
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".lic");
            new ReaderWriter(Factory).Write(license, path);
            return path;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Threading;
using Avalonia.VisualTree;
using CytaRen.Services;
using CytaRen.ViewModels;
using CytaRen.Views;
using GarveRen.Avalonia.Services;
using SYRAVEXDevice.Infos.Avalonia.Services;

namespace CytaRen.Tests.Program
{
    /// <summary>
    /// Starts the program as Program.Main and App do: the start-up services, then the App's own
    /// Startup handler, raised on the desktop lifetime that TestAppBuilder gives the App (its Start
    /// would run a main loop of its own), giving a fresh main window.
    /// </summary>
    public static class ProgramHost
    {
        public static MainWindow StartMainWindow()
        {
            var deviceInfos = new DeviceInfos();
            deviceInfos.InitializeServices().Wait();
            new LicenseConfigurationService().Initialize(new UpdateModuleInfo(deviceInfos)).Wait();

            var lifetime = (ClassicDesktopStyleApplicationLifetime)Application.Current!.ApplicationLifetime!;
            var startup = (EventHandler<ControlledApplicationLifetimeStartupEventArgs>)typeof(ClassicDesktopStyleApplicationLifetime)
                .GetField(nameof(lifetime.Startup), BindingFlags.Instance | BindingFlags.NonPublic)!.GetValue(lifetime)!;
            startup(lifetime, new ControlledApplicationLifetimeStartupEventArgs(Array.Empty<string>()));
            var window = (MainWindow)lifetime.MainWindow!;
            window.Show();
            WaitFor(() => !window.ViewModel!.DevicesViewModel.IsScanning && window.ViewModel.DevicesViewModel.Devices != null);
            return window;
        }
        /// <summary>
        /// Runs the UI jobs until the condition holds; the device calls answer on pool threads.
        /// </summary>
        public static void WaitFor(Func<bool> condition, int seconds = 20)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.Elapsed > TimeSpan.FromSeconds(seconds))
                    throw new TimeoutException("The window did not reach the expected state.");
                Dispatcher.UIThread.RunJobs();
                Thread.Sleep(10);
            }
            Dispatcher.UIThread.RunJobs();
        }

        public static IEnumerable<T> Find<T>(Visual root) where T : Visual =>
            root.GetVisualDescendants().OfType<T>();

        public static Button ButtonNamed(Visual root, string content) =>
            Find<Button>(root).First(x => (x.Content as string ?? (x.Content as TextBlock)?.Text) == content);

        /// <summary>
        /// Waits until the view is shown (a new screen is built on the next layout pass).
        /// </summary>
        public static T View<T>(Visual root) where T : Visual
        {
            WaitFor(() => Find<T>(root).Any());
            return Find<T>(root).Single();
        }

        public static void Click(Button button)
        {
            WaitFor(() => button.IsEffectivelyEnabled);
            button.Command!.Execute(button.CommandParameter);
            Dispatcher.UIThread.RunJobs();
        }
    }
}

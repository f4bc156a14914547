/*
 * Root view model for the main window. It sets the device manager's broadcast addresses and owns
 * the devices view model that decides whether the window may close. It also offers an About
 * command, which loads the icon and license from embedded assets and hands an AboutViewModel to
 * the view through the ShowAboutDialog interaction.
 */
using Avalonia;
using Avalonia.Media.Imaging;
using Avalonia.Platform;
using SYRAVEX.Avalonia.ViewModels;
using CytaRen.Core;
using ReactiveUI;
using ReactiveUI.SourceGenerators;
using System;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reflection;

namespace CytaRen.ViewModels
{
    public partial class MainWindowViewModel : SYRAVEX.Avalonia.ViewModels.ViewModelBase, IClosing
    {
        public Interaction<AboutViewModel, Unit?> ShowAboutDialog { get; }
        public ReactiveCommand<Unit, Unit> About { get; }
        public DevicesViewModel DevicesViewModel { get; }
        /// <summary>
        /// Closing is allowed only when the devices view model allows it.
        /// </summary>
        public Boolean CanClose => DevicesViewModel.CanClose;

        [Reactive] public partial Double CaptionsButtonsHeight { get; set; }
        [Reactive] public partial Double CaptionsButtonsWidth { get; set; }
        [Reactive] public partial Thickness CaptionButtonMargin { get; set; }

        public MainWindowViewModel(IDeviceManager deviceManager)
        {
            // Flattens the address infos of every network interface into one list of broadcast
            // addresses, set before DevicesViewModel is built with the same manager.
            deviceManager.BroadCastAddresses = (NetworkHelper.GetNetworkInterfaces().SelectMany(x => x.IPAddressInfos).Select(x => x.BroadcastIp).ToList());

            DevicesViewModel = new DevicesViewModel(deviceManager, RxApp.MainThreadScheduler);
            ShowAboutDialog = new Interaction<AboutViewModel, Unit?>();

            About = ReactiveCommand.CreateFromTask(async () =>
            {
                using var iconStream = AssetLoader.Open(new Uri("avares://CytaRen/Assets/CytaRen.ico"));
                Bitmap icon = new Bitmap(iconStream);
                using var licenseReader = new StreamReader(AssetLoader.Open(new Uri("avares://CytaRen/Assets/license.md")));
                String license = await licenseReader.ReadToEndAsync();
                // The version shown is the version of the assembly that contains this view model.
                var model = new AboutViewModel("FL3X Update", typeof(MainWindowViewModel).Assembly.GetName().Version.ToString(), license, "© Copyright 2023 Example Devices GmbH. All Rights Reserved.");
                model.ApplicationIcon = icon;
                // Awaits whatever handler the view registered for the interaction; the returned
                // value is discarded.
                await ShowAboutDialog.Handle(model);
            });
        }
    }
}

/*
 * Wires up the desktop app at startup. It registers services in the Splat locator and builds the
 * main window with a view model resolved from that locator. It then attaches a top-right
 * notification manager, styled with the Material card background, and registers it as well.
 */
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Controls.Notifications;
using Avalonia.Markup.Xaml;
using CytaRen.Core;
using CytaRen.ViewModels;
using CytaRen.Views;
using Material.Styles.Themes;
using SYRAVEX.Avalonia;
using Splat;

namespace CytaRen;

public partial class App : Application
{		
	public override void Initialize()
	{
		AvaloniaXamlLoader.Load(this);
	}

	public override void OnFrameworkInitializationCompleted()
	{
		if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
		{
			desktop.Startup += (sender, args) =>
			{
				// These registrations must run before the main window is built, because its view
				// model resolves IDeviceManager from the locator.
				SplatRegistrations.Register<IDeviceManager, DeviceManager>();
				SplatRegistrations.SetupIOC();
				SplatRegistrations.RegisterConstant<IDialogServiceFactory>(new DialogServiceFactory());

				desktop.MainWindow = new MainWindow
				{
					DataContext = new MainWindowViewModel(Locator.Current.GetService<IDeviceManager>()),
				};

				Application.Current.LocateMaterialTheme<MaterialTheme>();
				// If the key is missing, cardBackground stays null and both brushes are null.
				Application.Current.Resources.TryGetResource("MaterialDesignCardBackground", null, out object cardBackground);
				// This is built only after MainWindow is assigned, because it is attached to that
				// window.
				var notificationManager = new WindowNotificationManager(desktop.MainWindow)
				{
					Position = NotificationPosition.TopRight,
					Background = (Avalonia.Media.IBrush)cardBackground,
					BorderBrush = (Avalonia.Media.IBrush)cardBackground
				};
				SplatRegistrations.RegisterConstant<INotificationManager>(notificationManager);
			};
		}

		base.OnFrameworkInitializationCompleted();
	}
}

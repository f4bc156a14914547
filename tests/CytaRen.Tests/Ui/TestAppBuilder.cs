using System.Reflection;
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Headless;
using Avalonia.ReactiveUI;

[assembly: AvaloniaTestApplication(typeof(CytaRen.Tests.Ui.TestAppBuilder))]

namespace CytaRen.Tests.Ui
{
    /// <summary>
    /// The headless view tests run in the program's own App (themes, styles, converters, view
    /// locator). The App wires its start-up to a desktop lifetime, so every test's App is given a
    /// new one (SetupWithLifetime would also set the App up); the program tests raise its Startup
    /// (ProgramHost).
    /// </summary>
    public static class TestAppBuilder
    {
        private static readonly FieldInfo Lifetime = typeof(AppBuilder).GetField("_lifetime", BindingFlags.Instance | BindingFlags.NonPublic)!;

        public static AppBuilder BuildAvaloniaApp() => AppBuilder.Configure<CytaRen.App>()
            .UseHeadless(new AvaloniaHeadlessPlatformOptions())
            .UseReactiveUI()
            .AfterPlatformServicesSetup(builder => Lifetime.SetValue(builder, new ClassicDesktopStyleApplicationLifetime()));
    }
}

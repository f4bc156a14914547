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
    /// locator). The App wires its start-up to a desktop lifetime, so the builder is given one
    /// (SetupWithLifetime would also set the App up); the program tests raise its Startup
    /// (ProgramHost).
    /// </summary>
    public static class TestAppBuilder
    {
        public static AppBuilder BuildAvaloniaApp()
        {
            var builder = AppBuilder.Configure<CytaRen.App>()
                .UseHeadless(new AvaloniaHeadlessPlatformOptions())
                .UseReactiveUI();
            typeof(AppBuilder).GetField("_lifetime", BindingFlags.Instance | BindingFlags.NonPublic)!
                .SetValue(builder, new ClassicDesktopStyleApplicationLifetime());
            return builder;
        }
    }
}

using System;
using Avalonia;
using Avalonia.Headless;
using Avalonia.Markup.Xaml.Styling;
using Avalonia.ReactiveUI;
using Avalonia.Themes.Fluent;

[assembly: AvaloniaTestApplication(typeof(CytaRen.Tests.Ui.TestAppBuilder))]

namespace CytaRen.Tests.Ui
{
    /// <summary>
    /// The application the headless view tests run in: the Fluent theme and the DialogHost styles.
    /// </summary>
    public class TestApplication : Application
    {
        public override void Initialize()
        {
            Styles.Add(new FluentTheme());
            Styles.Add(new StyleInclude(new Uri("avares://CytaRen.Tests/")) { Source = new Uri("avares://DialogHost.Avalonia/Styles.xaml") });
        }
    }

    public static class TestAppBuilder
    {
        public static AppBuilder BuildAvaloniaApp() => AppBuilder.Configure<TestApplication>()
            .UseHeadless(new AvaloniaHeadlessPlatformOptions())
            .UseReactiveUI();
    }
}

/*
 * Starts the application in order: logging is set up first, then device information is gathered
 * asynchronously and passed, wrapped in an update module info, to the license configuration, and
 * only then does the Avalonia desktop lifetime run. Any exception along the way is logged as fatal
 * and becomes exit code 1.
 */
using System;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Input;
using Avalonia.ReactiveUI;
using Avalonia.Themes.Fluent;
using SYRAVEXDevice.Infos.Avalonia.Services;
using GarveRen.Avalonia.Services;
using CytaRen.Services;
using Serilog;


namespace CytaRen
{
  internal class Program
  {
    public static async Task Main(string[] args)
    {
      try
      {
        var serilogService = new SerilogService();
        serilogService.InitializeServices();
        
        var licenseConfigurationService = new LicenseConfigurationService();
        
        var deviceInfos = new DeviceInfos();
        await deviceInfos.InitializeServices();
        
        await licenseConfigurationService.Initialize(new UpdateModuleInfo(deviceInfos));
        
        BuildAvaloniaApp()
          .StartWithClassicDesktopLifetime(Array.Empty<string>());

      }
      catch (Exception exception)
      {
        Log.Fatal(exception, "The program ended on an error");
        // Main returns Task rather than int, so the failure code is set through
        // Environment.ExitCode.
        Environment.ExitCode = 1;
      }
    }

    // Avalonia configuration, don't remove; also used by visual designer.
    public static AppBuilder BuildAvaloniaApp() => AppBuilder.Configure<App>()
      .With(new SkiaOptions
      {
        MaxGpuResourceSizeBytes = 8096000
      })
      .UsePlatformDetect()
      .LogToTrace()
      .UseReactiveUI();
  }
}

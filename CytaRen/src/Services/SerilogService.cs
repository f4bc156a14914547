using Serilog;

namespace CytaRen.Services
{
  /// <summary>
  /// Sets up the process-wide logger. It runs first, because the device and licence classes take
  /// their loggers from Log when they are first used.
  /// </summary>
  public class SerilogService
  {
    public void InitializeServices()
    {
      Log.Logger = new LoggerConfiguration()
        .MinimumLevel.Information()
        .Enrich.FromLogContext()
        .WriteTo.Console()
        .CreateLogger();
    }
  }
}

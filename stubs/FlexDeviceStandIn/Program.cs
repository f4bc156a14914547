// Stand-in for a network unit (a device) on the HwCom port; see NetworkUnit.cs. Runs until stopped.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;

namespace FlexDeviceStandIn
{
  public static class Program
  {
    private const string Usage =
      "FlexDeviceStandIn [--address 127.0.0.1] [--port 1500] [--type 23] [--serial 30010150240012]\n" +
      "                  [--cpld1 1] [--cpld2 1] [--sd 1] [--tinys 1,2,2,14] [--version 1.0.0.0] [--quiet]\n" +
      "  --sd: bit 0 internal SD card, bit 1 external SD card; --tinys: four transceiver type codes";

    public static int Main(string[] args)
    {
      var unit = new NetworkUnit { Log = Console.Out };
      try
      {
        for (int i = 0; i < args.Length; i++)
        {
          string option = args[i];
          if (option == "--quiet")
          {
            unit.Log = TextWriter.Null;
            continue;
          }
          string value = args[++i];
          switch (option)
          {
            case "--address": unit.Address = IPAddress.Parse(value); break;
            case "--port": unit.Port = int.Parse(value, CultureInfo.InvariantCulture); break;
            case "--type": unit.DeviceType = ushort.Parse(value, CultureInfo.InvariantCulture); break;
            case "--serial": unit.SerialNumber = ulong.Parse(value, CultureInfo.InvariantCulture); break;
            case "--cpld1": unit.CpldVersion1 = ushort.Parse(value, CultureInfo.InvariantCulture); break;
            case "--cpld2": unit.CpldVersion2 = ushort.Parse(value, CultureInfo.InvariantCulture); break;
            case "--sd":
              int sd = int.Parse(value, CultureInfo.InvariantCulture);
              unit.InternalSdCard = (sd & 1) != 0;
              unit.ExternalSdCard = (sd & 2) != 0;
              break;
            case "--tinys":
              var tinys = value.Split(',').Select(x => byte.Parse(x, CultureInfo.InvariantCulture)).ToArray();
              if (tinys.Length != 4)
                throw new FormatException("--tinys takes four codes");
              unit.TinyTypes = tinys;
              break;
            case "--version":
              unit.FirmwareVersion = Version.Parse(value);
              if (unit.FirmwareVersion.Revision < 0)
                throw new FormatException("--version takes four numbers");
              break;
            default: throw new FormatException("Unknown option " + option);
          }
        }
      }
      catch (Exception e) when (e is FormatException || e is OverflowException || e is IndexOutOfRangeException || e is ArgumentException)
      {
        Console.Error.WriteLine(e.Message);
        Console.Error.WriteLine(Usage);
        return 2;
      }

      unit.Start();
      Console.WriteLine("Network unit type {0}, serial {1}, listening on {2}:{3}", unit.DeviceType, unit.SerialNumber, unit.Address, unit.Port);
      Thread.Sleep(Timeout.Infinite);
      return 0;
    }
  }
}

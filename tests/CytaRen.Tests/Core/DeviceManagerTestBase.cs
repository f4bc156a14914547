using System.Linq;
using System.Net;
using System.Threading.Tasks;
using CytaRen.Core;
using GarveRen.Core;
using SYRAVEXDevice.Infos;
using Xunit;

namespace CytaRen.Tests.Core
{
  /// <summary>
  /// The device manager as the program builds it, on the card driver stand-in (default cards:
  /// serial 100001 type 9 with 8 slots, serial 100002 type 14 with 2) and, given its fixture, the
  /// network unit stand-in on 127.0.0.1; without it the scan looks at no address.
  /// </summary>
  public abstract class DeviceManagerTestBase
  {
    protected readonly NetworkUnitFixture Fixture;
    protected readonly LicenseModelFactory<LicenseModel> Factory = new LicenseModelFactory<LicenseModel>(new HardwareInfoMapping(false));
    protected readonly LicenseKeyEncoder Encoder = new LicenseKeyEncoder(null);
    protected readonly DeviceManager Manager;

    protected DeviceManagerTestBase(NetworkUnitFixture fixture)
    {
      Fixture = fixture;
      Manager = new DeviceManager(Encoder, Factory) { BroadCastAddresses = fixture == null ? new IPAddress[0] : new[] { IPAddress.Loopback } };
    }

    protected async Task<IDeviceInfo> Find(int deviceType)
    {
      return Assert.Single(await Manager.GetDeviceAsync(), x => x.DeviceType == deviceType);
    }

    /// <summary>
    /// A licence for the device with its options set and its key encoded, as a licence file
    /// gives it.
    /// </summary>
    protected ILicenseModel License(IDeviceInfo device, uint can, bool linux)
    {
      var license = Factory.Create((HardwareType)device.DeviceType);
      license.SerialNumber = device.SerialNumber;
      license.CommunicationControllerOptions.FlexRay = 1;
      license.CommunicationControllerOptions.CAN = can;
      license.OperatingSystemOptions.Linux = linux;
      Encoder.Encode(license, false);
      return license;
    }
  }
}

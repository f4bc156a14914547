/*
 * Declares asynchronous operations on devices that are passed in as IDeviceInfo: listing devices,
 * reading and writing a license, restarting, fetching extra details, and writing an image stream
 * to a location and then activating it there.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using GarveRen.Core;

namespace CytaRen.Core
{
  public interface IDeviceManager
  {
    IEnumerable<IPAddress> BroadCastAddresses { get; set; }
    Task<IEnumerable<IDeviceInfo>> GetDeviceAsync();
    Task<ILicenseModel> GetLicense(IDeviceInfo deviceInfo);
    Task<bool> SetLicense(IDeviceInfo deviceInfo, ILicenseModel licenseModel);
    Task<bool> Restart(IDeviceInfo deviceInfo);
    Task<IAdditionalDeviceInfo> GetAdditionalInfo(IDeviceInfo deviceInfo);
    Task<bool> FlashImage(IDeviceInfo deviceInfo, Stream binary, string location);
    Task<bool> ActivateImage(IDeviceInfo deviceInfo, string location);
  }
}

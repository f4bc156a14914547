 /*
  * Presents the FlexCard and FlexDevice device managers as one manager. Discovery runs both
  * managers at once and merges their results by serial number. Every other operation picks the
  * matching manager from the runtime class of the device entry, which must therefore come from
  * GetDeviceAsync or be built as one of those two classes. An entry of any other class, or null,
  * matches neither branch, so the call returns null or false without touching hardware.
  */
 using GarveRen.Core;
 using System;
 using System.Collections.Generic;
 using System.Linq;
 using System.Net;
 using System.Threading.Tasks;
 
 namespace CytaRen.Core {
     public class DeviceManager : IDeviceManager {
         private FlexCardDeviceManager flexcardHwManager;
         private FlexDeviceDeviceManager flexdeviceHwManager;
 
         public DeviceManager(ILicenseKeyEncoder licenseKeyEncoder, ILicenseModelFactory licenseModelFactory) {
             this.flexcardHwManager = new FlexCardDeviceManager(licenseModelFactory);
             this.flexdeviceHwManager = new FlexDeviceDeviceManager(licenseKeyEncoder, licenseModelFactory);
         }
 
         /// <summary>
         /// Only the FlexDevice manager receives these addresses, and reading them also returns
         /// that manager's value.
         /// </summary>
         public IEnumerable<IPAddress> BroadCastAddresses {
             get => flexdeviceHwManager.BroadCastAddresses;
             set => flexdeviceHwManager.BroadCastAddresses = value;
         }
 
         public async Task<IEnumerable<IDeviceInfo>> GetDeviceAsync() {
             var fcTask = this.flexcardHwManager.GetDeviceAsync();
             var fdTask = this.flexdeviceHwManager.GetDeviceAsync();
 
             await Task.WhenAll(fcTask, fdTask);
             var flexcardInfo = await fcTask;
             var flexdeviceInfo = await fdTask;
 
             // Removes every FlexCard entry whose serial also appears among the FlexDevice
             // entries, so a unit found both ways is kept only as a FlexDevice. Except also
             // collapses FlexCard entries that share a serial into one. For example, FlexCard
             // serials {5, 7, 7} against FlexDevice serials {7, 9} leave only 5.
             var fcFiltered = flexcardInfo.Except(flexdeviceInfo, new DeviceInfoComparerBySerialNumber()).ToList();
 
             // The merged list is sorted by ascending serial. In the example above this gives 5
             // (FlexCard), 7 (FlexDevice) and 9 (FlexDevice).
             return flexdeviceInfo.Concat(fcFiltered).ToList().OrderBy(x => x.SerialNumber);
         }
 
         /// <summary>
         /// The pattern matching on the entry's class decides which hardware manager handles the
         /// call. The methods below use the same dispatch.
         /// </summary>
         public async Task<ILicenseModel> GetLicense(IDeviceInfo deviceInfo) {
             if (deviceInfo is FlexCardDeviceInfo) {
                 return await this.flexcardHwManager.GetLicense(deviceInfo);
             } else if (deviceInfo is FlexDeviceDeviceInfo) {
                 return await this.flexdeviceHwManager.GetLicense(deviceInfo);
             }
             return null;
         }
 
         public async Task<bool> SetLicense(IDeviceInfo deviceInfo, ILicenseModel licenseModel) {
             if (deviceInfo is FlexCardDeviceInfo) {
                 return await this.flexcardHwManager.SetLicense(deviceInfo, licenseModel);
             } else if (deviceInfo is FlexDeviceDeviceInfo) {
                 return await this.flexdeviceHwManager.SetLicense(deviceInfo, licenseModel);
             }
             return false;
         }
 
         public async Task<bool> Restart(IDeviceInfo deviceInfo) {
             if (deviceInfo is FlexCardDeviceInfo) {
                 return await this.flexcardHwManager.Restart(deviceInfo);
             } else if (deviceInfo is FlexDeviceDeviceInfo) {
                 return await this.flexdeviceHwManager.Restart(deviceInfo);
             }
             return false;
         }
 
         public async Task<IAdditionalDeviceInfo> GetAdditionalInfo(IDeviceInfo deviceInfo) {
             if (deviceInfo is FlexCardDeviceInfo) {
                 return await this.flexcardHwManager.GetAdditionalInfo(deviceInfo);
             } else if (deviceInfo is FlexDeviceDeviceInfo) {
                 return await this.flexdeviceHwManager.GetAdditionalInfo(deviceInfo);
             }
             return null;
         }
 
         public async Task<bool> FlashImage(IDeviceInfo deviceInfo, System.IO.Stream binary, string location) {
             if (deviceInfo is FlexCardDeviceInfo) {
                 return await this.flexcardHwManager.FlashImage(deviceInfo, binary, location);
             } else if (deviceInfo is FlexDeviceDeviceInfo) {
                 return await this.flexdeviceHwManager.FlashImage(deviceInfo, binary, location);
             }
             return false;
         }
 
         public async Task<bool> ActivateImage(IDeviceInfo deviceInfo, string location) {
             if (deviceInfo is FlexCardDeviceInfo) {
                 return await this.flexcardHwManager.ActivateImage(deviceInfo, location);
             } else if (deviceInfo is FlexDeviceDeviceInfo) {
                 return await this.flexdeviceHwManager.ActivateImage(deviceInfo, location);                
             }
             return false;
         }
     }
 }

 /*
  * Describes a FlexDevice found on the network through its IP address, device type, name and
  * serial number.
  */
 using System.Net;
 
 namespace CytaRen.Core {
     public class FlexDeviceDeviceInfo : IDeviceInfo {
         public FlexDeviceDeviceInfo(IPAddress ipAddress, int deviceType, string deviceName, ulong serialNumber) {
             this.DeviceType = deviceType;
             this.IPAddress = ipAddress;
             this.DeviceName = deviceName;
             this.SerialNumber = serialNumber;
         }
         public IPAddress IPAddress { get; }
         public int DeviceType { get; }
         public string DeviceName { get; }
         public ulong SerialNumber { get; }
         /// <summary>
         /// IsBusy has no setter and is not assigned in the constructor, so it keeps its default of
         /// false.
         /// </summary>
         public bool IsBusy { get; }
     }
 }

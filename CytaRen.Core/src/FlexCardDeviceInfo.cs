 /*
  * Describes a FlexCard found by local enumeration, keyed by the FlexCardId that later opens the
  * card.
  */
 using System.Net;
 
 namespace CytaRen.Core {
     public class FlexCardDeviceInfo : IDeviceInfo {
         public FlexCardDeviceInfo(uint flexCardId, int deviceType, string deviceName, ulong serialNumber, bool isBusy) {
             this.DeviceType = deviceType;
             this.FlexCardId = flexCardId;
             this.DeviceName = deviceName;
             this.SerialNumber = serialNumber;
             this.IsBusy = isBusy;
         }
         public uint FlexCardId { get; }
         public int DeviceType { get; }
         public string DeviceName { get; }
         public ulong SerialNumber { get; }
         /// <summary>
         /// A FlexCard has no network address, so IPAddress always returns IPAddress.None.
         /// </summary>
         public IPAddress IPAddress => IPAddress.None;
         public bool IsBusy { get; }
     }
 }

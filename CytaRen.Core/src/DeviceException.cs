 /*
  * Carries the serial number and device type of the unit an operation failed on, alongside the
  * message. The device managers throw it when a native device call or a firmware read fails.
  */
 using System;
 
 namespace CytaRen.Core {
     public class DeviceException : Exception {
         /// <summary>
         /// A null deviceInfo is accepted, and SerialNumber and DeviceType then keep their default
         /// of 0.
         /// </summary>
         public DeviceException(IDeviceInfo deviceInfo, string message) : base(message) {
             if (deviceInfo != null) {
                 this.SerialNumber = deviceInfo.SerialNumber;
                 this.DeviceType = deviceInfo.DeviceType;
             }
         }
         public DeviceException(ulong serialNumber, int deviceType, string message) : base(message) {
             this.SerialNumber = serialNumber;
             this.DeviceType = deviceType;
         }
         public DeviceException(ulong serialNumber, int deviceType, string message, Exception innerException) : base(message, innerException) {
             this.SerialNumber = serialNumber;
             this.DeviceType = deviceType;
         }
         public ulong SerialNumber { get; }
         public int DeviceType { get; }
     }
 }

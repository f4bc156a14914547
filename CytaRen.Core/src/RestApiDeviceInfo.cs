/*
 * Holds an immutable description of a device located through its REST API: type, name, serial
 * number and IP address, all set once by the constructor and only read afterwards.
 */
using System.Net;

namespace CytaRen.Core
{
    public class RestApiDeviceInfo : IDeviceInfo
    {
        public RestApiDeviceInfo(int deviceType, string deviceName, ulong serialNumber, IPAddress ipAddress)
        {
            DeviceType = deviceType;
            DeviceName = deviceName;
            SerialNumber = serialNumber;
            IPAddress = ipAddress;
        }


        public int DeviceType { get; }
        public string DeviceName { get; }
        public ulong SerialNumber { get; }
        public IPAddress IPAddress { get; }
        public bool IsBusy { get; }
    }
}

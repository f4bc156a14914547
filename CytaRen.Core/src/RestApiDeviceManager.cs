using Newtonsoft.Json;
using Serilog;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace CytaRen.Core
{
    public class RestApiDeviceManager : IDeviceManager
    {
        private static readonly ILogger Logger = Log.ForContext<RestApiDeviceManager>();

        public IEnumerable<IPAddress> BroadCastAddresses { get; set; }
        private readonly bool fastMode;

        public RestApiDeviceManager(bool fastMode)
        {
            this.fastMode = fastMode;
        }


        /// <summary>
        /// Shared by every probe; a host that does not answer within 350 ms ends as a
        /// TaskCanceledException, which CheckDeviceAsync treats as offline.
        /// </summary>
        private static readonly HttpClient HttpClient = new HttpClient { Timeout = TimeSpan.FromMilliseconds(350.0)};

        public async Task<IEnumerable<IDeviceInfo>> GetDeviceAsync()
        {
            Logger.Debug("GetDeviceAsync: Searching devices on network 192.168.1.255");

            var ipBase   = IPAddress.Parse("192.168.1.0"); 
            var maskBits = 24;

            List<IPAddress> ipList;
            if (!fastMode)
            {
                ipList = GetAllIPsInSubnet(ipBase, maskBits);
            }
            else
            {
                ipList    = new List<IPAddress>(1);
                ipList.Add(IPAddress.Parse("192.168.1.15"));
            }



            var deviceInfos = new ConcurrentBag<IDeviceInfo>();
            // Caps in-flight requests at 50, so a full /24 scan runs its 254 probes in batches
            // rather than opening all sockets at once.
            var semaphore   = new SemaphoreSlim(50);
            var tasks       = new List<Task>(ipList.Count);

            foreach (var ip in ipList)
            {
                tasks.Add(CheckDeviceAsync(ip, semaphore, deviceInfos));
            }

            // All probes swallow their own errors, so this await completes even when most
            // addresses fail.
            await Task.WhenAll(tasks).ConfigureAwait(false);

            Logger.Debug("GetDeviceAsync: API Search Complete");

            // Drops entries that DeviceInfoComparerBySerialNumber treats as equal.
            return deviceInfos
                              .Distinct(new DeviceInfoComparerBySerialNumber());
        }


        private static async Task CheckDeviceAsync(IPAddress ip, SemaphoreSlim semaphore, ConcurrentBag<IDeviceInfo> deviceInfos)
        {
            // Acquired outside the try so that the finally releases only a slot this call actually
            // holds.
            await semaphore.WaitAsync().ConfigureAwait(false);
            try
            {
                var url    = $"http://{ip}/api/device/info";
                var result = await HttpClient.GetStringAsync(url).ConfigureAwait(false);
                var info   = JsonConvert.DeserializeObject<DeviceInfoResponse>(result);

                // Maps the reported code to the internal device type, e.g. code 37 becomes 43; any
                // code outside 35–40 yields 0 and the device is ignored.
                var deviceType = info.type.code switch
                {
                    35 => 41,
                    36 => 42,
                    37 => 43,
                    38 => 44,
                    39 => 45,
                    40 => 46,
                    _ => 0,
                };

                if (deviceType != 0)
                {
                    Logger.Debug($"Found device {ip} on network 192.168.1.255");
                    deviceInfos.Add(new RestApiDeviceInfo(deviceType, info.type.name, info.serial, ip));
                }
            }
            catch (HttpRequestException)
            {
                // device not found or not an FL3X device – SILENT
            }
            catch (TaskCanceledException)
            {
                // TIMEOUT → device offline, SILENT
            }
            catch (Exception e)
            {
                // nur unerwartete Fehler loggen
                Logger.Warning($"GetDeviceAsync: Exception for {ip} -> {e.Message}");
            }
            finally
            {
                // Released on every path, including exceptions, so failed probes never shrink the
                // pool of 50 slots.
                semaphore.Release();
            }
        }


        public Task<GarveRen.Core.ILicenseModel> GetLicense(IDeviceInfo deviceInfo)
        {
            throw new NotImplementedException();
        }

        public Task<bool> SetLicense(IDeviceInfo deviceInfo, GarveRen.Core.ILicenseModel licenseModel)
        {
            throw new NotImplementedException();
        }

        public Task<bool> Restart(IDeviceInfo deviceInfo)
        {
            throw new NotImplementedException();
        }

        public Task<IAdditionalDeviceInfo> GetAdditionalInfo(IDeviceInfo deviceInfo)
        {
            throw new NotImplementedException();
        }

        public Task<bool> FlashImage(IDeviceInfo deviceInfo, Stream binary, string location)
        {
            throw new NotImplementedException();
        }

        public Task<bool> ActivateImage(IDeviceInfo deviceInfo, string location)
        {
            throw new NotImplementedException();
        }



        // Methode zum Generieren der IP-Adressen innerhalb des angegebenen Netzwerk-Bereichs
        private static List<IPAddress> GetAllIPsInSubnet(IPAddress networkAddress, int subnetMaskBits)
        {
            uint ipnetworkAddress = BitConverter.ToUInt32(networkAddress.GetAddressBytes(), 0);
            ipnetworkAddress = (uint)IPAddress.HostToNetworkOrder((int)ipnetworkAddress);

            int hostBits = 32 - subnetMaskBits;
            // For /24, hostBits is 8 and numHosts is 256 − 2 = 254.
            uint numHosts = (uint)Math.Pow(2, hostBits) - 2; // Abzug von 2, da die Netzwerk- und Broadcast-Adresse nicht verwendet werden

            List<IPAddress> ipList = new List<IPAddress>();

            for (uint i = 1; i <= numHosts; i++) // Start bei 1, um die Netzwerkadresse zu überspringen
            {
                var hostAddress = BitConverter.GetBytes(IPAddress.NetworkToHostOrder((int)(ipnetworkAddress + i)));

                ipList.Add(new IPAddress(hostAddress));
            }

            return ipList;
        }



        /// <summary>
        /// Json.NET binds the response's serial and type fields onto this class; a body of null
        /// leaves info null, and the resulting exception is logged as a warning.
        /// </summary>
        private class DeviceInfoResponse
        {
            public ulong serial { get; set; }
            public DeviceTypeResponse type { get; set; }
        }

        private class DeviceTypeResponse
        {
            public int    code { get; set; }
            public string name { get; set; }
        }
    }
}

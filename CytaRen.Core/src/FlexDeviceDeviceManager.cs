using CytaRen.Core.Internal.HwCom;
using GarveRen.Core;
using Serilog;
using Serilog.Context;
using SYRAVEXDevice.Infos;
using Sytavio.Hardware.Communications;
using Sytavio.Hardware.FlexCard;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace CytaRen.Core {
    /// <summary>
    /// Network unit backend, spoken to over HwCom (TCP port 1500). Device infos passed in are
    /// expected to be FlexDeviceDeviceInfo.
    /// </summary>
    public class FlexDeviceDeviceManager : IDeviceManager {
        private static readonly ILogger Logger = Log.ForContext<FlexDeviceDeviceManager>();

        /// <summary>
        /// Flash targets by their number on the wire: 0 firmware, 1 fpga, 2 fpga2.
        /// </summary>
        private static readonly string[] FlashTargets = { "firmware", "fpga", "fpga2" };
        private const int DownloadChunkSize = 60000;

        private readonly ILicenseKeyEncoder licenseKeyEncoder;
        private readonly ILicenseModelFactory licenseModelFactory;

        public FlexDeviceDeviceManager(ILicenseKeyEncoder licenseKeyEncoder, ILicenseModelFactory licenseModelFactory) {
            this.licenseKeyEncoder = licenseKeyEncoder;
            this.licenseModelFactory = licenseModelFactory;
        }

        public IEnumerable<IPAddress> BroadCastAddresses { get; set; }

        public async Task<IEnumerable<IDeviceInfo>> GetDeviceAsync() {
            // An x.y.z.255 address stands for the hosts x.y.z.1 to x.y.z.254, any other address for
            // that host alone. Null entries are skipped.
            var hosts = (BroadCastAddresses ?? Enumerable.Empty<IPAddress>()).Where(x => x != null).Distinct().ToList()
                .SelectMany(x => {
                    var bytes = x.GetAddressBytes();
                    return bytes.Length == 4 && bytes[3] == 255
                        ? Enumerable.Range(1, 254).Select(i => new IPAddress(new byte[] { bytes[0], bytes[1], bytes[2], (byte)i }))
                        : new[] { x };
                }).Distinct().ToList();

            // At most 50 hosts are probed at a time.
            var semaphore = new SemaphoreSlim(50);
            var deviceInfos = await Task.WhenAll(hosts.Select(host => ProbeAsync(host, semaphore)));

            // A unit reached through more than one address is listed once.
            return deviceInfos.Where(x => x != null).Distinct(new DeviceInfoComparerBySerialNumber()).ToList();
        }

        /// <summary>
        /// Any failure of one host gives null, so it never faults the whole scan.
        /// </summary>
        private static async Task<IDeviceInfo> ProbeAsync(IPAddress host, SemaphoreSlim semaphore) {
            await semaphore.WaitAsync().ConfigureAwait(false);
            try {
                var service = new Service(host);
                var version = await service.Request(new GetVersionRequest(TimeSpan.FromMilliseconds(200))).ConfigureAwait(false);
                if (version.Status != ResultType.FcResOk) {
                    return null;
                }
                var hwConfig = await service.Request(new GetHwConfigRequest()).ConfigureAwait(false);
                if (hwConfig.Status != ResultType.FcResOk) {
                    return null;
                }
                Logger.Debug("Found device {serial} version {version} at {host}", hwConfig.Result.SerialNumber, version.Result, host);
                // Named as the card path names its devices, by the device id.
                return new FlexDeviceDeviceInfo(host, hwConfig.Result.DeviceType, ((FlexCardDeviceId)hwConfig.Result.DeviceType).ToString(), hwConfig.Result.SerialNumber);
            } catch (Exception e) {
                Logger.Debug("No device at {host}: {message}", host, e.Message);
                return null;
            } finally {
                semaphore.Release();
            }
        }

        public async Task<ILicenseModel> GetLicense(IDeviceInfo deviceInfo) {
            using (LogContext.PushProperty("Serial", deviceInfo?.SerialNumber ?? 0)) {
                FlexDeviceDeviceInfo fdDeviceInfo = deviceInfo as FlexDeviceDeviceInfo;

                var result = await new Service(fdDeviceInfo.IPAddress).Request(new ReadLicenseKeyRequest(fdDeviceInfo.SerialNumber));
                if (result.Status != ResultType.FcResOk) {
                    Logger.Error("Failed to read license: {status}", result.Status);
                    return null;
                }

                // The unit gives the key back in the plain layout, with the serial put back in, so
                // it decodes without encryption; Decode also sets the serial number.
                var licenseModel = licenseModelFactory.Create((HardwareType)fdDeviceInfo.DeviceType);
                for (int i = 0; i < 4; i++) {
                    licenseModel.Key[i] = result.Result[i];
                }
                licenseKeyEncoder.Decode(licenseModel, false);
                return licenseModel;
            }
        }

        public async Task<bool> SetLicense(IDeviceInfo deviceInfo, ILicenseModel licenseModel) {
            using (LogContext.PushProperty("Serial", deviceInfo?.SerialNumber ?? 0)) {
                // The model's key is sent as it is; a licence file's keys are already encoded.
                var result = await new Service(deviceInfo.IPAddress).Request(new WriteLicenseKeyRequest(licenseModel.Key));
                if (result.Status != ResultType.FcResOk) {
                    Logger.Error("Failed to write license: {status}", result.Status);
                }
                return result.Status == ResultType.FcResOk && result.Result;
            }
        }

        public async Task<bool> Restart(IDeviceInfo deviceInfo) {
            using (LogContext.PushProperty("Serial", deviceInfo?.SerialNumber ?? 0)) {
                var result = await new Service(deviceInfo.IPAddress).Request(new CpuResetRequest());
                return result.Status == ResultType.FcResOk && result.Result;
            }
        }

        public async Task<IAdditionalDeviceInfo> GetAdditionalInfo(IDeviceInfo deviceInfo) {
            using (LogContext.PushProperty("Serial", deviceInfo?.SerialNumber ?? 0)) {
                var result = await new Service(deviceInfo.IPAddress).Request(new GetHwConfigRequest());
                if (result.Status != ResultType.FcResOk) {
                    Logger.Error("Failed to read hardware configuration: {status}", result.Status);
                    return null;
                }
                var hwConfig = result.Result;
                var tinyInfos = hwConfig.TinyTypes.Select((x, i) => FlexCardDeviceManager.CreateTinyInfo(i + 1, (TinyType)x)).ToList();
                return new FlexDeviceAdditionalDeviceInfo(hwConfig.InternalSdCard, hwConfig.ExternalSdCard, tinyInfos, hwConfig.CpldVersion1, hwConfig.CpldVersion2);
            }
        }

        /// <summary>
        /// Erases the target area and sends the whole stream to it in chunks, each acknowledged.
        /// The location is a target that ImageFilenameHelper gives. The stream is disposed.
        /// </summary>
        public async Task<bool> FlashImage(IDeviceInfo deviceInfo, Stream binary, string location) {
            using (LogContext.PushProperty("Serial", deviceInfo?.SerialNumber ?? 0))
            using (binary) {
                int target = Array.IndexOf(FlashTargets, location);
                if (target < 0) {
                    Logger.Error("Unknown flash target {location}", location);
                    return false;
                }

                var service = new Service(deviceInfo.IPAddress);
                Logger.Debug("Erasing {location}", location);
                var erase = await service.Request(new EraseRequest((byte)target));
                if (erase.Status != ResultType.FcResOk) {
                    Logger.Error("Erase of {location} failed: {status}", location, erase.Status);
                    return false;
                }

                Logger.Debug("Writing {location}", location);
                var buffer = new byte[DownloadChunkSize];
                uint offset = 0;
                int readBytes;
                while ((readBytes = await binary.ReadAsync(buffer, 0, buffer.Length)) > 0) {
                    var chunk = buffer.AsSpan(0, readBytes).ToArray();
                    var request = target == 0 ? new DownloadRequest((byte)target, offset, chunk) : new DownloadFpgaRequest((byte)target, offset, chunk);
                    var result = await service.Request(request);
                    if (result.Status != ResultType.FcResOk) {
                        Logger.Error("Download to {location} at {offset} failed: {status}", location, offset, result.Status);
                        return false;
                    }
                    offset += (uint)readBytes;
                }
                return true;
            }
        }

        /// <summary>
        /// Images are not switched on network units; this always reports false.
        /// </summary>
        public Task<bool> ActivateImage(IDeviceInfo deviceInfo, string location) {
            return Task.FromResult(false);
        }
    }
}

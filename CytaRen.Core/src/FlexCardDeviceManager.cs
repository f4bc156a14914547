 /*
  * Finds FlexCards through the vendor device library and reads their licences, firmware slots and
  * transceivers. It also rewrites and selects firmware images through native calls. Each
  * device-specific method adds the serial to the logging context and expects a FlexCardDeviceInfo,
  * because it reads FlexCardId from the cast result. Firmware writing follows a fixed order: open
  * a handle, start reconfiguration on a slot, write the blocks, read them back to verify, stop
  * reconfiguration, then close the handle. Failed native calls are raised as DeviceException, with
  * the library's error text in the message.
  */
 using Sytavio.Hardware.FlexCard;
 using GarveRen.Core;
 using CytaRen.Core.Internal.FlexCardApi;
 using Serilog;
 using Serilog.Context;
 using System;
 using System.Collections.Generic;
 using System.IO;
 using System.Linq;
 using System.Net;
 using System.Threading.Tasks;
 
 namespace CytaRen.Core {
    public class FlexCardDeviceManager : IDeviceManager {
        private static readonly ILogger Logger = Log.ForContext<FlexCardDeviceManager>();
 
         private readonly ILicenseModelFactory licenseModelFactory;
 
         /// <summary>
         /// Device.SetGlobalConfig is a static setting, so each new instance reapplies it for every
         /// later enumeration in the process.
         /// </summary>
         public FlexCardDeviceManager(ILicenseModelFactory licenseModelFactory) {
             this.licenseModelFactory = licenseModelFactory;
            //Disable Network devices for flexcard enumeration.
            Device.SetGlobalConfig("DisableHwComSearch", "true");
         }
         public IEnumerable<IPAddress> BroadCastAddresses { get; set; }
 
         public async Task<IEnumerable<IDeviceInfo>> GetDeviceAsync() {
             // Enumeration blocks, so it runs on a thread-pool task to keep the caller free.
             return await Task.Factory.StartNew<IEnumerable<IDeviceInfo>>(() => {
                 List<Info> infos = new List<Info>();
                 Device.EnumerateDevices(infos, true);
                 // Entries with DeviceId 0 are skipped, and DeviceName holds the numeric DeviceId
                 // as text. The Select is lazy, so new FlexCardDeviceInfo objects are built on
                 // each enumeration of the result.
                 return infos.Where(x => x.InfoHardware.DeviceId != 0).Select(x => new FlexCardDeviceInfo(x.FlexCardId, Convert.ToInt32(x.InfoHardware.DeviceId), x.InfoHardware.DeviceId.ToString(), x.InfoHardware.Serial, x.Busy));
             });
         }
         /// <summary>
         /// The helper works synchronously and the result is wrapped in a completed task, so the
         /// caller waits for the device read. The Serial log property is 0 when deviceInfo is null.
         /// </summary>
         public Task<ILicenseModel> GetLicense(IDeviceInfo deviceInfo) {
             using (LogContext.PushProperty("Serial", deviceInfo?.SerialNumber ?? 0)) {
                 FlexCardDeviceInfo fcDeviceInfo = deviceInfo as FlexCardDeviceInfo;
 
                 var helper = new FlexCardLicenseFirmwareHelper(licenseModelFactory, fcDeviceInfo.FlexCardId);
                 return Task.FromResult(helper.GetLicenseModel());
             }
         }
         public Task<bool> SetLicense(IDeviceInfo deviceInfo, ILicenseModel licenseModel) {
             using (LogContext.PushProperty("Serial", deviceInfo?.SerialNumber ?? 0)) {
                 FlexCardDeviceInfo fcDeviceInfo = deviceInfo as FlexCardDeviceInfo;
 
                 FlexCardLicenseFirmwareHelper helper = new FlexCardLicenseFirmwareHelper(licenseModelFactory, fcDeviceInfo.FlexCardId);
                 return Task.FromResult(helper.WriteLicenseModel(licenseModel));
             }
         }
 
         /// <summary>
         /// Restart is not performed for FlexCards: the device is never contacted and the result is
         /// always false.
         /// </summary>
         public Task<bool> Restart(IDeviceInfo deviceInfo) {
             using (LogContext.PushProperty("Serial", deviceInfo?.SerialNumber ?? 0)) {
                 return Task.FromResult(false);
             }
         }
 
         /// <summary>
         /// The method has no await, so it runs fully on the caller's thread before the task is
         /// returned. The device handle stays open until the using block ends.
         /// </summary>
         public async Task<IAdditionalDeviceInfo> GetAdditionalInfo(IDeviceInfo deviceInfo) {
             var fcDeviceInfo = deviceInfo as FlexCardDeviceInfo;
             using (LogContext.PushProperty("Serial", deviceInfo?.SerialNumber ?? 0)) {
                 using (var device = new Device(fcDeviceInfo.FlexCardId)) {
                    int numberOfSlots = 0;
                    // Four is the default transceiver assignment count. FlexCardUSB sets it to 0,
                    // which skips the transceiver query result entirely.
                    int numberOfTinyAssignments = 4;

                    // Slot counts per type: FlexCardPMCII has 8 slots and FlexCardUSB has 2. Other types query
                    // only slot 0.
                    if (fcDeviceInfo.DeviceType == (int)FlexCardDeviceId.FlexCardPMCII) {
                        numberOfSlots = 8;
                    } else if (fcDeviceInfo.DeviceType == (int)FlexCardDeviceId.FlexCardUSB) {
                        numberOfSlots = 2;
                        numberOfTinyAssignments = 0;
                    }

                    // Range covers the count plus one, so slot 0 is always read as well. For
                    // example, FlexCardPMCII queries slots 0 to 8.
                    var slots = Enumerable.Range(0, numberOfSlots + 1).Select(x => {
                        // Slots whose image-info query returns nonzero yield null and are removed
                        // by the Where below.
                        uint slot = Convert.ToUInt32(x);
                        FWInfo fwInfo = null;
                        if (device.Firmware.FWGetImageInfo(slot, ref fwInfo) == 0) {
                             // Version components map in the order major, minor, update, release.
                             // FlexCardFirmwareSlot treats the fourth one as Revision.
                             return new FlexCardFirmwareSlot(slot, fwInfo.IsActive, new Version(fwInfo.FwVersion.Major, fwInfo.FwVersion.Minor, fwInfo.FwVersion.Update, fwInfo.FwVersion.Release), fwInfo.NumberOfCCs.FlexRay, fwInfo.NumberOfCCs.CAN);
                        } else {
                            return null;
                        }
                     }).Where(x => x != null);

                     List<ITinyInfo> tinyInfos = new List<ITinyInfo>();
                     // GetTinyInfo runs first, even for a FlexCardUSB. numberOfTinyAssignments
                     // only acts as a zero or nonzero gate, because the loop count comes from
                     // numberOfTinys reported by the device.
                     if (device.General.GetTinyInfo(out TinyInfoCollection tinyInfoCollection, out byte numberOfTinys) == 0 && numberOfTinyAssignments > 0) {
                        for (int i = 0; i < numberOfTinys; i++) {
                            // Transceiver positions are numbered from 1.
                            tinyInfos.Add(CreateTinyInfo(i + 1, tinyInfoCollection.TinyInfos[i].TinyType));
                         }
                     }
 
                     // The lazy slot query runs only at ToList, so this call must stay inside the
                     // using block, while the device is still open.
                     return new FlexCardAdditionalDeviceInfo(slots.ToList(), tinyInfos);
                 } 
            }
        }

        /// <summary>
        /// Names a transceiver type for display. The network manager names its units' transceivers
        /// the same way.
        /// </summary>
        internal static ITinyInfo CreateTinyInfo(int slot, TinyType tinyType) {
            // Unlisted types show as "Unknown" rather than being dropped.
            switch (tinyType) {
                case TinyType.CC_Empty:
                    return new TinyInfo(slot, "Empty");
                case TinyType.CC_FRAY:
                    return new TinyInfo(slot, "FlexRay");
                case TinyType.CC_CAN:
                    return new TinyInfo(slot, "CAN");
                case TinyType.CC_ETHERNET:
                    return new TinyInfo(slot, "Ethernet");
                case TinyType.RS232:
                    return new TinyInfo(slot, "RS232");
                case TinyType.CC_CAN_LS:
                    return new TinyInfo(slot, "CAN LS");
                case TinyType.CC_CAN_HS:
                    return new TinyInfo(slot, "CAN HS");
                case TinyType.CC_LIN:
                    return new TinyInfo(slot, "LIN");
                case TinyType.CC_KLINE:
                    return new TinyInfo(slot, "K-Line");
                case TinyType.CC_FRAY_ISO:
                    return new TinyInfo(slot, "FlexRay ISO");
                case TinyType.CC_CAN_HS_ISO:
                    return new TinyInfo(slot, "CAN HS ISO");
                case TinyType.CC_CAN_LS_ISO:
                    return new TinyInfo(slot, "CAN LS ISO");
                case TinyType.CC_CAN_LIN_ISO:
                    return new TinyInfo(slot, "CAN LIN ISO");
                case TinyType.CC_CAN_RS232_ISO:
                    return new TinyInfo(slot, "CAN RS232 ISO");
                case TinyType.CC_CAN_FD:
                    return new TinyInfo(slot, "CAN FD");
                case TinyType.CC_CAN_FD_ISO:
                    return new TinyInfo(slot, "CAN FD ISO");
                case TinyType.CC_CAN_USB:
                    return new TinyInfo(slot, "CAN USB");
                case TinyType.CC_AETH:
                    return new TinyInfo(slot, "Automotive Ethernet");
                default:
                    return new TinyInfo(slot, "Unknown");
            }
        }

         public async Task<bool> FlashImage(IDeviceInfo deviceInfo, Stream binary, string location) {
             using (LogContext.PushProperty("Serial", deviceInfo?.SerialNumber ?? 0)) {
                 FlexCardDeviceInfo fcDeviceInfo = deviceInfo as FlexCardDeviceInfo;
 
                 uint index;
                 // NumberStyles.Integer allows surrounding whitespace and a sign, but a negative
                 // or non-numeric location fails to parse, and the method returns false without
                 // opening the card.
                 if (!UInt32.TryParse(location, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out index)) {
                     Logger.Error("Failed to parse location {location}", location);
                     return false;
                 }
                 // Upper bounds are checked only for FlexCardPMCII (0 to 8) and FlexCardUSB (0 to
                 // 2). Other device types pass any parsed index.
                 if (deviceInfo.DeviceType == (int)FlexCardDeviceId.FlexCardPMCII && index > 8) {
                     Logger.Error("Invalid location number. Only values from 0 to 8 are valid. {index}", index);
                     return false;
                 }
                 if (deviceInfo.DeviceType == (int)FlexCardDeviceId.FlexCardUSB && index > 2) {
                     Logger.Error("Invalid location number. Only values from 0 to 2 are valid. {index}", index);
                     return false;
                 }
 
                 IntPtr flexCardHandle;
                 // An open failure throws before the try block, so no close is attempted for a
                 // handle that was never opened.
                 uint rc = NativeMethods.fcbOpenInternal(out flexCardHandle, fcDeviceInfo.FlexCardId, 0x20000000);
                 if (rc != 0) {
                     String errorText;
                     Device.GetErrorText(rc, out errorText);
                     Logger.Error("Failed to open connection to device {serial}", deviceInfo.SerialNumber);
                     throw new DeviceException(deviceInfo, "OpenInternal operation failed: " + errorText);
                 }
 
                 // The finally block closes the handle on every path out of the try block,
                 // including the exceptions thrown below.
                 try {
                     Logger.Debug("Initializing flash reconfiguration");
                     rc = NativeMethods.fcbReconfigureStartV2(flexCardHandle, index);
                     if (rc != 0) {
                         String errorText;
                         Device.GetErrorText(rc, out errorText);
                         Logger.Error("fcbReconfigureStartV2 operation failed ErrorCode: {errorCode}: " + errorText, rc);
                         throw new DeviceException(deviceInfo, "fcbReconfigureStartV2 operation failed: " + errorText);
                     }
 
                     Logger.Debug("Writing new firmware");
                     // A 64-byte block whose 16 words all equal this comparison pattern is skipped
                     // instead of written.
                     uint[] compareDataBlock = Enumerable.Repeat<uint>(0x0FFFFFFF, 16).ToArray();
                     Byte[] data8BitsArray = new byte[64];
                     uint[] data32BitsArray = new uint[16];
 
                     // Addresses advance in 64-byte steps up to binary.Length, while reads
                     // continue from the stream's current position, so the stream must start at
                     // position 0. Its length must be a multiple of 64. For a 200-byte stream,
                     // blocks at 0, 64 and 128 are full, but the read at 192 returns 8 bytes and
                     // throws.
                     for (UInt32 address = 0; address < binary.Length; address += 64) {
                         int readBytes = await binary.ReadAsync(data8BitsArray, 0, 64).ConfigureAwait(false);
                         if (readBytes != 64) {
                             Logger.Error("Failed to read {blockSize} bytes from stream: {bytesRead} Bytes read", 64, readBytes);
                             throw new DeviceException(deviceInfo, string.Format("Failed to read {0} bytes from stream", 64));
                         }
 
                         // BlockCopy copies raw bytes, so the words take the platform byte order.
                         // On a little-endian machine the bytes 00 01 02 03 become 0x03020100.
                         Buffer.BlockCopy(data8BitsArray, 0, data32BitsArray, 0, data8BitsArray.Length);
                         if (!compareDataBlock.SequenceEqual(data32BitsArray)) {
                             rc = NativeMethods.fcbReconfigureWriteV2(flexCardHandle, address, data32BitsArray, index);
                             if (rc != 0) {
                                 String errorText;
                                 Device.GetErrorText(rc, out errorText);
                                 Logger.Error("fcbReconfigureWriteV2 operation failed: ErrorCode: {errorCode} " + errorText, rc);
                                 throw new DeviceException(deviceInfo, "fcbReconfigureWriteV2 operation failed: " + errorText);
                             }
                         }
                     }
                     Logger.Debug("Checking new firmware");
                     // Rewinding is required because the write pass left the stream at its end,
                     // and the stream therefore has to be seekable. The verify pass re-reads the
                     // same blocks from the start.
                     binary.Position = 0;
                     uint[] readBackBlock = new uint[16];
                     for (UInt32 address = 0; address < binary.Length; address += 64) {
                         int readBytes = await binary.ReadAsync(data8BitsArray, 0, 64).ConfigureAwait(false);
                         if (readBytes != 64) {
                             Logger.Error("Failed to read {blockSize} bytes from stream: {bytesRead} Bytes read", 64, readBytes);
                             throw new DeviceException(deviceInfo, string.Format("Failed to read {0} bytes from stream", 64));
                         }
                         Buffer.BlockCopy(data8BitsArray, 0, data32BitsArray, 0, data8BitsArray.Length);
 
                         // Every block is read back, including skipped ones, so a skipped block
                         // must read back equal to the comparison pattern to pass the check below.
                         rc = NativeMethods.fcbReconfigureReadV3(flexCardHandle, address, readBackBlock, index);
                         if (rc != 0) {
                             String errorText;
                             Device.GetErrorText(rc, out errorText);
                             Logger.Error("fcbReconfigureReadV3 operation failed: ErrorCode: {errorCode} " + errorText, rc);
                             throw new DeviceException(deviceInfo, "fcbReconfigureReadV3 operation failed: " + errorText);
                         }
                         // The first mismatch logs both blocks as hex words and aborts, so
                         // reconfiguration is not stopped and the finally block only closes the
                         // handle.
                         if (!readBackBlock.SequenceEqual(data32BitsArray)) {
                             Logger.Error("Error checking firmware image Current: {current} Expected: {expected}", string.Join(" ", readBackBlock.Select(x => x.ToString("X8"))), string.Join(" ", data32BitsArray.Select(x => x.ToString("X8"))));
                             throw new DeviceException(deviceInfo, "Error checking firmware image");
                         }
                     }
                     // Stop is reached only after every block has verified, and its return code is
                     // not checked.
                     NativeMethods.fcbReconfigureStop(flexCardHandle);
                 } finally {
                     NativeMethods.fcbClose(flexCardHandle);
                 }
                 return true;
             }
         }
 
         /// <summary>
         /// Unlike FlashImage, this method does not check the index against the slot count of the
         /// device type.
         /// </summary>
         public async Task<bool> ActivateImage(IDeviceInfo deviceInfo, string location) {
             FlexCardDeviceInfo fcDeviceInfo = deviceInfo as FlexCardDeviceInfo;
             using (LogContext.PushProperty("Serial", deviceInfo?.SerialNumber ?? 0)) {
                 IntPtr flexCardHandle;
                 uint rc = NativeMethods.fcbOpenInternal(out flexCardHandle, fcDeviceInfo.FlexCardId, 0x20000000);
                 if (rc != 0) {
                     String errorText;
                     Device.GetErrorText(rc, out errorText);
                     throw new DeviceException(deviceInfo, "ActivateImage operation failed: " + errorText);
                 }
                 // The handle is opened before the location is parsed, so each exit path below
                 // closes it explicitly.
                 if (UInt32.TryParse(location, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out uint index)) {
                     rc = NativeMethods.fcbFWSelectImage(flexCardHandle, index);
                     if (rc != 0) {
                         NativeMethods.fcbClose(flexCardHandle);
                         String errorText;
                         Device.GetErrorText(rc, out errorText);
                         throw new DeviceException(deviceInfo, "ActivateImage operation failed: " + errorText);
                     }
                     NativeMethods.fcbClose(flexCardHandle);
                     return true;
                 }
                 // An unparsable location returns false after closing the handle, without
                 // selecting an image.
                 NativeMethods.fcbClose(flexCardHandle);
                 return false;
             }
         }
     }
 }

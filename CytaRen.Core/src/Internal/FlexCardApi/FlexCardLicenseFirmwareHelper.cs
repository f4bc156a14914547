/*
 * Reads and writes the license of one card chosen by a numeric id. GetLicenseModel opens the card
 * through the managed Device wrapper and queries its info. It copies the serial, licensed
 * controller counts and driver permissions into a model that the factory builds for the reported
 * hardware type. WriteLicenseModel instead uses the native bindings: it opens a handle, turns the
 * key into eight 32-bit values, writes them and closes the handle.
 */
using Sytavio.Hardware.FlexCard;
using GarveRen.Core;
using SYRAVEXDevice.Infos;

namespace CytaRen.Core.Internal.FlexCardApi
{
  public class FlexCardLicenseFirmwareHelper
  {
    private readonly ILicenseModelFactory licenseModelFactory;
    private readonly uint flexCardId;

    public FlexCardLicenseFirmwareHelper(ILicenseModelFactory licenseModelFactory, uint flexCardId)
    {
      this.licenseModelFactory = licenseModelFactory;
      this.flexCardId = flexCardId;
    }

    public ILicenseModel GetLicenseModel()
    {
      using (var device = new Device(flexCardId))
      {
        var error = device.General.GetInfoFlexCard(out Info info);
        // A nonzero error code yields null rather than a partly filled model.
        if (error == 0)
        {
          var licenseModel = this.licenseModelFactory.Create((HardwareType)info.InfoHardware.DeviceId);

          licenseModel.SerialNumber = info.InfoHardware.Serial;
          licenseModel.CommunicationControllerOptions.CAN = (uint)info.InfoHardware.LicensedCCs.CAN;
          licenseModel.CommunicationControllerOptions.FlexRay = (uint)info.InfoHardware.LicensedCCs.FlexRay;
          licenseModel.CommunicationControllerOptions.FlexRaySelfSync = (uint)info.InfoHardware.LicensedCCs.FlexRaySelfSync;

          licenseModel.OperatingSystemOptions.LabView = info.InfoSoftware.LicensedForLabviewDriver;
          licenseModel.OperatingSystemOptions.Windows = info.InfoSoftware.LicensedForWindowsDriver;
          licenseModel.OperatingSystemOptions.Linux = info.InfoSoftware.LicensedForLinuxDriver;
          licenseModel.OperatingSystemOptions.Xenomai = info.InfoSoftware.LicensedForXenomaiDriver;
          return licenseModel;
        }
        else
        {
          return null;
        }
      }
    }

    public bool WriteLicenseModel(ILicenseModel licenseModel)
    {
      NativeMethods.fcbOpenInternal(out nint handle, flexCardId, 0x20000000u);

      uint[] finalKey = new uint[8];

      // Key must hold at least four words. Each 64-bit word becomes two entries, low half first:
      // 0x0000000200000001 gives 1 then 2.
      for (int i = 0; i < 4; i++)
      {
        finalKey[i * 2] = (uint)(licenseModel.Key[i] & 0xFFFFFFFF);
        finalKey[i * 2 + 1] = (uint)((licenseModel.Key[i] & 0xFFFFFFFF00000000) >> 32);
      }

      // The native call reports success as a zero status.
      var successful = NativeMethods.fcbLicenseKeySet(handle, finalKey, (uint)finalKey.Length) == 0;

      NativeMethods.fcbClose(handle);

      return successful;
    }
  }
}

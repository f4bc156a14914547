/*
 * Adds two SD card flags and two Cpld version numbers to extra details.
 */
namespace CytaRen.Core
{
  public interface IFlexDeviceAdditionalDeviceInfo : IAdditionalDeviceInfo
  {
    bool InternalSdCard { get; }
    bool ExternalSdCard { get; }
    int CpldVersion1 { get; }
    int CpldVersion2 { get; }
  }
}

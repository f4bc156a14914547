/*
 * Holds one catalogue entry fixed at construction: internal name, display name and family.
 * ReferenceNumber stays empty and all three controller defaults stay 0, since nothing assigns
 * them.
 */
namespace SYRAVEXDevice.Infos
{
  public class HardwareInfo : IHardwareInfo
  {
    public HardwareInfo(string internalName, string displayName, DeviceFamily family)
    {
      InternalName = internalName;
      DisplayName = displayName;
      Family = family;
    }

    public DeviceFamily Family { get; }
    public string InternalName { get; }
    public string DisplayName { get; }
    public string ReferenceNumber { get; } = string.Empty;
    public uint DefaultCANControllers { get; }
    public uint DefaultFlexRayControllers { get; }
    public uint DefaultFlexRaySelfSyncControllers { get; }
  }
}

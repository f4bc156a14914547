namespace SYRAVEXDevice.Infos
{
  /// <summary>
  /// Catalogue entry of one hardware type.
  /// </summary>
  public interface IHardwareInfo
  {
    DeviceFamily Family { get; }

    /// <summary>
    /// Name written into licence files; GetHardwareTypeFromInternalName maps it back.
    /// </summary>
    string InternalName { get; }

    string DisplayName { get; }

    /// <summary>
    /// Empty where no reference number is known.
    /// </summary>
    string ReferenceNumber { get; }

    uint DefaultCANControllers { get; }
    uint DefaultFlexRayControllers { get; }
    uint DefaultFlexRaySelfSyncControllers { get; }
  }
}

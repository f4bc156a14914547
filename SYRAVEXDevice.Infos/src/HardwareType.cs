namespace SYRAVEXDevice.Infos
{
  /// <summary>
  /// Hardware types, numbered as the device ids the units report (the card library's device ids,
  /// and 41 to 46 for the units found through the REST scan). Device ids are cast to this type and
  /// back, so an id without a named member is still a valid value.
  /// </summary>
  public enum HardwareType
  {
    Unknown = 0,
    FlexRayBusModuleCANFD = 41
  }
}

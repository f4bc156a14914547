using System;

namespace SYRAVEXDevice.Infos
{
  /// <summary>
  /// Product families of a hardware type. The licence factory enables its option groups from them.
  /// </summary>
  [Flags]
  public enum DeviceFamily
  {
    Unknown = 0,
    Runtime = 1,
    RuntimeLossy = 2,
    RuntimeOnly = 4,
    Interface = 8,
    XCP = 16,
    AppComm = 32
  }
}

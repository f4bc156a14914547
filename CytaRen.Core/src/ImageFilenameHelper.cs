using System;
using System.IO;

namespace CytaRen.Core
{
  /// <summary>
  /// Maps a network unit image file to its flash target by extension: .s19 is the firmware,
  /// .fpga and .fpga2 the two FPGA areas. Any other file has no target (empty).
  /// </summary>
  public static class ImageFilenameHelper
  {
    public static string GetTargetPath(string fileName)
    {
      switch (Path.GetExtension(fileName ?? string.Empty).ToLowerInvariant())
      {
        case ".s19":
          return "firmware";
        case ".fpga":
          return "fpga";
        case ".fpga2":
          return "fpga2";
        default:
          return String.Empty;
      }
    }
  }
}

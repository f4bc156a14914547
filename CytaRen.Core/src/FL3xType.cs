using Sytavio.Hardware.FlexCard;

namespace CytaRen.Core
{
  /// <summary>
  /// Device ids of the two network units that sit inside a computer, the PCIe and the PXIe
  /// interface. A new FPGA image takes effect on them only after a computer power cycle.
  /// </summary>
  public static class FL3xType
  {
    public const int Type14_Pro = (int)FlexCardDeviceId.fcFL3X_Interface_PCIe_2A01;
    public const int Type14x = (int)FlexCardDeviceId.fcFL3X_Interface_PXIe_2A01;
  }
}

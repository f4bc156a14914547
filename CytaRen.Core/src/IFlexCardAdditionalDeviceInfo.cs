/*
 * Adds a factory image slot and firmware slots to extra details.
 */
using System.Collections.Generic;

namespace CytaRen.Core
{
  public interface IFlexCardAdditionalDeviceInfo : IAdditionalDeviceInfo
  {
    FlexCardFirmwareSlot FactoryImage { get; }
    IEnumerable<FlexCardFirmwareSlot> FirmwareSlots { get; }
  }
}

 /*
  * Holds the firmware slot list and transceiver assignments read from a FlexCard, keeping slot 0
  * apart from the other slots.
  */
 using CytaRen.Core;
 using System.Collections.Generic;
 using System.Linq;
 
 namespace CytaRen.Core {
    internal class FlexCardAdditionalDeviceInfo : IFlexCardAdditionalDeviceInfo {
        public FlexCardAdditionalDeviceInfo(IEnumerable<FlexCardFirmwareSlot> firmwareSlots, IEnumerable<ITinyInfo> tinyAssignments) {
            // The source sequence is enumerated twice here. FactoryImage is null when no slot 0
            // entry exists.
            this.FirmwareSlots = firmwareSlots.Where(x => x.SlotId != 0).ToList();
            this.FactoryImage = firmwareSlots.FirstOrDefault(x => x.SlotId == 0);
            this.TinyAssignments = tinyAssignments;
        }
        public FlexCardFirmwareSlot FactoryImage { get; }
        public IEnumerable<FlexCardFirmwareSlot> FirmwareSlots { get; }
        public IEnumerable<ITinyInfo> TinyAssignments { get; }
    }
 }

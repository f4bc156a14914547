 /*
  * Describes one firmware image slot of a FlexCard: its version, whether it is active, and its
  * FlexRay and CAN controller counts.
  */
 using System;
 
 namespace CytaRen.Core {
     public class FlexCardFirmwareSlot {
         public FlexCardFirmwareSlot(uint slotId, bool active, Version version, int numberOfFlexRay, int numberOfCan) {
             this.SlotId = slotId;
             this.Active = active;
             this.Version = version;
             this.NumberOfFlexRay = numberOfFlexRay;
             this.NumberOfCan = numberOfCan;
             this.IsEmpty = version.Major == 255 && version.Minor == 255 && version.Revision == 255;
         }
         public uint SlotId { get; }
         public bool IsEmpty { get; }
         public bool Active { get; }
         public Version Version { get; }
         public int NumberOfFlexRay { get; }
         public int NumberOfCan { get; }
     }
 }

 /*
  * Holds the FlexDevice details that discovery does not return: whether an internal and an
  * external SD card are present, the transceiver assignments, and two CPLD version numbers. The
  * values are set once in the constructor and never change, and the tinyAssignments sequence is
  * stored as given without a copy.
  */
 using CytaRen.Core;
 using System.Collections.Generic;
 
 namespace CytaRen.Core {
    internal class FlexDeviceAdditionalDeviceInfo : IFlexDeviceAdditionalDeviceInfo {
        public FlexDeviceAdditionalDeviceInfo(bool internalSdCard, bool externalSdCard, IEnumerable<ITinyInfo> tinyAssignments, int cpldVersion1, int cpldVersion2) {
            this.InternalSdCard = internalSdCard;
            this.ExternalSdCard = externalSdCard;
            this.TinyAssignments = tinyAssignments;
            this.CpldVersion1 = cpldVersion1;
            this.CpldVersion2 = cpldVersion2;
        }
        public bool InternalSdCard { get; }
        public bool ExternalSdCard { get; }
        public IEnumerable<ITinyInfo> TinyAssignments { get; }
        public int CpldVersion1 { get; }
        public int CpldVersion2 { get; }
     }
 }

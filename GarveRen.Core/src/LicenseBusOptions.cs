/*
 * Plain flags for the bus features; each maps to one key bit.
 */
namespace GarveRen.Core
{
    public class LicenseBusOptions : ILicenseBusOptions
    {
        public bool FlexRay { get; set; }
        public bool CANFD { get; set; }
        public bool Ethernet { get; set; }
    }
}

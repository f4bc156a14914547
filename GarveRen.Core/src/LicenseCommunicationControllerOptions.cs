/*
 * Per-controller counts; the key stores each in 4 bits, so only values 0 to 15 come back.
 */
namespace GarveRen.Core
{
    public class LicenseCommunicationControllerOptions : ILicenseCommunicationControllerOptions
    {
        public uint FlexRay { get; set; }
        public uint FlexRaySelfSync { get; set; }
        public uint CAN { get; set; }
    }
}

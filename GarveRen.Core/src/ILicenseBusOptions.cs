namespace GarveRen.Core
{
    /// <summary>
    /// Bus capabilities are on/off flags, unlike the controller counts.
    /// </summary>
    public interface ILicenseBusOptions
    {
        bool FlexRay { get; set; }

        bool CANFD { get; set; }

        bool Ethernet { get; set; }
    }
}

namespace GarveRen.Core
{
    /// <summary>
    /// Counts of licensed controllers per type rather than flags; zero means none.
    /// </summary>
    public interface ILicenseCommunicationControllerOptions
    {
        uint FlexRay { get; set; }

        uint FlexRaySelfSync { get; set; }

        uint CAN { get; set; }
    }
}

namespace GarveRen.Core
{
    /// <summary>
    /// Each firmware feature is a separate flag; the model also has FirmwareOptionsEnabled gating
    /// the whole group.
    /// </summary>
    public interface ILicenseFirmwareOptions
    {
        bool Os { get; set; }

        bool Logging { get; set; }

        bool RemainingBusSimulation { get; set; }

        bool Gateway { get; set; }

        bool Analyzing { get; set; }

        bool Control { get; set; }

        bool Driver { get; set; }

        bool Xcp { get; set; }

        bool MCPU { get; set; }
    }
}

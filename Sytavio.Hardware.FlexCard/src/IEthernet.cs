using System.Net.NetworkInformation;

namespace Sytavio.Hardware.FlexCard
{
    /// <summary>
    /// Provides management of an ethernet communication controller.
    /// </summary>
    /// <remarks>
    /// MonitoringStart and MonitoringStop work per Cc, as in the FlexRay and CAN interfaces.
    /// </remarks>
    #pragma warning disable 1591
    public interface IEthernet
    {
        /// <summary>
        /// Starts monitoring of stored received packets, transmitted packets or status messages. 
        /// Starting of monitoring initializes the service data queue by deleting any old entries.
        /// </summary>
        /// <param name="cc">The monitor card to initialize. Available are CcA and CcB. CcBoth are not allowed.</param>
        /// <param name="mode"> Starts monitoring of stored received packets, transmitted packets with cycle counter values or status messages.</param>
        /// <param name="restartTimestamps">Indicates if timestamps should be also restarted.</param>
        /// <returns>Last error occured. 0 if success(<see cref="Errors.FlexCardError"/>).</returns>
        uint MonitoringStart(Cc cc, EthernetMonitoringMode mode, bool restartTimestamps);

        /// <summary>
        /// Stops the monitoring of received packets or status messages.
        /// </summary>
        /// <param name="cc">The controller to initialize. Available are CcA, CcB, and CcBoth.</param>
        /// <returns>Last error occured. 0 if success(<see cref="Errors.FlexCardError"/>).</returns>
        uint MonitoringStop(Cc cc);

        /// <summary>
        /// Set an ethernet cc configuration.
        /// </summary>
        /// <param name="cc">The channel to configure. Available are CcA and CcB. CcBoth is not allowed.</param>
        /// <param name="ethernetCcConfiguration">The ethernet configuration to set.</param>
        /// <returns>Last error occured. 0 if success(<see cref="Errors.FlexCardError"/>).</returns>
        uint SetCcConfiguration(Cc cc, EthernetCcConfiguration ethernetCcConfiguration);

        /// <summary>
        /// Set an ethernet filter configuration.
        /// </summary>
        /// <param name="cc">The channel to configure. Available are CcA and CcB. CcBoth is not allowed.</param>
        /// <param name="combinedFilter">Enable combined filtering.</param>
        /// <param name="filterConfiguration">The ethernet filter configuration to set.</param>
        /// <param name="reset">Indicates if the filter needs to be reset or not.</param>
        /// <returns>Last error occured. 0 if success(<see cref="Errors.FlexCardError"/>).</returns>
        /// <remarks>
        /// reset is passed together with the filter, so a call can replace the earlier filters
        /// rather than add to them.
        /// To disable the filter set the filter configuration on the base of an <see cref="EthernetFilterConfiguration"/> object but set all values of the object to "null".
        /// </remarks>
        uint SetFilterConfiguration(Cc cc, bool combinedFilter, EthernetFilterConfiguration filterConfiguration, bool reset);

        /// <summary>
        /// Transmits an Ethernet Frame within raw data to the network.
        /// </summary>
        /// <param name="cc">The cc to do this.</param>
        /// <param name="rawEthernetFrame">A byte array containing the raw data.</param>
        /// <returns>Last error occured. 0 if success(<see cref="Errors.FlexCardError"/>).</returns>
        uint Transmit(Cc cc, byte[] rawEthernetFrame);
    }
    #pragma warning restore
}

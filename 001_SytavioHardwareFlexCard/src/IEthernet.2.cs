namespace Sytavio.Hardware.FlexCard
{
	/// <summary>
	/// MonitoringStart and MonitoringStop work per Cc, as in the FlexRay and CAN interfaces.
	/// </summary>
	public interface IEthernet
	{
		uint MonitoringStart(Cc cc, EthernetMonitoringMode mode, bool restartTimestamps);

		uint MonitoringStop(Cc cc);

		uint SetCcConfiguration(Cc cc, EthernetCcConfiguration ethernetCcConfiguration);

		/// <summary>
		/// reset is passed together with the filter, so a call can replace the earlier filters
		/// rather than add to them.
		/// </summary>
		uint SetFilterConfiguration(Cc cc, bool combinedFilter, EthernetFilterConfiguration filterConfiguration, bool reset);

		uint Transmit(Cc cc, byte[] rawEthernetFrame);
	}
}

namespace Sytavio.Hardware.FlexCard
{
	/// <summary>
	/// The order sets the numeric value sent to the card. Do not reorder.
	/// </summary>
	public enum MonitoringModes
	{
		MonitoringNormal,
		MonitoringDebug,
		MonitoringDebugAsynchron,
		/// <summary>
		/// Monitoring from the very beginning i.e. from first accepted frame or symbol perspective even before the internal startup.
		/// </summary>
		MonitoringDebugAsynchronBeforeStartup
	}
}

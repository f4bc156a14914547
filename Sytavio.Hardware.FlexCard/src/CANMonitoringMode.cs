namespace Sytavio.Hardware.FlexCard
{
	/// <summary>
	/// How monitored CAN messages are stamped: by the hardware or by the software.
	/// </summary>
	public enum CANMonitoringMode
	{
		CANMonitoringModeHardwareTimeStamp,
		CANMonitoringModeSoftwareTimeStamp
	}
}

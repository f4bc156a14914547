/*
 * Holds the Ethernet monitoring modes; Passive, its only member, has the value 0.
 */
namespace Sytavio.Hardware.FlexCard
{
	public enum EthernetMonitoringMode
	{
		Passive
	}
}

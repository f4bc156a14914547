/*
 * Lists Ethernet link modes; numbering starts at 1, so zero names no mode.
 */
namespace Sytavio.Hardware.FlexCard
{
	public enum EthernetMode
	{
		Mode100BaseT1Master = 1,
		Mode100BaseT1Slave,
		Mode1000BaseT1Master,
		Mode1000BaseT1Slave,
		ModeAuto,
		Mode1000BaseTXFixed,
		Mode100BaseTXFixed,
		Mode10BaseTXFixed
	}
}

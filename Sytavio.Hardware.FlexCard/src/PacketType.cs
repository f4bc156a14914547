/*
 * Packet kinds numbered 1 to 14 from PacketTypeInfo, so zero is no defined type;
 * PacketInternal.Type holds one.
 */
namespace Sytavio.Hardware.FlexCard
{
	public enum PacketType
	{
		PacketTypeInfo = 1,
		PacketTypeFlexRay,
		PacketTypeError,
		PacketTypeStatus,
		PacketTypeTrigger,
		PacketTypeTxAcknowledge,
		PacketTypeNMVector,
		PacketTypeNotification,
		PacketTypeTriggerEx,
		PacketTypeCAN,
		PacketTypeCANError,
		PacketTypeCANFD,
		PacketTypeCANFDError,
		PacketTypeEthernet
	}
}

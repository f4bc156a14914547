/*
 * Memory block kinds, numbered from zero as String, Info, Packet, InfoV2 and InfoHwSw.
 */
namespace Sytavio.Hardware.FlexCard
{
	public enum MemoryType
	{
		MemoryTypeString = 0,
		MemoryTypeInfo,
		MemoryTypePacket,
		MemoryTypeInfoV2,
		MemoryTypeInfoHwSw
	}
}

/*
 * CAN FD operations that each take a Cc first: controller configuration, filter setup by id, and
 * transmission of a frame, each returning a uint.
 */
namespace Sytavio.Hardware.FlexCard
{
	public interface ICANFD
	{
		uint SetCcConfiguration(Cc cc, CANFDCcConfig cfg);

		uint SetFilterConfiguration(Cc cc, uint id, bool bExt, bool bCanFd, bool reset);

		uint Transmit(Cc cc, CANFDTxFrame frame);
	}
}

/*
 * CAN operations that each take a Cc first: configuration, numbered message buffers, a transmit
 * FIFO, monitoring start and stop, state queries and filters. Getters hand results back through
 * out parameters.
 */
namespace Sytavio.Hardware.FlexCard
{
	public interface IControllerAreaNetwork
	{
		uint SetCcConfiguration(Cc cc, CANCcConfig cfg);

		uint SetMessageBuffer(Cc cc, uint bufferNumber, CANBufCfg cfg, bool ignoreTxRqstLock);

		uint GetMessageBuffer(Cc cc, uint bufferNumber, out CANBufCfg cfg);

		uint SetTxFifoConfiguration(Cc cc, CANTxFifoConfig cfg);

		uint GetTxFifoConfiguration(Cc cc, out CANTxFifoConfig cfg);

		uint MonitoringStart(Cc cc, bool resetTimestamps, CANMonitoringMode mode);

		uint MonitoringStop(Cc cc);

		uint GetCcState(Cc cc, out CANCcState state);

		uint TxFifoReset(Cc cc, bool onlyCurrent);

		/// <summary>
		/// Sends through a numbered message buffer, while TxFifoTransmit goes through the FIFO with
		/// id, extended flag and dlc given per call.
		/// </summary>
		uint Transmit(Cc cc, uint bufferNumber, byte[] data, bool transmitNewData, bool ignoreTxRqstLock);

		uint TxFifoTransmit(Cc cc, uint id, bool ext, byte[] data, uint dlc);

		uint SetFilterConfiguration(Cc cc, uint id, bool bExt, bool reset);
	}
}

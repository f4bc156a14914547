/*
 * FlexRay operations that each take a Cc first: configuration from a CHI path, a CANdb path or an
 * FRCcConfig, message buffers, timers, monitoring, transceiver and register access, filters and
 * transmission. Many getters fill ref parameters rather than returning data, and every method
 * returns a uint.
 */
using System;

namespace Sytavio.Hardware.FlexCard
{
	public interface IFlexRay
	{
		/// <summary>
		/// bufferId is ref, so the call can write back a buffer id; ReconfigureMessageBuffer,
		/// GetMessageBuffer and Transmit take the id by value.
		/// </summary>
		uint ConfigureMessageBuffer(Cc cc, ref uint bufferId, MsgBufCfg cfg);

		uint ReconfigureMessageBuffer(Cc cc, uint bufferId, MsgBufCfg cfg);

		uint GetMessageBuffer(Cc cc, uint bufferId, out MsgBufCfg cfg);

		uint SetCcTimerConfig(Cc cc, CcTimerCfg cfg, bool enable);

		uint GetCcTimerConfig(Cc cc, ref CcTimerCfg cfg);

		/// <summary>
		/// The four bools switch timestamp restart, cycle start events, coldstart and wakeup
		/// separately from the chosen mode.
		/// </summary>
		uint MonitoringStart(
			Cc cc,
			MonitoringModes mode,
			bool restartTimestamps,
			bool enableCycleStartEvents,
			bool enableColdstart,
			bool enableWakeup);

		uint MonitoringStop(Cc cc);

		uint GetCcState(Cc cc, ref State state);

		uint SetTransceiverState(Cc cc, TransceiverState stateChA, TransceiverState stateChB);

		uint GetTransceiverState(Cc cc, ref TransceiverState stateChA, ref TransceiverState stateChB);

		uint SetCcRegister(Cc cc, uint address, uint value);

		uint GetCcRegister(Cc cc, uint address, ref uint value);

		uint SetCcConfigurationChi(Cc cc, string chiPath);

		uint SetCcConfigurationCANdb(Cc cc, string canDbPath);

		uint GetCcConfiguration(Cc cc, ref FRCcConfig cfg);

		uint SetCcConfiguration(Cc cc, FRCcConfig cfg);

		/// <summary>
		/// Takes no Cc, unlike the other methods here.
		/// </summary>
		uint SetMsgBufCfgMode(FRMsgBufCfgMode mode);

		uint ResetMessageBuffers(Cc cc);

		uint SetSoftwareAcceptanceFilter(Cc cc, Channel channel, uint[] data);

        /// <summary>
        /// Obsolete, so any call draws a compiler warning; the overload below takes the filter data
        /// without ref and without a separate size.
        /// </summary>
        [Obsolete("Not not use this method. This method will be removed in newer versions.")]
		uint SetHardwareAcceptanceFilter(Cc cc, Channel channel, ref uint[] data, uint size, bool reset);

		uint SetHardwareAcceptanceFilter(Cc cc, Channel channel, uint[] data, bool reset);

        /// <summary>
        /// Also obsolete; the overload below drops ref and size but keeps reject and reset.
        /// </summary>
        [Obsolete("Not not use this method. This method will be removed in newer versions.")]
        uint SetHardwareTransmitFilter(Cc cc, Channel channel, ref uint[] data, uint size, bool reject, bool reset);

		uint SetHardwareTransmitFilter(Cc cc, Channel channel, uint[] data, bool reject, bool reset);

		/// <summary>
		/// payload is an array of ushort while payloadLength is a byte, so the length cannot exceed
		/// 255.
		/// </summary>
		uint Transmit(Cc cc, uint bufferId, ushort[] payload, byte payloadLength);

		/// <summary>
		/// The result comes back through ref value, not the uint return.
		/// </summary>
		uint CalculateMacrotickOffset(Cc cc, CyclePos cyclePosition, uint slotId, ref uint value);

		uint TransmitSymbol(Cc cc, SymbolType type);
	}
}

/*
 * Declares the managed signatures of the fcBase driver calls, grouped by device, FlexRay,
 * self-sync, CAN, Ethernet and termination. fcbOpen yields the card handle that every other
 * fcb-prefixed call takes as its first argument, and fcbClose releases it. Structs go in by value,
 * results come back through ref or out, and pointers to native data arrive as IntPtr.
 */
using System;
using System.Runtime.InteropServices;

namespace Sytavio.Hardware.FlexCard.Native
{
	/// <summary>
	/// P/Invoke entry points of the fcBase driver library. Every call returns a driver status
	/// code, 0 for success, except fcGetErrorType.
	/// </summary>
	internal static class NativeMethods
	{
		/// <summary>
		/// The name has no extension, so the runtime loader looks for the platform's form of it,
		/// such as fcBase.dll on Windows.
		/// </summary>
		private const string Library = "fcBase";

		#region Device and general

		/// <summary>
		/// No CharSet or CallingConvention is given on any entry here, so string arguments go as
		/// ANSI copies and the platform's default calling convention applies.
		/// </summary>
		[DllImport(Library)]
		internal static extern uint fcbOpen(out IntPtr hFlexCard, uint flexCardId);

		[DllImport(Library)]
		internal static extern uint fcbClose(IntPtr hFlexCard);

		[DllImport(Library)]
		internal static extern uint SetGlobalConfig(string key, string value);

		/// <summary>
		/// A bool without MarshalAs is marshalled as a 4-byte Win32 BOOL; this holds for every bool
		/// and ref bool parameter in this class. The info pointer written back refers to native
		/// memory.
		/// </summary>
		[DllImport(Library)]
		internal static extern uint GetEnumFlexCardsV3(ref IntPtr info, bool getBusy);

		[DllImport(Library)]
		internal static extern uint fcFreeMemory(MemoryType type, IntPtr memory);

		/// <summary>
		/// The text comes back as a raw pointer rather than a string, so converting it to managed
		/// text is left to the caller.
		/// </summary>
		[DllImport(Library)]
		internal static extern uint fcGetErrorText(uint error, ref IntPtr text);

		[DllImport(Library)]
		internal static extern uint fcGetErrorCode(uint error);

		/// <summary>
		/// Unlike the other entries, this returns an ErrorType read from the enum's underlying
		/// integer, not a status code.
		/// </summary>
		[DllImport(Library)]
		internal static extern ErrorType fcGetErrorType(uint error);

		[DllImport(Library)]
		internal static extern uint fcbReceive(IntPtr hFlexCard, ref IntPtr packets);

		/// <summary>
		/// This struct, and every struct passed by value below, is copied into native memory for
		/// the duration of the call, so its field order and sizes must match what the driver
		/// expects.
		/// </summary>
		[DllImport(Library)]
		internal static extern uint fcbSetTrigger(IntPtr hFlexCard, TriggerConfigurationEx cfg);

		[DllImport(Library)]
		internal static extern uint fcbGetInfoFlexCard(IntPtr hFlexCard, ref IntPtr info);

		[DllImport(Library)]
		internal static extern uint fcbCheckVersion(IntPtr hFlexCard);

		[DllImport(Library)]
		internal static extern uint fcbSetUserDefinedCardId(IntPtr hFlexCard, uint userDefinedCardId);

		[DllImport(Library)]
		internal static extern uint fcbGetUserDefinedCardId(IntPtr hFlexCard, ref uint userDefinedCardId);

		[DllImport(Library)]
		internal static extern uint fcbReinitializeCcMessageBuffer(IntPtr hFlexCard, BusType busType, Cc cc);

		[DllImport(Library)]
		internal static extern uint fcbGetNumberCcs(IntPtr hFlexCard, NumberCC numberCc);

		[DllImport(Library)]
		internal static extern uint fcbSetContinueOnPacketOverflow(IntPtr hFlexCard, bool bcontinue);

		[DllImport(Library)]
		internal static extern uint fcbResetTimestamp(IntPtr hFlexCard);

		[DllImport(Library)]
		internal static extern uint fcbGetCurrentHighResTimeStamp(IntPtr hFlexCard, ref ulong timeStamp, ref ulong performanceCounter);

		[DllImport(Library)]
		internal static extern uint fcbSetEventHandleV2(IntPtr hFlexCard, Cc cc, IntPtr osEvent, NotificationType type);

		[DllImport(Library)]
		internal static extern uint fcbSetTimer(IntPtr hFlexCard, bool enable, uint timerInterval);

		[DllImport(Library)]
		internal static extern uint fcbNotificationPacket(IntPtr hFlexCard, bool enable, uint timerInterval);

		[DllImport(Library)]
		internal static extern uint fcbConfigureFlexCardTimeStamp(IntPtr hFlexCard, TimeStampCfgInternal cfg);

		[DllImport(Library)]
		internal static extern uint fcbSetReceiveBufferLevelNotification(IntPtr hFlexCard, bool enable, uint percentage);

		/// <summary>
		/// The whole collection struct goes in and comes back by reference. The number of slots in
		/// use is returned separately in numberOfTinySlots, and its byte type bounds that count at
		/// 255.
		/// </summary>
		[DllImport(Library)]
		internal static extern uint fcbGetTinyInfo(IntPtr hFlexCard, ref TinyInfoCollectionInternal tinyInfoCollection, ref byte numberOfTinySlots);

		#endregion

		#region Firmware

		[DllImport(Library)]
		internal static extern uint fcbFWGetImageInfo(IntPtr hFlexCard, uint index, ref FWInfoInternal info);

		[DllImport(Library)]
		internal static extern uint fcbFWSelectImage(IntPtr hFlexCard, uint index);

		#endregion

		#region FlexRay

		/// <summary>
		/// bufferId is ref, so its value goes in and the driver can write back the ID of the buffer
		/// it creates; the self-sync variant uses the same pattern.
		/// </summary>
		[DllImport(Library)]
		internal static extern uint fcbFRConfigureMessageBuffer(IntPtr hFlexCard, Cc cc, ref uint bufferId, MsgBufCfgInternal cfg);

		[DllImport(Library)]
		internal static extern uint fcbFRReconfigureMessageBuffer(IntPtr hFlexCard, Cc cc, uint bufferId, MsgBufCfgInternal cfg);

		/// <summary>
		/// The driver sets Type in cfg, and that Type decides which view of the union a caller
		/// reads, as SelfSyncDevice.GetCcMessageBuffer does.
		/// </summary>
		[DllImport(Library)]
		internal static extern uint fcbFRGetMessageBuffer(IntPtr hFlexCard, Cc cc, uint bufferId, ref MsgBufCfgInternal cfg);

		/// <summary>
		/// CcTimerCfgInternal is a single uint of packed bits, so it crosses the call as one 32-bit
		/// value.
		/// </summary>
		[DllImport(Library)]
		internal static extern uint fcbFRSetCcTimerConfig(IntPtr hFlexCard, Cc cc, CcTimerCfgInternal cfg, bool enable);

		[DllImport(Library)]
		internal static extern uint fcbFRGetCcTimerConfig(IntPtr hFlexCard, Cc cc, ref CcTimerCfgInternal cfg);

		[DllImport(Library)]
		internal static extern uint fcbFRMonitoringStart(IntPtr hFlexCard, Cc cc, MonitoringModes mode, bool restartTimestamps, bool enableCycleStartEvents, bool enableColdstart, bool enableWakeup);

		[DllImport(Library)]
		internal static extern uint fcbFRMonitoringStop(IntPtr hFlexCard, Cc cc);

		[DllImport(Library)]
		internal static extern uint fcbFRGetCcState(IntPtr hFlexCard, Cc cc, ref State state);

		[DllImport(Library)]
		internal static extern uint fcbFRSetTransceiverState(IntPtr hFlexCard, Cc cc, TransceiverState stateChA, TransceiverState stateChB);

		[DllImport(Library)]
		internal static extern uint fcbFRGetTransceiverState(IntPtr hFlexCard, Cc cc, ref TransceiverState stateChA, ref TransceiverState stateChB);

		[DllImport(Library)]
		internal static extern uint fcbFRSetCcRegister(IntPtr hFlexCard, Cc cc, uint address, uint value);

		[DllImport(Library)]
		internal static extern uint fcbFRGetCcRegister(IntPtr hFlexCard, Cc cc, uint address, ref uint value);

		[DllImport(Library)]
		internal static extern uint fcbFRSetCcConfigurationChi(IntPtr hFlexCard, Cc cc, string chiPath);

		[DllImport(Library)]
		internal static extern uint fcbFRSetCcConfigurationCANdb(IntPtr hFlexCard, Cc cc, string canDbPath);

		[DllImport(Library)]
		internal static extern uint fcbFRGetCcConfiguration(IntPtr hFlexCard, Cc cc, ref FRCcConfig cfg);

		[DllImport(Library)]
		internal static extern uint fcbFRSetCcConfiguration(IntPtr hFlexCard, Cc cc, FRCcConfig cfg);

		[DllImport(Library)]
		internal static extern uint fcbFRSetMsgBufCfgMode(IntPtr hFlexCard, FRMsgBufCfgMode mode);

		[DllImport(Library)]
		internal static extern uint fcbFRResetMessageBuffers(IntPtr hFlexCard, Cc cc);

		/// <summary>
		/// The uint array is passed as a pointer to its first element, so its length reaches the
		/// driver only through size; the two hardware filter calls below work the same way.
		/// </summary>
		[DllImport(Library)]
		internal static extern uint fcbFRSetSoftwareAcceptanceFilter(IntPtr hFlexCard, Cc cc, Channel channel, uint[] data, uint size);

		[DllImport(Library)]
		internal static extern uint fcbFRSetHardwareAcceptanceFilter(IntPtr hFlexCard, Cc cc, Channel channel, uint[] data, uint size, bool reset);

		[DllImport(Library)]
		internal static extern uint fcbFRSetHardwareTransmitFilter(IntPtr hFlexCard, Cc cc, Channel channel, uint[] data, uint size, bool reject, bool reset);

		/// <summary>
		/// payloadLength counts 16-bit words of the ushort array, and its byte type caps a payload
		/// at 255 words.
		/// </summary>
		[DllImport(Library)]
		internal static extern uint fcbFRTransmit(IntPtr hFlexCard, Cc cc, uint bufferId, ushort[] payload, byte payloadLength);

		[DllImport(Library)]
		internal static extern uint fcbFRCalculateMacrotickOffset(IntPtr hFlexCard, Cc cc, CyclePos cyclePosition, uint slotId, ref uint value);

		[DllImport(Library)]
		internal static extern uint fcbFRTransmitSymbol(IntPtr hFlexCard, Cc cc, SymbolType type);

		#endregion

		#region FlexRay self-sync

		/// <summary>
		/// There is no Cc argument here; the handle alone selects the self-sync controller.
		/// </summary>
		[DllImport(Library)]
		internal static extern uint fcbFRSelfSyncConfigureMessageBuffer(IntPtr hFlexCard, ref uint bufferId, MsgBufCfgInternal cfg);

		[DllImport(Library)]
		internal static extern uint fcbFRSelfSyncReconfigureMessageBuffer(IntPtr hFlexCard, uint bufferId, MsgBufCfgInternal cfg);

		[DllImport(Library)]
		internal static extern uint fcbFRSelfSyncGetCcMessageBuffer(IntPtr hFlexCard, uint bufferId, ref MsgBufCfgInternal cfg);

		[DllImport(Library)]
		internal static extern uint fcbFRSelfSyncReinitializeCcMessageBuffer(IntPtr hFlexCard);

		[DllImport(Library)]
		internal static extern uint fcbFRSelfSyncResetCcMessageBuffer(IntPtr hFlexCard);

		[DllImport(Library)]
		internal static extern uint fcbFRSelfSyncTransmit(IntPtr hFlexCard, uint bufferId, ushort[] payload, byte payloadLength);

		#endregion

		#region CAN and CAN FD

		[DllImport(Library)]
		internal static extern uint fcbCANSetCcConfiguration(IntPtr hFlexCard, Cc cc, CANCcConfigInternal cfg);

		/// <summary>
		/// cfg goes in by value here, while fcbCANGetMessageBuffer returns it through out, so C#
		/// does not require the caller's struct to be set before the get call.
		/// </summary>
		[DllImport(Library)]
		internal static extern uint fcbCANSetMessageBuffer(IntPtr hFlexCard, Cc cc, uint bufferNumber, CANBufCfgInternal cfg, bool ignoreTxRqstLock);

		[DllImport(Library)]
		internal static extern uint fcbCANGetMessageBuffer(IntPtr hFlexCard, Cc cc, uint bufferNumber, out CANBufCfgInternal cfg);

		[DllImport(Library)]
		internal static extern uint fcbCANSetTxFifoConfiguration(IntPtr hFlexCard, Cc cc, CANTxFifoConfigInternal cfg);

		[DllImport(Library)]
		internal static extern uint fcbCANGetTxFifoConfiguration(IntPtr hFlexCard, Cc cc, ref CANTxFifoConfigInternal cfg);

		[DllImport(Library)]
		internal static extern uint fcbCANMonitoringStart(IntPtr hFlexCard, Cc cc, bool resetTimestamps, CANMonitoringMode mode);

		[DllImport(Library)]
		internal static extern uint fcbCANMonitoringStop(IntPtr hFlexCard, Cc cc);

		[DllImport(Library)]
		internal static extern uint fcbCANGetCcState(IntPtr hFlexCard, Cc cc, out CANCcState state);

		[DllImport(Library)]
		internal static extern uint fcbCANTxFifoReset(IntPtr hFlexCard, Cc cc, bool onlyCurrent);

		[DllImport(Library)]
		internal static extern uint fcbCANTransmit(IntPtr hFlexCard, Cc cc, uint bufferNumber, byte[] data, bool transmitNewData, bool ignoreTxRqstLock);

		[DllImport(Library)]
		internal static extern uint fcbCANTxFifoTransmit(IntPtr hFlexCard, Cc cc, uint id, bool ext, byte[] data, uint dlc);

		[DllImport(Library)]
		internal static extern uint fcbCANSetFilterConfiguration(IntPtr hFlexCard, Cc cc, uint id, bool bExt, bool bCanFd, bool reset);

		[DllImport(Library)]
		internal static extern uint fcbCANFDSetCcConfiguration(IntPtr hFlexCard, Cc cc, CANFDCcConfigInternal cfg);

		/// <summary>
		/// The frame is passed by reference, unlike the configuration structs in this region, which
		/// are passed by value.
		/// </summary>
		[DllImport(Library)]
		internal static extern uint fcbCANFDTransmit(IntPtr hFlexCard, Cc cc, ref CANFDTxFrameInternal frame);

		#endregion

		#region Ethernet

		[DllImport(Library)]
		internal static extern uint fcbEthMonitoringStart(IntPtr hFlexCard, Cc cc, EthernetMonitoringMode mode, bool restartTimestamps);

		[DllImport(Library)]
		internal static extern uint fcbEthMonitoringStop(IntPtr hFlexCard, Cc cc);

		/// <summary>
		/// The struct carries only an IntPtr to the VLAN tags, so the tags themselves are not
		/// copied, and their memory must stay allocated until this call returns.
		/// </summary>
		[DllImport(Library)]
		internal static extern uint fcbEthSetCcConfiguration(IntPtr hFlexCard, Cc cc, EthernetCcConfigurationInternal cfg);

		/// <summary>
		/// The byte arrays inside this struct are marshalled inline as six bytes each, which makes
		/// the struct non-blittable, so it is copied field by field instead of being pinned.
		/// </summary>
		[DllImport(Library)]
		internal static extern uint fcbEthSetFilterConfiguration(IntPtr hFlexCard, Cc cc, bool combinedFilter, EthernetFilterConfigInternal cfg, bool reset);

		/// <summary>
		/// length is a ushort, so no frame longer than 65535 bytes can be described.
		/// </summary>
		[DllImport(Library)]
		internal static extern uint fcbEthTransmit(IntPtr hFlexCard, Cc cc, byte[] frame, ushort length);

		#endregion

		#region Termination

		/// <summary>
		/// busChannel and busType select a channel across the whole card, while the Cc variants
		/// below select it through a controller and its Channel.
		/// </summary>
		[DllImport(Library)]
		internal static extern uint fcbSetBusTermination(IntPtr hFlexCard, BusChannel busChannel, BusType busType, bool termination);

		/// <summary>
		/// termination is marshalled as a 4-byte BOOL in both directions.
		/// </summary>
		[DllImport(Library)]
		internal static extern uint fcbGetBusTermination(IntPtr hFlexCard, BusChannel busChannel, BusType busType, ref bool termination);

		[DllImport(Library)]
		internal static extern uint fcbSetBusTerminationCc(IntPtr hFlexCard, BusType busType, Cc cc, Channel channel, bool termination);

		[DllImport(Library)]
		internal static extern uint fcbGetBusTerminationCc(IntPtr hFlexCard, BusType busType, Cc cc, Channel channel, ref bool termination);

		#endregion
	}
}

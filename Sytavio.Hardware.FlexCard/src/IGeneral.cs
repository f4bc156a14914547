using System.Collections.Generic;
using System.Threading;

namespace Sytavio.Hardware.FlexCard
{
	/// <summary>
	/// Card-wide operations. Every method returns a uint status code.
	/// </summary>
	public interface IGeneral
	{
		uint SetTrigger(TriggerConfigurationEx cfg);

		uint GetInfoFlexCard(out Info infoHwSw);

		/// <summary>
		/// The list is passed by ref, so the callee may replace the instance, not only add to it.
		/// </summary>
		uint Receive(ref List<PacketBase> packetList);

		uint CheckVersion();

		uint SetUserDefinedCardId(uint userDefinedCardId);

		uint GetUserDefinedCardId(ref uint userDefinedCardId);

		uint ReinitializeCcMessageBuffer(BusType busType, Cc cc);

		/// <summary>
		/// numberCc is passed by value, so nothing comes back through it.
		/// </summary>
		uint GetNumberCcs(NumberCC numberCc);

		/// <summary>
		/// If set , the function SetTrigger() will be aborted if TriggerOutOnPulse is set and one of the under-runs below occurs :
		/// Trigger Level ( ErrStretcherBufLeveLow( 256 ) or ErrStretcherBufLeveHigh( 512 )), 
		/// Stretcher Full ( ErrStretcherFull( 128 ) ) ,
		/// Data-Transfer ( ErrTransferToPC( 64 ) ) . 
		/// Warning :It is strongly recommended to do not use this flag, due to risk for packet overflow.
		/// If  this flag is not set,  the under-runs of the described  buffers/states may occur within the packet buffer in form of  error packets( SlotBoundaryViolation).
		/// Can be bypassed for Sw version < 6.2.0	
		/// </summary>
		uint SetContinueOnPacketOverflow(bool bcontinue);

		/// <summary>
		/// It tries to reset the FlexCard timestamps, to metry /restart the timestamp source.
		/// It is valid for FlexCard PXIe / PCIe / fcFL3X_Device_L_2SOC_0X0X
		/// For FlexCard PMC/ FlexXcon, the reset takes place during stop monitoring
		/// Using ifc_StartMonitoring() directly after a ifc_StopMonitoring() will return an error.
		/// For PXIe / PCIe / fcFL3X_Device_L_2SOC_0X0X, it is immediately synchronized , for more details with Backplane and Trigger stretcher.
		/// For device with 3-Level-Software  (fcFL3X_Device_L_2SOC_0X0X), After such an action
		/// (policy for timestamp synchronization is set to fcFL3X_TS_SYNC_BP_LOCAL) this reset function should be issued periodically to keep timestamps synchronic.
		/// </summary>
		uint ResetTimestamp();
		/// <summary>
		/// Use timestamp of SWAPI independent of HW-Packet-Time
		/// </summary>
		uint GetTimestamp(ref ulong timeStamp, ref ulong performanceCounter);

		/// <summary>
		/// The handle is signalled for the given NotificationType. The values of the Cc-specific
		/// types overlap with FR aliases.
		/// </summary>
		uint SetEvent(Cc cc, EventWaitHandle eventHandle, NotificationType type);

		uint SetTimer(bool enable, uint timerInterval);

        uint NotificationPacket(bool enable, uint timerInterval);

        uint ConfigureFlexCardTimeStamp(TimeStampCfg cfg);

        /// <summary>
        /// percentage gives the fill level of the receive buffer that raises
        /// NotificationTypeReceiveBufferLevel.
        /// </summary>
        uint SetReceiveBufferLevelNotification(bool enable, uint percentage);

        /// <summary>
        /// numberOfTinySlots is a byte, so at most 255 slots. That matches the fixed 255-entry
        /// native array.
        /// </summary>
        uint GetTinyInfo(out TinyInfoCollection tinyInfoCollection, out byte numberOfTinySlots);
	}
}

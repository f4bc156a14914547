/*
 * Trigger conditions as bit flags that can be OR-ed; every member but TriggerOutOnErrorAll is a
 * single bit.
 */
namespace Sytavio.Hardware.FlexCard
{
	/// <summary>
	/// The uint base lets 0x80000000 and 0xFFE00000 fit; an int base would reject them without
	/// unchecked casts.
	/// </summary>
	public enum TriggerConditionEx : uint
	{
		TriggerIn = 2u,
		TriggerOutOnPulse = 4u,
		TriggerInOnSWPulse = 8u,
		TriggerInOnSWTimer = 0x10u,
		/// <summary>
		/// Bit 0x20 is skipped here, and 0x800 to 0x4000 stay unused before
		/// TriggerOutOnTimeStampChanged.
		/// </summary>
		TriggerOutOnCycle = 0x40u,
		TriggerOutOnSlotChA = 0x80u,
		TriggerOutOnSlotChB = 0x100u,
		TriggerOutOnSlotInCycleChA = 0x200u,
		TriggerOutOnSlotInCycleChB = 0x400u,
		TriggerOutOnTimeStampChanged = 0x8000u,
		TriggerOutOnCycleStart = 0x10000u,
		TriggerOutOnErrorDetected = 0x20000u,
		TriggerOutOnStartupCompleted = 0x40000u,
		TriggerOutOnStartDynamicSegment = 0x80000u,
		TriggerOutOnErrorSFBM = 0x100000u,
		TriggerOutOnErrorSFO = 0x200000u,
		TriggerOutOnErrorCCF = 0x400000u,
		TriggerOutOnErrorSBVA = 0x800000u,
		TriggerOutOnErrorPERR = 0x1000000u,
		TriggerOutOnErrorEDA = 0x2000000u,
		TriggerOutOnErrorLTVA = 0x4000000u,
		TriggerOutOnErrorTABA = 0x8000000u,
		TriggerOutOnErrorEDB = 0x10000000u,
		TriggerOutOnErrorLTVB = 0x20000000u,
		TriggerOutOnErrorTABB = 0x40000000u,
		TriggerOutOnErrorSBVB = 0x80000000u,
		/// <summary>
		/// Sets bits 21 to 31, the same bits as TriggerOutOnErrorSFO through TriggerOutOnErrorSBVB
		/// OR-ed together.
		/// </summary>
		TriggerOutOnErrorAll = 0xFFE00000u
	}
}

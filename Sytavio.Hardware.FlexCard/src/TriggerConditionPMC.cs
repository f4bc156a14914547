/*
 * Single-bit trigger conditions with none as zero; the bits differ from TriggerConditionEx, e.g.
 * pulse output is 0x1000 here but 4 there.
 */
namespace Sytavio.Hardware.FlexCard
{
	public enum TriggerConditionPMC
	{
		TriggerPMCNone = 0,
		TriggerPMCIn = 0x100,
		TriggerPMCOutOnPulse = 0x1000,
		TriggerPMCOutOnTimeStampChanged = 0x2000,
		TriggerPMCOutOnErrorDetected = 0x10000,
		TriggerPMCOutOnStartupCompleted = 0x20000,
		TriggerPMCOutOnCycleStart = 0x100000
	}
}

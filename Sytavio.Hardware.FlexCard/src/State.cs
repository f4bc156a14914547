/*
 * States read by IFlexRay.GetCcState, from StateUnknown at 0 to StateMonitorMode at 8.
 */
namespace Sytavio.Hardware.FlexCard
{
	public enum State
	{
		StateUnknown,
		StateConfig,
		StateNormalActive,
		StateNormalPassive,
		StateHalt,
		StateReady,
		StateStartup,
		StateWakeup,
		StateMonitorMode
	}
}

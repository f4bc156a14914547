/*
 * Status kinds held in StatusPacketInternal.Flag; StatusNone is 0 and the seven others run 1 to 7.
 */
namespace Sytavio.Hardware.FlexCard
{
	public enum StatusPacketFlag
	{
		StatusNone = 0,
		StatusWakeupStatus,
		StatusCollisionAvoidanceSymbol,
		StatusStartupCompletedSuccessfully,
		StatusWakeupPatternChannelA,
		StatusWakeupPatternChannelB,
		StatusMTSReceivedonChannelA,
		StatusMTSReceivedonChannelB
	}
}

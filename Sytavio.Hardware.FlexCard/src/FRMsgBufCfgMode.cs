/*
 * Message buffer configuration mode bits: 1, 2 and 4 combine, All and Expert both equal their
 * union 7, and None and Normal share zero.
 */
namespace Sytavio.Hardware.FlexCard
{
	public enum FRMsgBufCfgMode
	{
		FRMsgBufCfgModeNone = 0,
		FRMsgBufCfgModeNormal = 0,
		FRMsgBufCfgModeUnequalStaticPayloadLength = 1,
		FRMsgBufCfgModeReconfigurationDuringMonitoring = 2,
		FRMsgBufCfgModeCycleMultiplexInStartupSyncFrame = 4,
		FRMsgBufCfgModeAll = 7,
		FRMsgBufCfgModeExpert = 7
	}
}

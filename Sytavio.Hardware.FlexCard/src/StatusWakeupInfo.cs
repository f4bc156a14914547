/*
 * Serializable wrapper around one WakeupStatus, embedded inline in StatusPacketInternal.
 */
using System;

namespace Sytavio.Hardware.FlexCard
{
	[Serializable]
	public struct StatusWakeupInfo
	{
		public WakeupStatus WakeupStatus;
	}
}

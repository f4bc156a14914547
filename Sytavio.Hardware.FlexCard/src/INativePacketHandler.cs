/*
 * Builds a managed list of PacketBase objects from a native pointer; visible only inside this
 * assembly.
 */
using System;
using System.Collections.Generic;

namespace Sytavio.Hardware.FlexCard
{
	internal interface INativePacketHandler
	{
		List<PacketBase> GetPacketList(IntPtr pointer);
	}
}

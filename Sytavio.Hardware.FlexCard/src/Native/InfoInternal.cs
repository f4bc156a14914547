/*
 * Native card info holding both card ids, the software and hardware info structs inline, BusyBf
 * and a Next pointer.
 */
using System;

namespace Sytavio.Hardware.FlexCard.Native
{
	internal struct InfoInternal
	{
		internal uint FlexCardId;

		internal uint UserDefinedCardId;

		internal InfoSwInternal InfoSoftware;

		internal InfoHwInternal InfoHardware;

		internal uint BusyBf;

		internal IntPtr Next;

		internal uint Reserved0;

		internal uint Reserved1;
	}
}

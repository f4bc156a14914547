using System;
using System.Runtime.InteropServices;

namespace Sytavio.Hardware.FlexCard.Native
{
	/// <summary>
	/// VLANs points to NumberOfVLANs 16-bit tags in unmanaged memory that the constructor
	/// allocates; the caller frees it with Marshal.FreeHGlobal after the native call.
	/// </summary>
	internal struct EthernetCcConfigurationInternal
	{
		internal EthernetCcConfigurationInternal(EthernetCcConfiguration cfg)
		{
			Mode = cfg.Mode;
			PhysicalAddress = new byte[6];
			if (cfg.PhysicalAddress != null)
			{
				var address = cfg.PhysicalAddress.GetAddressBytes();
				Array.Copy(address, PhysicalAddress, Math.Min(address.Length, PhysicalAddress.Length));
			}
			// At most 10 tags are passed on, the rest is cut off.
			var tags = cfg.VLANsTags ?? new short[0];
			NumberOfVLANs = (uint)Math.Min(tags.Length, 10);
			VLANs = IntPtr.Zero;
			if (NumberOfVLANs > 0)
			{
				VLANs = Marshal.AllocHGlobal((int)NumberOfVLANs * sizeof(short));
				Marshal.Copy(tags, 0, VLANs, (int)NumberOfVLANs);
			}
			PromiscuousMode = cfg.PromiscuousMode ? 1u : 0u;
		}

		internal EthernetMode Mode;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		internal byte[] PhysicalAddress;

		internal uint NumberOfVLANs;

		internal IntPtr VLANs;

		internal uint PromiscuousMode;
	}
}

/*
 * Flattens an EthernetFilterConfiguration into the fixed layout that fcbEthSetFilterConfiguration
 * takes. Each optional field becomes a fixed-size value, zero when absent, and a bit in EnableBf
 * records whether the field was given. ToBytes and ToUInt32 turn null addresses into zeros.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;

namespace Sytavio.Hardware.FlexCard.Native
{
	/// <summary>
	/// EnableBf has one bit per filter field, in field order from bit 0 (source address) to bit 7
	/// (source port); a field whose bit is clear is not filtered on. IPv4 addresses keep network
	/// byte order in memory.
	/// </summary>
	internal struct EthernetFilterConfigInternal
	{
		internal EthernetFilterConfigInternal(EthernetFilterConfiguration cfg)
		{
			// Assigned first so that the SetValue calls below, which take EnableBf as input, start
			// from all bits clear.
			EnableBf = 0;
			SourcePhysicalAddress = ToBytes(cfg.SourcePhysicalAddress);
			DestinationPhysicalAddress = ToBytes(cfg.DestinationPhysicalAddress);
			VlanId = cfg.VlanId ?? 0;
			EtherType = cfg.EtherType ?? 0;
			DestinationIpv4Address = ToUInt32(cfg.DestinationIpv4Address);
			SourceIpv4Address = ToUInt32(cfg.SourceIpv4Address);
			DestinationPort = cfg.DestinationPort ?? 0;
			SourcePort = cfg.SourcePort ?? 0;
			// The bits follow presence, not value: a SourcePort set to 0 still sets bit 7, while
			// an unset one also stores 0 but leaves the bit clear.
			EnableBf = Bitfield.SetValue(EnableBf, 0, cfg.SourcePhysicalAddress != null);
			EnableBf = Bitfield.SetValue(EnableBf, 1, cfg.DestinationPhysicalAddress != null);
			EnableBf = Bitfield.SetValue(EnableBf, 2, cfg.VlanId.HasValue);
			EnableBf = Bitfield.SetValue(EnableBf, 3, cfg.EtherType.HasValue);
			EnableBf = Bitfield.SetValue(EnableBf, 4, cfg.DestinationIpv4Address != null);
			EnableBf = Bitfield.SetValue(EnableBf, 5, cfg.SourceIpv4Address != null);
			EnableBf = Bitfield.SetValue(EnableBf, 6, cfg.DestinationPort.HasValue);
			EnableBf = Bitfield.SetValue(EnableBf, 7, cfg.SourcePort.HasValue);
		}

		internal uint EnableBf;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		internal byte[] SourcePhysicalAddress;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		internal byte[] DestinationPhysicalAddress;

		internal ushort VlanId;

		internal ushort EtherType;

		internal uint DestinationIpv4Address;

		internal uint SourceIpv4Address;

		internal ushort DestinationPort;

		internal ushort SourcePort;

		private static byte[] ToBytes(PhysicalAddress address)
		{
			// Always six bytes, as ByValArray with SizeConst 6 requires; shorter addresses are
			// zero-padded and longer ones are cut to their first six bytes.
			var bytes = new byte[6];
			if (address != null)
			{
				var addressBytes = address.GetAddressBytes();
				Array.Copy(addressBytes, bytes, Math.Min(addressBytes.Length, bytes.Length));
			}
			return bytes;
		}

		private static uint ToUInt32(IPAddress address)
		{
			return address == null ? 0 : BitConverter.ToUInt32(address.GetAddressBytes(), 0);
		}
	}
}

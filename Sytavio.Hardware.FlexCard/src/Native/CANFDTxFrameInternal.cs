using System;
using System.Runtime.InteropServices;

namespace Sytavio.Hardware.FlexCard.Native
{
	/// <summary>
	/// DLC is the coded CAN FD length (0-15). Bf holds the extended id flag in bit 0, Tx
	/// acknowledge in bit 1, FD format in bit 2 and bit rate switching in bit 3.
	/// </summary>
	internal struct CANFDTxFrameInternal
	{
		internal CANFDTxFrameInternal(CANFDTxFrame frame)
		{
			ID = frame.ID;
			// The frame gives the length in bytes; the driver takes the coded DLC.
			DLC = FlexCardCommonHelper.ConvertRealCanFdLengthToCodedDlc(frame.DLC);
			Bf = Bitfield.SetValue(0, 0, frame.EnableIDExtended);
			Bf = Bitfield.SetValue(Bf, 1, frame.EnableTxAcknowledge);
			Bf = Bitfield.SetValue(Bf, 2, frame.EnableCanFdFormat);
			Bf = Bitfield.SetValue(Bf, 3, frame.EnableCanFdBitrateSwitch);
			Data = new byte[64];
			if (frame.Data != null)
			{
				Array.Copy(frame.Data, Data, Math.Min(frame.Data.Length, Data.Length));
			}
		}

		internal uint ID;

		internal uint DLC;

		internal uint Bf;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
		internal byte[] Data;
	}
}

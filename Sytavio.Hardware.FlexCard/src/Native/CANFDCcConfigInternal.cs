namespace Sytavio.Hardware.FlexCard.Native
{
	/// <summary>
	/// Bf holds CAN FD operation in bit 0, bit rate switching in bit 1 and automatic
	/// retransmission in bit 2.
	/// </summary>
	internal struct CANFDCcConfigInternal
	{
		internal CANFDCcConfigInternal(CANFDCcConfig cfg)
		{
			NominalBitTime = new CANCcBitTimeInternal(cfg.NominalBitTime);
			DataBitTime = new CANCcBitTimeInternal(cfg.DataBitTime);
			FrameFormat = cfg.FrameFormat;
			Bf = Bitfield.SetValue(0, 0, cfg.EnableCANFDOperation);
			Bf = Bitfield.SetValue(Bf, 1, cfg.EnableCANFDBitRateSwitch);
			Bf = Bitfield.SetValue(Bf, 2, cfg.EnableAutomaticRetransmission);
		}

		internal CANCcBitTimeInternal NominalBitTime;

		internal CANCcBitTimeInternal DataBitTime;

		internal CANFDFrameFormat FrameFormat;

		internal uint Bf;
	}
}

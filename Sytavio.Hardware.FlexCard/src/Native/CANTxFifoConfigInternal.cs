namespace Sytavio.Hardware.FlexCard.Native
{
	/// <summary>
	/// Bf holds the retransmission flag in bit 0 and the Tx acknowledge flag in bit 1.
	/// </summary>
	internal struct CANTxFifoConfigInternal
	{
		internal CANTxFifoConfigInternal(CANTxFifoConfig cfg)
		{
			BufferNumber = cfg.BufferNumber;
			TimerInterval = cfg.TimerInterval;
			Bf = Bitfield.SetValue(0, 0, cfg.EnableRetransmission);
			Bf = Bitfield.SetValue(Bf, 1, cfg.EnableTxAcknowledge);
		}

		internal uint BufferNumber;

		internal uint TimerInterval;

		internal uint Bf;
	}
}

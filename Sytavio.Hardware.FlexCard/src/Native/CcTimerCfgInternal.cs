namespace Sytavio.Hardware.FlexCard.Native
{
	/// <summary>
	/// Bf holds continuous mode in bit 0, the cycle counter filter in bits 1-7 and the macrotick
	/// offset in bits 8-21.
	/// </summary>
	internal struct CcTimerCfgInternal
	{
		internal CcTimerCfgInternal(CcTimerCfg cfg)
		{
			Bf = Bitfield.SetValue(0, 0, cfg.ContinuousMode);
			Bf = Bitfield.SetValue(Bf, 1, 7, cfg.CycleCounterFilter);
			Bf = Bitfield.SetValue(Bf, 8, 14, cfg.MacrotickOffset);
		}

		internal uint Bf;
	}
}

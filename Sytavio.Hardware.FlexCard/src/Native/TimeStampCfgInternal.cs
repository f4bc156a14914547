namespace Sytavio.Hardware.FlexCard.Native
{
	/// <summary>
	/// Timestamp behavior as the driver takes it.
	/// </summary>
	internal struct TimeStampCfgInternal
	{
		internal TimeStampCfgInternal(TimeStampCfg cfg)
		{
			Mode = cfg.Mode;
		}

		internal TimeStampSourceMode Mode;
	}
}

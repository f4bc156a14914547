namespace Sytavio.Hardware.FlexCard
{
	/// <summary>
	/// Bit rate presets in kbit/s. CANCcBitTime turns each one into prescaler, jump width and
	/// segments.
	/// </summary>
	public enum CanFdSampleBaudRate
	{
		BR33_3,
		BR50,
		BR62_5,
		BR83_3,
		BR100,
		BR125,
		BR250,
		BR500,
		BR666_7,
		BR800,
		BR1000,
		BR2000,
		BR4000,
		BR5000
	}
}

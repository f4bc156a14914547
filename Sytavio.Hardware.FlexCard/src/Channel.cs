namespace Sytavio.Hardware.FlexCard
{
	/// <summary>
	/// FlexRay channel as the driver codes it: A is 1, B is 2, and both together are 3.
	/// ChannelNone is 0.
	/// </summary>
	public enum Channel
	{
		ChannelNone,
		ChannelA,
		ChannelB,
		ChannelAB
	}
}

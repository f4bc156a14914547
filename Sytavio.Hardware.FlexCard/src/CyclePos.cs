namespace Sytavio.Hardware.FlexCard
{
	/// <summary>
	/// Reference point of a macrotick offset: the start of a static slot or the start of the
	/// dynamic segment.
	/// </summary>
	public enum CyclePos
	{
		CyclePosSlotStart,
		CyclePosDynStart
	}
}

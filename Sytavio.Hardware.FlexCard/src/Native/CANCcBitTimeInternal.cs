namespace Sytavio.Hardware.FlexCard.Native
{
	/// <summary>
	/// One bit time of a CAN FD controller, in the same units as CANCcBitTime.
	/// </summary>
	internal struct CANCcBitTimeInternal
	{
		internal CANCcBitTimeInternal(CANCcBitTime bitTime)
		{
			BaudRatePrescaler = bitTime.BaudRatePrescaler;
			SynchronizationJumpWidth = bitTime.SynchronizationJumpWidth;
			TimeSegment1 = bitTime.TimeSegment1;
			TimeSegment2 = bitTime.TimeSegment2;
		}

		internal ushort BaudRatePrescaler;

		internal ushort SynchronizationJumpWidth;

		internal ushort TimeSegment1;

		internal ushort TimeSegment2;
	}
}

/*
 * Copies a CAN controller's bit timing field by field into this layout.
 */
namespace Sytavio.Hardware.FlexCard.Native
{
	/// <summary>
	/// Bit timing of a CAN controller. EnableAutomaticRetransmission is 1 for enabled.
	/// </summary>
	internal struct CANCcConfigInternal
	{
		internal CANCcConfigInternal(CANCcConfig cfg)
		{
			BaudRatePrescaler = cfg.BaudRatePrescaler;
			SynchronizationJumpWidth = cfg.SynchronizationJumpWidth;
			TimeSegment1 = cfg.TimeSegment1;
			TimeSegment2 = cfg.TimeSegment2;
			// The flag becomes a whole 32-bit word, 1 or 0, not a packed bit.
			EnableAutomaticRetransmission = cfg.EnableAutomaticRetransmission ? 1u : 0u;
		}

		internal ushort BaudRatePrescaler;

		internal ushort SynchronizationJumpWidth;

		internal ushort TimeSegment1;

		internal ushort TimeSegment2;

		internal uint EnableAutomaticRetransmission;
	}
}

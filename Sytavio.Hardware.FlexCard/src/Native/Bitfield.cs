namespace Sytavio.Hardware.FlexCard.Native
{
	/// <summary>
	/// Reads and writes the packed bit fields of the native structs. Offsets count from bit 0,
	/// the least significant bit.
	/// </summary>
	internal static class Bitfield
	{
		internal static bool GetValue(uint value, int bit)
		{
			return ((value >> bit) & 0x1) == 0x1;
		}

		internal static uint GetValue(uint value, int offset, int length)
		{
			return (value >> offset) & Mask(length);
		}

		internal static uint SetValue(uint value, int bit, bool flag)
		{
			return SetValue(value, bit, 1, flag ? 1u : 0u);
		}

		/// <summary>
		/// Bits of field above length are dropped, the other bits of value are kept.
		/// </summary>
		internal static uint SetValue(uint value, int offset, int length, uint field)
		{
			uint mask = Mask(length) << offset;
			return (value & ~mask) | ((field << offset) & mask);
		}

		private static uint Mask(int length)
		{
			return length >= 32 ? 0xFFFFFFFF : (1u << length) - 1;
		}
	}
}

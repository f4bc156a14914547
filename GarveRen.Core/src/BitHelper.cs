namespace GarveRen.Core
{
    /// <summary>
    /// Bit helpers that pack option fields into the key bytes, plus 64-bit bit-level permutation
    /// and substitution steps.
    /// </summary>
    public static class BitHelper
    {
        /// <summary>
        /// Get bitwise AND.
        /// </summary>
        /// <param name="value">The data to manipulated.</param>
        /// <param name="bitPosition">The position in the bit field.</param>
        /// <param name="bitFieldLength">The length of the bit field.</param>
        public static byte Get(byte value, int bitPosition, int bitFieldLength)
        {
            return (byte)((value >> bitPosition) & ((1 << bitFieldLength) - 1));
        }

        /// <summary>
        /// Set Bitfield in Value
        /// value:      |01100001| 
        /// bitposition:|x------x|
        /// bitfield:   |10100111|
        /// result      |01100111|
        /// </summary>
        /// <param name="value">Original byte value.</param>
        /// <param name="bitfield">The bitfield to compute with.</param>
        /// <param name="bitPosition">Position in target value.</param>
        /// <param name="bitFieldLength">Length of bitfield.</param>
        public static byte Set(byte value, byte bitfield, int bitPosition, int bitFieldLength)
        {
            byte masked = (byte)((1 << bitFieldLength) - 1);
            byte clear = (byte)(masked << bitPosition);
            // Clearing the target bits first lets a field be overwritten with zero, not only OR-ed
            // in.
            return (byte)(value & ~clear | ((bitfield & masked) << bitPosition));
        }
        public static int GetBit(this ulong v, int position)
        {
            return (int)((v >> position) & 0x01);
        }

        /// <summary>
        /// Only the lowest bit of value counts, so 2 clears the bit and 3 sets it.
        /// </summary>
        public static void SetBit(this ref ulong v, int position, int value)
        {
            ulong mask = (ulong)1 << position;
            if ((value & 0x01) == 0x01)
            {
                v = (v | mask);
            }
            else
            {
                v = (v & ~mask);
            }
        }

        /// <summary>
        /// Result bit i takes source bit permutation[i]. Only the first permutation.Length result
        /// bits are written and the rest stay zero.
        /// </summary>
        public static ulong Permute(this ulong v, byte[] permutation)
        {
            ulong r = 0;
            for (int i = 0; i < permutation.Length; i++)
            {
                r.SetBit(i, v.GetBit(permutation[i]));
            }
            return r;
        }


        /// <summary>
        /// Takes six input bits at index*6 and looks them up in sBox. The lookup index puts the
        /// outer bits (pos+5 and pos) in its top two bits and the inner four bits below them. The
        /// low four bits of the table entry go to output bits index*4 to index*4+3.
        /// </summary>
        public static void SubstituteSBox(this ref ulong v, byte[] sBox, int index, ulong input)
        {
            int pos = index * 6;
            int sInput = 0;
            int[] j = new int[6];

            j[0] = input.GetBit(pos + 5);
            j[1] = input.GetBit(pos + 4);
            j[2] = input.GetBit(pos + 3);
            j[3] = input.GetBit(pos + 2);
            j[4] = input.GetBit(pos + 1);
            j[5] = input.GetBit(pos);

            sInput |= j[0] << 5;
            sInput |= j[5] << 4;
            sInput |= j[1] << 3;
            sInput |= j[2] << 2;
            sInput |= j[3] << 1;
            sInput |= j[4];

            int posOut = index * 4;
            for (int i = 0; i < 4; i++)
            {
                v.SetBit(posOut + i, (sBox[sInput] >> i) & 1);
            }
        }
    }
}

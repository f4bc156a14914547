using System;
using System.Linq.Expressions;

namespace GarveRen.Core
{
    /// <summary>
    /// Maps one model property to a bit field inside the key bytes.
    /// </summary>
    public class KeyPosition<T, TValue>
    {
        /// <summary>
        /// A field must sit inside a single byte because BitHelper works on one byte at a time. For
        /// example, position 14 with length 4 throws.
        /// </summary>
        public KeyPosition(Expression<Func<T, TValue>> expression, int bitPosition, int bitLength = 1)
        {
            if ((bitPosition / 8) != ((bitPosition + bitLength - 1) / 8))
            {
                throw new InvalidOperationException("Key position crosses byte boundaries.");
            }
            this.Expression = expression;
            this.BitPosition = bitPosition;
            this.BitLength = bitLength;
        }

        /// <summary>
        /// Gets the Expression to the property that represents the value.
        /// </summary>
        public Expression<Func<T, TValue>> Expression { get; }
        /// <summary>
        /// Gets the starting position in the key.
        /// </summary>
        public int BitPosition { get; }

        /// <summary>
        /// Gets the number of bits that are used for the given option.
        /// </summary>
        public int BitLength { get; }

        /// <summary>
        /// Extracts the field from byte BitPosition/8, bit BitPosition%8. Position 216, for
        /// example, is byte 27, bit 0.
        /// </summary>
        public void ReadKeyAndAssignToLicenseOptions(T target, byte[] bytes, Func<byte, TValue> convert)
        {
            var b = BitHelper.Get(bytes[this.BitPosition / 8], this.BitPosition % 8, this.BitLength);
            ExpressionHelper.SetPropertyValue(target, this.Expression, convert.Invoke(b));
        }
        /// <summary>
        /// Merges the field into the existing byte so other fields sharing that byte keep their
        /// bits.
        /// </summary>
        public void ReadLicenseOptionAndAssignToKey(T target, byte[] bytes, Func<TValue, byte> convert)
        {
            var value = ExpressionHelper.GetPropertyValue(target, this.Expression);
            var convertedValue = convert.Invoke(value);

            var i = this.BitPosition / 8;
            bytes[i] = BitHelper.Set(bytes[i], convertedValue, this.BitPosition % 8, this.BitLength);
        }
    }
}

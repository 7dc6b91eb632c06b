/*
 * Represents a 512-bit signed integer as one UI512 field whose bits are read in two's complement,
 * with bit 511 as the sign. Arithmetic, bitwise and shift operators pass the sixteen 32-bit words
 * of V to Operations helpers and wrap the words they return. Operator overloads taking another
 * type convert that operand to I512 first and reuse the I512 form. The static Checked flag, shared
 * by all values, makes operators and narrowing conversions throw ArgumentCheckedException when a
 * sign or range check fails. Decimal text and BigInteger output go through ToBigInteger, and
 * parsing builds values digit by digit or from hex bytes.
 */
using velrotro.Converts;
using velrotro.Exceptions;
using velrotro.Extentions;
using velrotro.Mathematics;
using velrotro.Pointers;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace velrotro.DataTypes {

    /// <summary>
    /// Explicit layout puts the only field at offset 0, so an I512 has exactly the memory layout of
    /// the UI512 it wraps and adds no bytes of its own.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public readonly struct I512 : IIntX < I512 >, IComparable, IComparable<I512>, IConvertible {

        /// <summary>
        /// Raw 512 bits of the value. V0 is the lowest 32-bit word and V15 the highest, as the
        /// conversions and Sign read them. Bit 31 of V15 is the two's-complement sign bit.
        /// </summary>
        [FieldOffset(0)]
        private readonly UI512 V;

        /// <summary>
        /// Size in bytes (64 × 8 = 512 bits). The byte constructor requires exactly this length,
        /// conversions from narrower types allocate buffers of this size, and hex parsing allows at
        /// most twice this many digits (128).
        /// </summary>
        public const int TypeSize = 64;

        public int Sign {
            get {
                if (V.IsZero) {
                    return 0;
                }

                // V15 is shifted into the high half of a 64-bit value and only bit 63 is masked,
                // so V14 never affects the outcome; the test is bit 31 of V15. Example: MinValue
                // has V15 = 0x80000000, so the mask is non-zero and the sign is -1. MaxValue has
                // V15 = 0x7FFFFFFF and gets 1.
                return ((((ulong)V.V15) << 32 | V.V14) & 0x8000_0000_0000_0000) != 0 ? -1 : 1;
            }
        }

        public static I512 One {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => new I512(1);
        }

        public static I512 Zero {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => new I512(0);
        }

        /// <summary>
        /// Static, so turning it on or off changes the behaviour of every I512 operation in the
        /// process, on every thread, until it is set again. As an auto-property it starts false,
        /// which selects the unchecked paths.
        /// </summary>
        public static bool Checked { get; set; }

        public bool IsZero {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => V == 0;
        }

        public bool IsOne {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => V == 1;
        }

        public bool IsMinusOne {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => Equals(new I512(-1));
        }

        public static I512 MaxValue {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get {
                // Builds a new array on every access. The fifteen low words are all ones and the
                // top word is 0x7FFFFFFF, so only the sign bit is clear. With the constructor's
                // little-endian default this gives 2^511 − 1.
                uint[] values = new uint[16];
                values[0x0] = values[0x1] = values[0x2] = values[0x3] = values[0x4] = values[0x5] = values[0x6] = values[0x7] = values[0x8] = values[0x9] = values[0xA] = values[0xB] = values[0xC] = values[0xD] = values[0xE] = 0xFFFFFFFF;
                values[0xF] = 0x7FFFFFFF;

                return new I512(values);
            }
        }

        public bool IsMinValue {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => Equals(MinValue);
        }

        public bool IsMaxValue {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => Equals(MaxValue);
        }

        /// <summary>
        /// Only bit 511 is set, giving -2^511. Its positive counterpart 2^511 is not representable,
        /// which is why unary minus returns it unchanged and Abs throws for it.
        /// </summary>
        public static I512 MinValue {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get {
                uint[] values = new uint[16];
                values[0xE] = values[0xD] = values[0xC] = values[0xB] = values[0xA] = values[0x9] = values[0x8] = values[0x7] = values[0x6] = values[0x5] = values[0x4] = values[0x3] = values[0x2] = values[0x1] = values[0x0] = 0x0;
                values[0xF] = 0x80000000;

                return new I512(values);
            }
        }

        public static I512 MinusOne {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => new I512(-1);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public I512(in int value) => V = value;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public I512(in long value) => V = value;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public I512(ReadOnlySpan<byte> values, bool islittleendian = true) {
            // Any length other than 64 throws, so shorter input is never zero-extended. The
            // conversions from I128 and I256 therefore build a full 64-byte buffer before calling
            // here.
            if (values == null || values.Length != TypeSize)
                throw new ArgumentOutOfRangeException(nameof(values), "values != 64");

            V = new UI512(values, islittleendian);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public I512(ReadOnlySpan<uint> values, bool islittleendian = true) {
            // Exactly sixteen 32-bit words are required; the endianness flag is passed on to UI512
            // unchanged.
            if (values == null || values.Length != 16)
                throw new ArgumentOutOfRangeException(nameof(values), "values != 16");

            V = new UI512(values, islittleendian);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public I512(ReadOnlySpan<ulong> values, bool islittleendian = true) {
            // Exactly eight 64-bit words are required, again with the endianness flag passed
            // straight to UI512.
            if (values == null || values.Length != 8)
                throw new ArgumentOutOfRangeException(nameof(values), "values != 8");

            V = new UI512(values, islittleendian);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public I512(ReadOnlySpan<int> values, bool islittleendian = true) {
            if(values == null || values.Length != 16)
                throw new ArgumentOutOfRangeException(nameof(values), "values != 16");


            // The signed words are first copied into a fresh uint array by SpanCopy. From there
            // they are handled like the uint constructor, with the same word count and endianness
            // rules.
            var valuesui = new uint[16];
            values.SpanCopy(0, valuesui.AsSpan(), 0, valuesui.Length);
            V = new UI512(valuesui, islittleendian);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public I512(ReadOnlySpan<long> values, bool islittleendian = true) {
            if (values == null || values.Length != 8)
                throw new ArgumentOutOfRangeException(nameof(values), "values != 8");


            // Same approach as the int overload, for eight longs: copy into a new ulong array,
            // then build through the ulong path.
            var valuesui = new ulong[8];
            values.SpanCopy(0, valuesui.AsSpan(), 0, valuesui.Length);
            V = new UI512(valuesui, islittleendian);
        }

        #region Operators

        #region Addition

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator +(I512 left, I512 right) {
            // Unchecked path: the sixteen words of each operand go to Operations.Addition with a
            // width of 16, and no sign test is done on the result.
            if (!Checked)
                return new I512(Operations.Addition(left.V.ToValues(), right.V.ToValues(), 16));

            // Checked path: SignAddition folds the two operand signs into one code. A code of 0
            // returns zero without adding. Code -101 accepts the sum as it is. Codes -1 and +1
            // require the sum's Sign to equal the code.
            var signs = Operations.SignAddition(left.Sign, right.Sign);
            if (signs == 0)
                return 0;

            var values = Operations.Addition(left.V.ToValues(), right.V.ToValues(), 16);
            var results = new I512(values);

            switch (signs) {
                case -101:
                    return results;
                case -1:
                    if (results.Sign == signs)
                        return results;

                    break;
                case +1:
                    if (results.Sign == signs)
                        return results;

                    break;
            }

            // Reached when the sum's sign differs from the expected code, or when the code is none
            // of the handled values.
            throw new ArgumentCheckedException(nameof(right));
        }

        /// <summary>
        /// Every mixed-type overload converts the right operand through the conversion operators
        /// below before adding. With Checked on, that conversion can throw by itself, for example a
        /// UI512 at or above 2^511 or a BigInteger outside the 512-bit range.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator +(I512 left, I128 right)
        => left + (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator +(I512 left, UI128 right)
        => left + (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator +(I512 left, I256 right)
        => left + (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator +(I512 left, UI256 right)
        => left + (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator +(I512 left, UI512 right)
        => left + (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator +(I512 left, uint right)
        => left + (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator +(I512 left, ulong right)
        => left + (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator +(I512 left, int right)
        => left + (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator +(I512 left, long right)
        => left + (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator +(I512 left, BigInteger right)
        => left + (I512)right;

        #endregion Addition

        #region Subtract

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator -(I512 left, I512 right) {
            // Unchecked subtraction passes both word arrays to Operations.Subtract over 16 words,
            // with no sign test.
            if (!Checked)
                return new I512(Operations.Subtract(left.V.ToValues(), right.V.ToValues(), 16));

            // Equal operands return zero before the sign code is computed, so x − x never reaches
            // the sign check or the throw.
            if (left == right) return 0;

            // SignSubtraction gives the code for this operation. As with addition, 0 short-cuts to
            // zero, -101 accepts the result unchecked, and ±1 must match the result's Sign.
            var signs = Operations.SignSubtraction(left.Sign, right.Sign);
            if (signs == 0)
                return 0;

            var values = Operations.Subtract(left.V.ToValues(), right.V.ToValues(), 16);
            var results = new I512(values);

            switch (signs) {
                case -101:
                    return results;
                case -1:
                    if (results.Sign == signs)
                        return results;

                    break;
                case +1:
                    if (results.Sign == signs)
                        return results;

                    break;
            }

            throw new ArgumentCheckedException(nameof(right));
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator -(I512 left, I128 right)
        => left - (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator -(I512 left, UI128 right)
        => left - (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator -(I512 left, I256 right)
        => left - (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator -(I512 left, UI256 right)
        => left - (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator -(I512 left, UI512 right)
        => left - (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator -(I512 left, uint right)
        => left - (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator -(I512 left, ulong right)
        => left - (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator -(I512 left, int right)
        => left - (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator -(I512 left, long right)
        => left - (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator -(I512 left, BigInteger right)
        => left - (I512)right;

        #endregion Subtraction

        #region Multiplication

        /// <summary>
        /// Unchecked multiplication takes the product of the two word arrays over 16 words. The out
        /// value from Operations.Multiplication is discarded on both paths.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator *(I512 left, I512 right) {
            if (!Checked)
                return new I512(Operations.Multiplication(left.V.ToValues(), right.V.ToValues(), 16, out _));

            // SignMultiplication gives the expected sign of the product, and a code of 0 returns
            // zero at once. The wrapped product must also equal the exact one. Unlike addition there is no -101 case, so only ±1 can succeed.
            var signs = Operations.SignMultiplication(left.Sign, right.Sign);
            if (signs == 0) return 0;

            var values = Operations.Multiplication(left.V.ToValues(), right.V.ToValues(), 16, out _);
            var results = new I512(values);
            if ((BigInteger)left * (BigInteger)right != (BigInteger)results)
                throw new ArgumentCheckedException(nameof(right));

            switch (signs) {
                case -1:
                    if (results.Sign == signs)
                        return results;

                    break;
                case +1:
                    if (results.Sign == signs)
                        return results;

                    break;
            }

            throw new ArgumentCheckedException(nameof(right));
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator *(I512 left, I128 right)
        => left * (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator *(I512 left, UI128 right)
        => left * (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator *(I512 left, I256 right)
        => left * (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator *(I512 left, UI256 right)
        => left * (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator *(I512 left, UI512 right)
        => left * (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator *(I512 left, uint right)
        => left * (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator *(I512 left, ulong right)
        => left * (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator *(I512 left, int right)
        => left * (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator *(I512 left, long right)
        => left * (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator *(I512 left, BigInteger right)
        => left * (I512)right;

        #endregion Multiplication

        #region Division

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator /(I512 left, I512 right) {
            // Division by zero throws DivideByZeroException whatever Checked is set to.
            if (right.Sign == 0)
                throw new DivideByZeroException(nameof(right));

            // Equal operands give 1 before Abs is reached, so MinValue / MinValue does not hit the
            // OverflowException that Abs raises for MinValue.
            if (left == right) return 1;
            // A MinValue divisor has a larger magnitude than any other I512, so the truncated
            // quotient is 0. Returning here also keeps Abs from being called on it.
            if (right == I512.MinValue) return 0;
            // MinValue has no I512 magnitude for Abs, so that dividend is divided as a BigInteger.
            if (left == I512.MinValue) return (I512)((BigInteger)left / (BigInteger)right);

            // From here the work is done on magnitudes, and the sign code is applied at the end.
            var signs = Operations.SignDivision(left.Sign, right.Sign);
            if (signs == 0)
                return 0;

            var l = left.Abs();
            var r = right.Abs();

            // Equal magnitudes with different signs give a quotient of magnitude one. The sign
            // code itself is returned, converted to I512.
            if (l == r) return signs;

            // Dividing by a magnitude of one returns the dividend, negated when its own sign
            // differs from the expected code. Example: if the code for -5 / -1 is +1, then
            // left.Sign is -1, so 5 is returned.
            if (r.IsOne) return left.Sign != signs ? -left : left;

            // At this point r is larger than one and different from l, so a dividend of magnitude
            // one truncates to 0.
            if (l.IsOne) return 0;

            // A divisor larger in magnitude than the dividend truncates toward zero. Examples: 3 /
            // 7 and -3 / 7 both return 0.
            if (r > l) return 0;

            // Divides the magnitudes and discards the remainder. Example: -17 / 5 gives l = 17, r
            // = 5 and quotient 3. With a code of -1 the result becomes -3, which is truncation
            // toward zero.
            var quotient = Operations.Division(l.V.ToValues(), r.V.ToValues(), 16, out _);
            var result = new I512(quotient);

            return result.Sign != signs ? -result : result;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator /(I512 left, I128 right)
        => left / (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator /(I512 left, UI128 right)
        => left / (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator /(I512 left, I256 right)
        => left / (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator /(I512 left, UI256 right)
        => left / (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator /(I512 left, UI512 right)
        => left / (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator /(I512 left, uint right)
        => left / (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator /(I512 left, ulong right)
        => left / (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator /(I512 left, int right)
        => left / (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator /(I512 left, long right)
        => left / (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator /(I512 left, BigInteger right)
        => left / (I512)right;

        #endregion Division

        #region Modulus

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator %(I512 left, I512 right) {
            // A zero divisor throws regardless of Checked, the same as division.
            if (right.Sign == 0) {
                throw new DivideByZeroException(nameof(right));
            }

            if (left.Sign == 0) return 0;

            // Any value divided by ±1 leaves no remainder.
            if (right.IsOne || right.IsMinusOne)
                return 0;

            if (left == right)
                return 0;

            // Divisor and dividend of the same magnitude with opposite signs leave no remainder.
            // Since -MinValue is MinValue, a MinValue dividend against a MinValue divisor is
            // already caught by the equality test above.
            if (left == -right)
                return 0;

            // Every other value is smaller in magnitude than MinValue, so the dividend is its own
            // remainder and keeps its sign.
            if (right == I512.MinValue)
                return left;
            // MinValue has no I512 magnitude for Abs, so that dividend is reduced as a BigInteger.
            if (left == I512.MinValue)
                return (I512)((BigInteger)left % (BigInteger)right);

            // SignModulo gives the sign the remainder must take, and it is applied to the
            // magnitude remainder below.
            var signs = Operations.SignModulo(left.Sign, right.Sign);
            if (signs == 0) return 0;

            var l = left.Abs();
            var r = right.Abs();

            // Returns the original left, not its magnitude, so the remainder keeps the dividend's
            // sign. Example: -3 % 7 returns -3.
            if (r > l)
                return left;

            // Only the remainder is used; the quotient is ignored. Example: -17 % 5 gives a
            // magnitude remainder of 2, and with a code of -1 the result is -2.
            Operations.Division(l.V.ToValues(), r.V.ToValues(), 16, out var rem);
            var result = new I512(rem);

            return result.Sign != signs ? -result : result;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator %(I512 left, I128 right)
        => left % (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator %(I512 left, UI128 right)
        => left % (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator %(I512 left, I256 right)
        => left % (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator %(I512 left, UI256 right)
        => left % (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator %(I512 left, UI512 right)
        => left % (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator %(I512 left, uint right)
        => left % (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator %(I512 left, ulong right)
        => left % (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator %(I512 left, int right)
        => left % (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator %(I512 left, long right)
        => left % (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator %(I512 left, BigInteger right)
        => left % (I512)right;

        #endregion Modulus

        #region Bitwise

        #region BitwiseNot

        /// <summary>
        /// Bitwise operators never consult Checked; they pass the sixteen words to the Operations
        /// helper and wrap what it returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator ~(I512 value)
        => new I512(Operations.BitwiseNot(value.V.ToValues()));

        #endregion BitwiseNot

        #region BitwiseAnd

        /// <summary>
        /// AND works word by word over all 16 words, so the sign bit takes part like any other bit.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator &(I512 left, I512 right)
        => new I512(Operations.BitwiseAnd(left.V.ToValues(), right.V.ToValues(), 16));

        /// <summary>
        /// The mixed-type overloads convert first. For I128 and I256, the conversion copies their
        /// bytes into the low part of a zero-filled 64-byte buffer.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator &(I512 left, I128 right)
        => left & (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator &(I512 left, UI128 right)
        => left & (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator &(I512 left, I256 right)
        => left & (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator &(I512 left, UI256 right)
        => left & (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator &(I512 left, UI512 right)
        => left & (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator &(I512 left, uint right)
        => left & (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator &(I512 left, ulong right)
        => left & (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator &(I512 left, int right)
        => left & (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator &(I512 left, long right)
        => left & (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator &(I512 left, BigInteger right)
        => left & (I512)right;

        #endregion BitwiseAnd

        #region BitwiseOr

        /// <summary>
        /// OR over all 16 words, with no Checked handling, following the same pattern as AND.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator |(I512 left, I512 right)
        => new I512(Operations.BitwiseOr(left.V.ToValues(), right.V.ToValues(), 16));

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator |(I512 left, I128 right)
        => left | (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator |(I512 left, UI128 right)
        => left | (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator |(I512 left, I256 right)
        => left | (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator |(I512 left, UI256 right)
        => left | (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator |(I512 left, UI512 right)
        => left | (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator |(I512 left, uint right)
        => left | (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator |(I512 left, ulong right)
        => left | (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator |(I512 left, int right)
        => left | (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator |(I512 left, long right)
        => left | (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator |(I512 left, BigInteger right)
        => left | (I512)right;

        #endregion BitwiseOr

        #region BitwiseXor

        /// <summary>
        /// XOR over all 16 words; mixed-type overloads convert the right operand first, exactly as
        /// for AND and OR.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator ^(I512 left, I512 right)
        => new I512(Operations.BitwiseXor(left.V.ToValues(), right.V.ToValues(), 16));

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator ^(I512 left, I128 right)
        => left ^ (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator ^(I512 left, UI128 right)
        => left ^ (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator ^(I512 left, I256 right)
        => left ^ (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator ^(I512 left, UI256 right)
        => left ^ (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator ^(I512 left, UI512 right)
        => left ^ (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator ^(I512 left, uint right)
        => left ^ (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator ^(I512 left, ulong right)
        => left ^ (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator ^(I512 left, int right)
        => left ^ (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator ^(I512 left, long right)
        => left ^ (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator ^(I512 left, BigInteger right)
        => left ^ (I512)right;

        #endregion BitwiseXor

        #region BitwiseShift

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator >>(I512 value, int shiftr) {
            // A zero count or a zero value is returned unchanged before any other work.
            if (shiftr == 0) return value;
            if (value.Sign == 0) return value;

            // A negative count is turned into a left shift by its magnitude, so -3 here means <<
            // 3.
            if (shiftr < 0)
                return value << -shiftr;
            // All ones shifted right with sign fill stays all ones, so -1 is returned as it is.
            if (value.IsMinusOne)
                return value;

            // Only the low nine bits of the count are kept, so the effective shift is 0 to 511.
            // Example: 514 & 511 = 2, so value >> 514 behaves like value >> 2. A count of 512
            // becomes 0.
            shiftr &= 511;

            uint[] values;
            var sign = value.Sign;

            // Negative values other than MinValue take this branch. Because sign is -1 here,
            // highBits is always (uint)(-1) = 0xFFFFFFFF, and it is passed to the four-argument
            // RightShift. The shifted words then go through TwosComplement and are negated.
            if (!value.IsMinValue && sign == -1) {
                var highBits = (uint)(sign < 0 ? -1 : 0);
                values = Operations.RightShift(value.V.ToValues(), shiftr, highBits, 16);
                return -new I512(Operations.TwosComplement(values));
            }
            
            // Non-negative values, and MinValue, use the three-argument RightShift. For MinValue
            // the sign is -1, so the shifted result is negated.
            values = Operations.RightShift(value.V.ToValues(), shiftr, 16);

            return sign >= 0 ? new I512(values) : -new I512(values);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator <<(I512 value, int shiftl) {
            // Same short-cuts as right shift: count 0 or value 0 returns the value unchanged.
            if (shiftl == 0) return value;
            if (value.Sign == 0) return value;

            if (shiftl < 0)
                return value >> -shiftl;

            // The count is masked to 0–511 as in right shift, and no Checked test is made. Bits
            // pushed past bit 511 are whatever Operations.LeftShift does with them.
            shiftl &= 511;
            var values = Operations.LeftShift(value.V.ToValues(), shiftl, 16);
            return new I512(values);
        }

        #endregion BitwiseShift

        #endregion Bitwise

        #region Comparisons

        #region Equality

        /// <summary>
        /// Equality is exact bit-pattern equality of the two UI512 values, through Equals.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator ==(I512 left, I512 right)
        => left.Equals(right);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator ==(I512 left, I128 right)
        => left == (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator ==(I512 left, UI128 right)
        => left == (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator ==(I512 left, I256 right)
        => left == (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator ==(I512 left, UI256 right)
        => left == (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator ==(I512 left, UI512 right)
        => left == (I512)right;

        /// <summary>
        /// The int, long and BigInteger overloads go through the implicit conversions. With Checked
        /// on, a BigInteger outside the 512-bit range makes the comparison throw
        /// ArgumentCheckedException instead of returning false.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator ==(I512 left, int right) {
            return left.Equals((I512)right);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator ==(I512 left, long right) {
            return left.Equals((I512)right);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator ==(I512 left, BigInteger right) {
            return left.Equals((I512)right);
        }

        /// <summary>
        /// Inequality is always the negation of the matching == overload, so both stay consistent.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator !=(I512 left, I512 right)
        => !(left == right);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator !=(I512 left, I128 right)
        => !(left == (I512)right);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator !=(I512 left, UI128 right)
        => !(left == (I512)right);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator !=(I512 left, I256 right)
        => !(left == (I512)right);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator !=(I512 left, UI256 right)
        => !(left == (I512)right);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator !=(I512 left, UI512 right)
        => !(left == (I512)right);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator !=(I512 left, int right)
        => !(left == right);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator !=(I512 left, long right)
        => !(left == right);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator !=(I512 left, BigInteger right)
        => !(left == right);

        #endregion Equality

        #region LessThan

        /// <summary>
        /// All ordering operators go through CompareTo, so their sign-first ordering rules apply
        /// here too.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator <(I512 left, I512 right)
        => left.CompareTo(right) < 0;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator <(I512 left, I128 right)
        => left < (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator <(I512 left, UI128 right)
        => left < (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator <(I512 left, I256 right)
        => left < (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator <(I512 left, UI256 right)
        => left < (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator <(I512 left, UI512 right)
        => left < (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator <(I512 left, int right)
        => left.CompareTo((I512)right) < 0;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator <(I512 left, long right)
        => left.CompareTo((I512)right) < 0;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator <(I512 left, BigInteger right)
        => left.CompareTo((I512)right) < 0;

        #endregion LessThan

        #region LessThanOrEqual

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator <=(I512 left, I512 right)
        => left.CompareTo(right) <= 0;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator <=(I512 left, I128 right)
        => left <= (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator <=(I512 left, UI128 right)
        => left <= (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator <=(I512 left, I256 right)
        => left <= (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator <=(I512 left, UI256 right)
        => left <= (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator <=(I512 left, UI512 right)
        => left <= (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator <=(I512 left, int right)
        => left.CompareTo((I512)right) <= 0;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator <=(I512 left, long right)
        => left.CompareTo((I512)right) <= 0;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator <=(I512 left, BigInteger right)
        => left.CompareTo((I512)right) <= 0;

        #endregion LessThanOrEqual

        #region GreaterThan

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator >(I512 left, I512 right)
        => left.CompareTo(right) > 0;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator >(I512 left, I128 right)
        => left > (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator >(I512 left, UI128 right)
        => left > (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator >(I512 left, I256 right)
        => left > (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator >(I512 left, UI256 right)
        => left > (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator >(I512 left, UI512 right)
        => left > (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator >(I512 left, int right)
        => left.CompareTo((I512)right) > 0;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator >(I512 left, long right)
        => left.CompareTo((I512)right) > 0;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator >(I512 left, BigInteger right)
        => left.CompareTo((I512)right) > 0;

        #endregion GreaterThan

        #region GreaterThanOrEqual

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator >=(I512 left, I512 right)
        => left.CompareTo(right) >= 0;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator >=(I512 left, I128 right)
        => left >= (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator >=(I512 left, UI128 right)
        => left >= (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator >=(I512 left, I256 right)
        => left >= (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator >=(I512 left, UI256 right)
        => left >= (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator >=(I512 left, UI512 right)
        => left >= (I512)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator >=(I512 left, int right)
        => left.CompareTo((I512)right) >= 0;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator >=(I512 left, long right)
        => left.CompareTo((I512)right) >= 0;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator >=(I512 left, BigInteger right)
        => left.CompareTo((I512)right) >= 0;

        #endregion GreaterThanOrEqual

        #endregion Comparisons

        #region Increment, Decrement

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator ++(I512 value) {
            // With Checked on, MaxValue is rejected before adding. The addition that follows runs
            // the checked path as well.
            if (Checked) {
                if (!(value < MaxValue))
                    throw new ArgumentCheckedException(nameof(value));

                return value + 1;
            }

            // Unchecked increment uses the unchecked addition path.
            return value + 1;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator --(I512 value) {
            // Mirror of increment: with Checked on, MinValue throws before the checked subtraction
            // runs.
            if (Checked) {
                if (!(value > MinValue))
                    throw new ArgumentCheckedException(nameof(value));

                return value - 1;
            }

            return value - 1;
        }

        #endregion Increment, Decrement

        #region Unary operators

        /// <summary>
        /// Returns a new I512 built from the same words, so the value is unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator +(I512 value)
        => new I512(value.V.ToValues());

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 operator -(I512 value) {
            // MinValue is returned unchanged because 2^511 cannot be represented. Every other
            // value is computed as Zero − value. Under Checked this runs through checked
            // subtraction. Example: -(5) is 0 − 5.
            if (value.Sign == 0) return Zero;
            if (value == MinValue) return value;
            else return Zero - value;
        }

        #endregion Unary operators

        #region Conversions

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator I512(byte value) {
            // Small types widen to int first and then use the int constructor. Signed types keep
            // their sign through this widening.
            int i32 = value;
            return new I512(in i32);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator I512(char value) {
            int i32 = value;
            return new I512(in i32);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator I512(short value) {
            int i32 = value;
            return new I512(in i32);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator I512(int value)
        => new I512(in value);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator I512(long value)
        => new I512(in value);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator I512(sbyte value) {
            int i32 = value;
            return new I512(in i32);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator I512(ushort value) {
            int i32 = value;
            return new I512(in i32);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator I512(uint value) {
            // uint widens to long, not int, so values above int.MaxValue stay positive. Example:
            // 4000000000u becomes 4000000000, not a negative number.
            long i64 = value;
            return new I512(in i64);
        }

        /// <summary>
        /// ulong goes through BigInteger. Even ulong.MaxValue is far below 2^511, so the Checked
        /// range test in the BigInteger conversion always passes here.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator I512(ulong value)
        => (I512)new BigInteger(value);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator I512(UsIPtr < I512 > value)
        => new I512(value.ToArray());

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator I512(GcIPtr < I512 > value)
        => new I512(value.ToArray());

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator I512(BigInteger value) {
            // Unchecked conversion calls ToI512 with calc_multiple set to false, so the value wraps
            // modulo 2^512, and skips any range test.
            if (!Checked) {
                return ToI512(value, false);
            }

            // Checked conversion accepts -2^511 ≤ value < 2^511 and throws otherwise. Example:
            // 2^511 throws, while -2^511 becomes MinValue.
            BigInteger maxValue = BigInteger.One << 511, minValue = -(BigInteger.One << 511);
            return value >= minValue && value < maxValue ? ToI512(value, false) : throw new ArgumentCheckedException(nameof(value));
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator I512(double value) {
            // Infinity and NaN throw OverflowException whether or not Checked is on.
            if (double.IsInfinity(value))
                throw new OverflowException(nameof(value));

            if (double.IsNaN(value))
                throw new OverflowException(nameof(value));

            // The BigInteger constructor drops the fraction toward zero, so 2.9 becomes 2 and -2.9
            // becomes -2. The BigInteger conversion then applies its own Checked range test.
            return (I512)new BigInteger(value);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator I512(decimal value) {
            // Unchecked decimal goes through the explicit UI512 conversion and reuses its words.
            if (!Checked) {
                return new I512(((UI512)value).ToValues());
            }

            // Checked decimal goes through BigInteger, which truncates the fraction. Every decimal
            // fits inside the 512-bit range.
            return (I512)new BigInteger(value);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator I512(float value) {
            // Same handling as double: infinity and NaN throw, and the rest truncates through
            // BigInteger.
            if (float.IsInfinity(value))
                throw new OverflowException(nameof(value));

            if (float.IsNaN(value))
                throw new OverflowException(nameof(value));

            return (I512)new BigInteger(value);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator I512(I128 value) {
            // The 16 bytes from I128.ToArray fill the first 16 bytes of a 64-byte buffer, and the
            // other 48 bytes carry the sign: zero, or 0xFF for a negative source. The byte
            // constructor then reads the buffer with its little-endian default.
            var bytes = new byte[TypeSize];
            if (value.Sign < 0) Array.Fill(bytes, (byte)0xFF);
            Array.Copy(value.ToArray(), bytes, I128.TypeSize);
            return new I512(bytes);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator I512(UI128 value) {
            var bytes = new byte[TypeSize];
            Array.Copy(value.ToArray(), bytes, UI128.TypeSize);
            return new I512(bytes);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator I512(I256 value) {
            // Same pattern for 256-bit sources: 32 bytes are copied into the first half of the
            // 64-byte buffer, and the upper 32 bytes carry the sign.
            var bytes = new byte[TypeSize];
            if (value.Sign < 0) Array.Fill(bytes, (byte)0xFF);
            Array.Copy(value.ToArray(), bytes, I256.TypeSize);
            return new I512(bytes);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator I512(UI256 value) {
            var bytes = new byte[TypeSize];
            Array.Copy(value.ToArray(), bytes, UI256.TypeSize);
            return new I512(bytes);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator I512(UI512 value) {
            // Unchecked, the bits are reinterpreted unchanged. A UI512 with bit 511 set, such as
            // 2^511, therefore becomes negative; 2^511 becomes MinValue.
            if (!Checked) {
                return new I512(value.ToArray());
            }

            // Checked, only values below 2^511 are accepted, so every accepted value keeps the
            // same number and a non-negative sign.
            BigInteger s = BigInteger.One << 511;
            return value < s ? new I512(value.ToArray()) : throw new ArgumentCheckedException(nameof(value));
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator byte(I512 value) {
            if (!Checked) {
                // Unchecked narrowing keeps the low 8 bits of V0. Example: 0x12345 gives 0x45, and
                // -1 gives 255.
                return (byte)value.V.V0;
            }

            // Checked: every word above V0 must be zero, so any negative value fails here because
            // its top words are non-zero. V0 must then fit in 0–255.
            if ((value.V.V1 | value.V.V2 | value.V.V3 | value.V.V4 | value.V.V5 | value.V.V6 | value.V.V7 | value.V.V8 | value.V.V9 | value.V.V10 | value.V.V11 | value.V.V12 | value.V.V13 | value.V.V14 | value.V.V15) != 0)
                throw new ArgumentCheckedException(nameof(value));

            if (value.V.V0 > byte.MaxValue)
                throw new ArgumentCheckedException(nameof(value));

            return (byte)value.V.V0;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator char(I512 value) {
            if (!Checked) {
                // Unchecked keeps the low 16 bits of V0; checked applies the same word test as
                // byte, with a limit of char.MaxValue.
                return (char)value.V.V0;
            }

            if ((value.V.V1 | value.V.V2 | value.V.V3 | value.V.V4 | value.V.V5 | value.V.V6 | value.V.V7 | value.V.V8 | value.V.V9 | value.V.V10 | value.V.V11 | value.V.V12 | value.V.V13 | value.V.V14 | value.V.V15) != 0)
                throw new ArgumentCheckedException(nameof(value));

            if (value.V.V0 > char.MaxValue)
                throw new ArgumentCheckedException(nameof(value));

            return (char)value.V.V0;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator short(I512 value) {
            if (!Checked) {
                // Unchecked keeps the low 16 bits of V0. Checked compares the full value against
                // the short limits through the int comparison overloads, so negative values inside
                // the range pass.
                return (short)value.V.V0;
            }

            if (value < short.MinValue || value > short.MaxValue)
                throw new ArgumentCheckedException(nameof(value));

            return (short)value.V.V0;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator int(I512 value) {
            if (!Checked) {
                // Unchecked uses V0 as a signed 32-bit value. Example: -1 has V0 = 0xFFFFFFFF,
                // which casts back to -1.
                return (int)value.V.V0;
            }

            if (value < int.MinValue || value > int.MaxValue)
                throw new ArgumentCheckedException(nameof(value));

            return (int)value.V.V0;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator long(I512 value) {
            // The result is built from V1 as the high half and V0 as the low half. Example: V1 = 1
            // and V0 = 2 give 0x1_0000_0002. Checked then compares the full value against the long
            // limits.
            long i64 = ((long)value.V.V1 << 32 | value.V.V0);
            if (!Checked) {
                return i64;
            }

            if (value < long.MinValue || value > long.MaxValue)
                throw new ArgumentCheckedException(nameof(value));

            return i64;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator sbyte(I512 value) {
            if (!Checked) {
                // Unchecked keeps the low 8 bits of V0 as a signed byte; checked compares against
                // the sbyte range.
                return (sbyte)value.V.V0;
            }

            if (value < sbyte.MinValue || value > sbyte.MaxValue)
                throw new ArgumentCheckedException(nameof(value));

            return (sbyte)value.V.V0;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator ushort(I512 value) {
            if (!Checked) {
                // Unchecked keeps the low 16 bits; checked compares against the ushort range, so
                // negative values throw.
                return (ushort)value.V.V0;
            }

            if (value < ushort.MinValue || value > ushort.MaxValue)
                throw new ArgumentCheckedException(nameof(value));

            return (ushort)value.V.V0;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator uint(I512 value) {
            if (!Checked) {
                return value.V.V0;
            }

            // Checked requires V1 to V15 to be zero, so negative values and values of 2^32 and
            // above throw.
            if ((value.V.V1 | value.V.V2 | value.V.V3 | value.V.V4 | value.V.V5 | value.V.V6 | value.V.V7 | value.V.V8 | value.V.V9 | value.V.V10 | value.V.V11 | value.V.V12 | value.V.V13 | value.V.V14 | value.V.V15) != 0)
                throw new ArgumentCheckedException(nameof(value));

            return value.V.V0;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator ulong(I512 value) {
            // V1 and V0 make the 64-bit result. Checked requires V2 to V15 to be zero, so negative
            // values throw.
            ulong ui64 = (((ulong)value.V.V1) << 32 | value.V.V0);
            if (!Checked) {
                return ui64;
            }

            if ((value.V.V2 | value.V.V3 | value.V.V4 | value.V.V5 | value.V.V6 | value.V.V7 | value.V.V8 | value.V.V9 | value.V.V10 | value.V.V11 | value.V.V12 | value.V.V13 | value.V.V14 | value.V.V15) != 0)
                throw new ArgumentCheckedException(nameof(value));

            return ui64;
        }

        /// <summary>
        /// Goes through the BigInteger conversion, so the sign comes from ToBigInteger and double
        /// rounding applies to large values.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator double(I512 value)
        => (double)(BigInteger)value;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator decimal(I512 value) {
            // The magnitude is ANDed with decimal.MaxValue, which is 2^96 − 1, keeping only its low 96
            // bits and the sign. Example: 2^96 + 5 becomes 5 when unchecked.
            var val = (decimal)BigInteger.CopySign(BigInteger.Abs((BigInteger)value) & (BigInteger)decimal.MaxValue, (BigInteger)value);
            if (!Checked) {
                return val;
            }

            // Checked compares the full value against the decimal limits and throws outside them.
            // For values inside the range the 96-bit mask changes nothing.
            return ((BigInteger)value) < (BigInteger)decimal.MinValue || ((BigInteger)value) > (BigInteger)decimal.MaxValue ? throw new ArgumentCheckedException(nameof(value)) : (decimal)val;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator float(I512 value) {
            var val = (float)(BigInteger)value;
            if (!Checked) {
                return val;
            }

            // Checked compares the full value against float.MinValue and float.MaxValue converted
            // to BigInteger, and throws outside that range.
            return ((BigInteger)value) < (BigInteger)float.MinValue || ((BigInteger)value) > (BigInteger)float.MaxValue ? throw new ArgumentCheckedException(nameof(value)) : (float)val;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator UsIPtr < I512 > (I512 value)
        => new UsIPtr < I512 > (new[] { value });

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator GcIPtr < I512 > (I512 value)
        => new GcIPtr < I512 > (new[] { value });

        /// <summary>
        /// ToBigInteger supplies the signed value, its ToByteArray bytes are passed back to the
        /// BigInteger constructor, and the same number results.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator BigInteger(I512 value)
        => new BigInteger(ToBigIntegerBytes(value));

        #endregion Conversions

        #region Compare and Equals

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public int CompareTo(object obj) {
            // Null or any object that is not an I512 throws InvalidOperationException rather than
            // giving an order.
            if (!(obj is null) && obj is I512 @I512)
                return CompareTo(@I512);

            throw new InvalidOperationException();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public int CompareTo(I512 other) {
            // Values are ordered first by Sign: negative below zero below positive. Two zeros
            // compare equal at once.
            if (this.Sign > other.Sign) return 1;
            if (this.Sign < other.Sign) return -1;
            if (this.Sign == 0 && other.Sign == 0) return 0;
            // With equal non-zero signs the raw UI512 values are compared. Example: -1 is all ones
            // and -2 ends in 0xFFFFFFFE, so -1 compares higher, which matches signed order.
            if (this.V == other.V) return 0;

            return this.V.CompareTo(other.V);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static int CompareTo(I512 left, I512 right) {
            // Static twin of the instance CompareTo, with the same sign-first steps and order.
            if (left.Sign > right.Sign) return 1;
            if (left.Sign < right.Sign) return -1;
            if (left.Sign == 0 && right.Sign == 0) return 0;
            if (left.V == right.V) return 0;

            return left.V.CompareTo(right.V);
        }

        /// <summary>
        /// The hash comes from V, the same field Equals compares, so equal values always hash
        /// alike.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override int GetHashCode() => V.GetHashCode();

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool Equals([NotNullWhen(true)] in I512 obj)
        => V.Equals(obj.V);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override bool Equals([NotNullWhen(true)] object obj)
        => obj is I512 I512 ? V.Equals(I512.V) : base.Equals(obj);

        #endregion Compare and Equals

        /// <summary>
        /// Builds a new value from V's bytes. The result is equal to this value.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public I512 Copy()
        => new I512(V.ToArray());

        /// <summary>
        /// Writes V's 64 bytes into the span in the requested byte order.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void CopyTo(Span<byte> bytes, in bool islittleendian = true)
        => V.CopyTo(bytes, islittleendian);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 Parse(string value)
        => Parse(value, NumberStyles.Integer, NumberFormatInfo.CurrentInfo);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 Parse(string value, NumberStyles style)
        => Parse(value, style, NumberFormatInfo.CurrentInfo);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 Parse(string value, IFormatProvider provider)
        => Parse(value, NumberStyles.Integer, NumberFormatInfo.GetInstance(provider));

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 Parse(string value, NumberStyles style, IFormatProvider provider) {
            // A failed TryParse is turned into ArgumentException. Exceptions raised inside
            // TryParse, such as OverflowException from hex input, pass through unchanged.
            if (!TryParse(value, style, provider, out var result))
                throw new ArgumentException(null, nameof(value));

            return result;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 Parse(ReadOnlySpan<char> value, IFormatProvider provider)
        => Parse(value, NumberStyles.Integer, NumberFormatInfo.GetInstance(provider));

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 Parse(ReadOnlySpan<char> value, NumberStyles style = NumberStyles.Integer, IFormatProvider provider = null)
        => Parse(string.Join(string.Empty, value.ToArray()), style, NumberFormatInfo.GetInstance(provider));

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool TryParse([NotNullWhen(true)] string value, out I512 result)
        => TryParse(value, NumberStyles.Integer, NumberFormatInfo.CurrentInfo, out result);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool TryParse([NotNullWhen(true)] string value, NumberStyles style, IFormatProvider provider, out I512 result) {
            // The result is set to Zero first, so a false return always comes with zero. A null or
            // empty string fails at once.
            result = Zero;
            if (string.IsNullOrEmpty(value))
                return false;

            // A leading "x" or "0x", in either case, is removed and turns on hex parsing. Example:
            // "x1F" and "0X1F" both become "1F". A string starting with "0x" does not start with
            // "x", so the else branch catches it.
            if (value.StartsWith("x", StringComparison.OrdinalIgnoreCase)) {
                style |= NumberStyles.AllowHexSpecifier;
                value = value[1..];
            }
            else if (value.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) {
                style |= NumberStyles.AllowHexSpecifier;
                value = value[2..];
            }

            // Hex is used when the prefix or the caller's style sets AllowHexSpecifier; everything
            // else goes to the decimal digit parser.
            return (style & NumberStyles.AllowHexSpecifier) == NumberStyles.AllowHexSpecifier ? TryParseHex(value, out result) : TryParseNum(value, out result);
        }

        /// <summary>
        /// The span overloads join the characters into a string and reuse the string TryParse.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool TryParse(ReadOnlySpan<char> value, out I512 result)
        => TryParse(string.Join(string.Empty, value.ToArray()), NumberStyles.Integer, NumberFormatInfo.CurrentInfo, out result);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool TryParse(ReadOnlySpan<char> value, IFormatProvider provider, out I512 result)
        => TryParse(string.Join(string.Empty, value.ToArray()), NumberStyles.Integer, provider, out result);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool TryParse(ReadOnlySpan<char> value, NumberStyles style, IFormatProvider provider, out I512 result)
        => TryParse(string.Join(string.Empty, value.ToArray()), style, provider, out result);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        private static bool TryParseNum(string _value, out I512 result) {
            result = Zero;

            // Underscores are removed first, so "1_000" parses as 1000.
            var value = _value.Replace("_", string.Empty);
            if (value.Length == 0 || value == "-")
                return false;
            // Only a leading '-' is accepted as a sign; it is noted and removed. A '+' or
            // whitespace is a non-digit and makes parsing fail.
            var negative = value[0] == '-';

            if (value[0] == '-') {
                value = value[1..];
            }

            // Each character must be a decimal digit, or false is returned at once with result
            // still holding the partial value.
            foreach (char c in value) {

                byte b;
                if (c is >= '0' and <= '9') {
                    b = (byte)(c - '0');
                } else {
                    return false;
                }

                // Accumulates the value one digit at a time. Example: "-123" goes 0 → 1 → 12 → 123
                // and is negated afterwards. With Checked on, these multiplications and additions
                // run their checks and can throw instead of returning false.
                result = 10 * result + b;
            }

            if (negative)
                result = -result;

            return true;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        private static bool TryParseHex(string _value, out I512 result) {
            result = Zero;
            // Underscores are removed, and any other non-hex character returns false. More than
            // 128 hex digits throws OverflowException instead of returning false.
            var value = _value.Replace("_", string.Empty);
            if (!value.All(char.IsAsciiHexDigit))
                return false;
            if (value.Length > 2 * TypeSize)
                throw new OverflowException();

            var bytes = FromHexString(value);

            var buffer = new byte[TypeSize];
            // FromHexString produces the most significant byte first; reversed, the bytes go to the
            // start of a zero-filled 64-byte buffer.
            Array.Reverse(bytes);
            Array.Copy(bytes, buffer, bytes.Length);

            result = new I512(buffer);
            return true;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        private static byte[] FromHexString(string hex) {
            // An odd number of digits gets a leading '0' so the digits pair up. Example: "ABC"
            // becomes "0ABC", giving bytes 0x0A and 0xBC.
            var hexstr = (hex.Length & 1) == 0 ? hex : "0" + hex;
            var length = hexstr.Length / 2;
            var bytes = new byte[length];

            for (var i = 0; i < length; ++i) {
                // Each byte takes its first digit as the high nibble (shifted left 4) plus its
                // second digit as the low nibble.
                bytes[i] = (byte)((FromHexChar(hexstr[i << 1]) << 4) +
                                  FromHexChar(hexstr[(i << 1) + 1]));
            }

            return bytes;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        private static int FromHexChar(char hex) {
            var c = (int)hex;
            // Subtracts 48 for codes below 58 ('0' to '9'), 55 for codes below 97 ('A' = 65 gives
            // 10), and 87 otherwise ('a' = 97 gives 10).
            return c - (c < 58 ? 48 : c < 97 ? 55 : 87);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public uint[] ToValues(in bool islittleendian = true)
        => V.ToValues(islittleendian);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public ulong[] ToValuesUI64(in bool islittleendian = true) {
            // Sixteen 32-bit words are paired into eight 64-bit words. Little-endian puts each
            // odd-index word in the high half: words[1] = 1 and words[0] = 2 give 0x1_0000_0002.
            // Otherwise each even-index word is the high half.
            var words = V.ToValues(islittleendian);

            return islittleendian
            ? new ulong[]
            {
                ((ulong)words[0x1] << 32) | words[0x0],
                ((ulong)words[0x3] << 32) | words[0x2],
                ((ulong)words[0x5] << 32) | words[0x4],
                ((ulong)words[0x7] << 32) | words[0x6],
                ((ulong)words[0x9] << 32) | words[0x8],
                ((ulong)words[0xB] << 32) | words[0xA],
                ((ulong)words[0xD] << 32) | words[0xC],
                ((ulong)words[0xF] << 32) | words[0xE],
            }
            : new ulong[]
            {
                ((ulong)words[0x0] << 32) | words[0x1],
                ((ulong)words[0x2] << 32) | words[0x3],
                ((ulong)words[0x4] << 32) | words[0x5],
                ((ulong)words[0x6] << 32) | words[0x7],
                ((ulong)words[0x8] << 32) | words[0x9],
                ((ulong)words[0xA] << 32) | words[0xB],
                ((ulong)words[0xC] << 32) | words[0xD],
                ((ulong)words[0xE] << 32) | words[0xF],
            };
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public byte[] ToArray(in bool islittleendian = true)
        => V.ToArray(islittleendian);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public BigInteger ToBigInteger() {
            // V is read as a non-negative number. Anything up to 2^511 − 1 is returned as it is.
            // Larger values have the sign bit set, and 2^512 is subtracted. Example: all ones,
            // 2^512 − 1, becomes -1, and the MinValue pattern 2^511 becomes -2^511.
            var unsignedValue = V.ToBigInteger();
            if (unsignedValue <= MaxValue.V)
                return unsignedValue;

            return unsignedValue - (BigInteger.One << 512);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Span<byte> ToSpan(in bool littleendian = true)
        => V.ToArray(littleendian);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static byte[] ToBigIntegerBytes(I512 value)
        => value.ToBigInteger().ToByteArray();

        /// <summary>
        /// The BigInteger goes through UI512.ToBigIntUI512, with the calc_multiple flag passed on,
        /// then is written as 64 bytes by Converts.FromBigInteger. Those bytes are read by the byte
        /// constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 ToI512(BigInteger value, bool calc_multiple = false)
        => new I512(Converts.Converts.FromBigInteger(UI512.ToBigIntUI512(value, calc_multiple), TypeSize));

        /// <summary>
        /// Splits a byte array into UI512 values through Converts.ToUI512, then rebuilds each one
        /// from its words as an I512.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512[] ToI512(byte[] bytes, bool islittleendian = true)
        => Converts.Converts.ToUI512(bytes, islittleendian).Select(ui => {
            return new I512(ui.ToValues());
        }).ToArray();

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static byte[] FromI512(I512[] I512s, bool islittleendian = true) {
            // Takes the raw UI512 of each element, so negative values are serialized as their
            // two's-complement bits.
            var values = I512s.Select(ui => ui.V).ToArray();

            return Converts.Converts.FromUI512(values, islittleendian);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static BigInteger ToBigIntI512(BigInteger value, bool calc_multiple = false)
        => ToI512(value, calc_multiple).ToBigInteger();

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static byte[] ToConstructorBytes(in int value) {
            // The int is widened to long so both overloads share one byte-building path.
            var i64 = (long)value;
            return ToConstructorBytes(in i64);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static byte[] ToConstructorBytes(in long value)
        => Converts.Converts.FromBigInteger(UI512.ToBigIntUI512((BigInteger)value, false), TypeSize);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static byte[] ToConstructorBytes(int[] value, bool islittleendian = true) {
            // Uses the int span constructor, so the array must hold exactly 16 elements or
            // ArgumentOutOfRangeException is thrown.
            I512 I512 = new(value, islittleendian);
            return I512.ToArray();
        }


        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static byte[] ToConstructorBytes(in long[] value, bool islittleendian = true) {
            // Uses the long span constructor, so exactly 8 elements are required.
            I512 I512 = new(value, islittleendian);
            return I512.ToArray();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public TypeCode GetTypeCode()
        => TypeCode.Object;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool ToBoolean(IFormatProvider provider)
        => !IsZero;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public byte ToByte(IFormatProvider provider)
        => (byte)this;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public char ToChar(IFormatProvider provider)
        => (char)this;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public DateTime ToDateTime(IFormatProvider provider)
        => throw new InvalidCastException();

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public decimal ToDecimal(IFormatProvider provider)
        => (decimal)this;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public double ToDouble(IFormatProvider provider)
        => (double)this;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public short ToInt16(IFormatProvider provider)
        => (short)this;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public int ToInt32(IFormatProvider provider)
        => (int)this;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public long ToInt64(IFormatProvider provider)
        => (long)this;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public sbyte ToSByte(IFormatProvider provider)
        => (sbyte)this;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public float ToSingle(IFormatProvider provider)
        => (float)this;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public string ToString(IFormatProvider provider)
        => ToString();

        /// <summary>
        /// "D" or "d" gives decimal text. The hex forms reverse ToArray's little-endian bytes so
        /// the most significant byte comes first. The binary forms pass the bytes as they are. Any
        /// other format returns an empty string rather than throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public string ToString(in string idx) => idx switch {
            "D" or "d" => ToString(),
            "X" => Converts.Converts.ToHex(this.ToArray().Reverse().ToArray(), false, false),
            "x" => Converts.Converts.ToHex(this.ToArray().Reverse().ToArray(), true, false),
            "X:0" => Converts.Converts.ToHex(this.ToArray().Reverse().ToArray(), false, true),
            "x:0" => Converts.Converts.ToHex(this.ToArray().Reverse().ToArray(), true, true),
            "B" or "b" => Converts.Converts.ToDual(this.ToArray(), false),
            "B:0" or "b:0" => Converts.Converts.ToDual(this.ToArray(), true),
            _ => string.Empty,
        };

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override string ToString()
        => ((BigInteger)this).ToString();

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public object ToType(Type conversionType, IFormatProvider provider)
        => conversionType == typeof(BigInteger) ? (BigInteger)this : Convert.ChangeType(ToDecimal(provider), conversionType, provider);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public ushort ToUInt16(IFormatProvider provider)
        => (ushort)this;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public uint ToUInt32(IFormatProvider provider)
        => (uint)this;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public ulong ToUInt64(IFormatProvider provider)
        => (ulong)this;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 Pow(I512 value, int exp)
        => new I512(Operations.Pow(value.V.ToValues(), exp, 16));

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static uint[] PowUI32(uint[] value, int exp)
        => Operations.Pow(value, exp, 16);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static int PowerOfTwoI32(in int exp)
        => Operations.PowerOfTwo(in exp);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 PowerOfTwo(in int exp, out bool overflow)
        => new I512(Operations.PowerOfTwoUI512(exp, out overflow));

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static uint[] PowerOfTwoUI32(in int exp, out bool overflow)
        => Operations.PowerOfTwoUI512(exp, out overflow);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public I512 Abs()
        => Abs(this);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I512 Abs(I512 value) {
            // MinValue always throws OverflowException, even with Checked off, because 2^511 does
            // not fit. Division and modulus rely on the shortcuts before their Abs calls to avoid
            // this for a MinValue divisor.
            if (value.Equals(MinValue)) {
                throw new OverflowException("Negating the minimum value of a twos complement number is invalid.");
            }
            if (value.Sign < 0) {
                // Negative values are negated through Operations.NegateSigned. Zero and positive
                // values are returned unchanged.
                var values = Operations.NegateSigned(value.V.ToValues(), 16);
                return new I512(values);
            }

            return value;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static void ITP(ref I512 value) {
            // Increments the caller's variable in place. With Checked on, MaxValue is rejected
            // here, and ++ repeats its own test.
            if (Checked && value == MaxValue) {
                throw new ArgumentCheckedException(nameof(ITP));
            }
            value++;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static void ITN(ref I512 value) {
            // Decrements the caller's variable in place. With Checked on, MinValue throws before
            // -- runs its own check.
            if (Checked && value == MinValue) {
                throw new ArgumentCheckedException(nameof(ITN));
            }
            value--;
        }
        #endregion

        /// <summary>
        /// The explicit IIntX&lt;I512&gt; members forward to the public methods of the same names,
        /// so calls through the interface behave the same as direct calls.
        /// </summary>
        string IIntX<I512>.ToString(in string idx) => this.ToString(in idx);
        Span<byte> IIntX<I512>.ToSpan(in bool littleendian) => this.ToSpan(in littleendian);
        byte[] IIntX<I512>.ToArray(in bool littleendian) => this.ToArray(in littleendian);
        uint[] IIntX<I512>.ToValues(in bool littleendian) => this.ToValues(in littleendian);
        void IIntX<I512>.CopyTo(Span<byte> bytes, in bool islittleendian) => this.CopyTo(bytes, in islittleendian);
    }
}

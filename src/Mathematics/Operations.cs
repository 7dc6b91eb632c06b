/*
 * The multi-word arithmetic behind the operators of the six large integer types. A value is a
 * uint array of 32-bit words, least significant first, and n is the width in words (4, 8 or 16);
 * words past an input's end read as zero and every result has n words, so a result wraps modulo
 * 2^(32n). The checked variants throw ArgumentCheckedException where the unchecked ones would
 * wrap, and division by zero throws DivideByZeroException. The Sign helpers classify the operand
 * signs of a signed operation: 0 means the result is zero, 1 or -1 the sign the result must have,
 * and -101 that any sign is right.
 */
using System;
using System.Numerics;
using velrotro.Exceptions;

namespace velrotro.Mathematics
{
    public static class Operations
    {
        /// <summary>
        /// Sign code for a result whose sign cannot show an overflow, such as the sum of a
        /// positive and a negative value.
        /// </summary>
        private const int AnySign = -101;

        /******************************** ADDITION AND SUBTRACTION ************************************/

        /// <summary>
        /// Sum of the first n words, with the carry out of the top word dropped.
        /// </summary>
        public static uint[] Addition(uint[] left, uint[] right, int n) => Add(left, right, n, out _);

        /// <summary>
        /// Sum of the first n words; a carry out of the top word throws ArgumentCheckedException.
        /// </summary>
        public static uint[] AdditionChecked(uint[] left, uint[] right, int n)
        {
            uint[] result = Add(left, right, n, out bool carry);
            return carry ? throw new ArgumentCheckedException(nameof(right)) : result;
        }

        /// <summary>
        /// Difference of the first n words, with the borrow out of the top word dropped.
        /// </summary>
        public static uint[] Subtract(uint[] left, uint[] right, int n) => Sub(left, right, n, out _);

        /// <summary>
        /// Difference of the first n words; a right side larger than the left throws
        /// ArgumentCheckedException.
        /// </summary>
        public static uint[] SubtractChecked(uint[] left, uint[] right, int n)
        {
            uint[] result = Sub(left, right, n, out bool borrow);
            return borrow ? throw new ArgumentCheckedException(nameof(right)) : result;
        }

        /******************************** MULTIPLICATION ************************************/

        /// <summary>
        /// Product of two four-word values, keeping the low four words.
        /// </summary>
        public static uint[] Multiplication(uint[] left, uint[] right) => Multiplication(left, right, 4, out _);

        /// <summary>
        /// Product of two four-word values; a product of 2^128 or more throws
        /// ArgumentCheckedException.
        /// </summary>
        public static uint[] MultiplicationChecked(uint[] left, uint[] right)
        {
            uint[] result = Multiplication(left, right, 4, out bool overflow);
            return overflow ? throw new ArgumentCheckedException(nameof(right)) : result;
        }

        /// <summary>
        /// Schoolbook product of the first n words, keeping the low n words; overflow tells whether
        /// the full product needed more.
        /// </summary>
        public static uint[] Multiplication(uint[] left, uint[] right, int n, out bool overflow)
        {
            uint[] product = new uint[2 * n];
            for (int i = 0; i < n; i++)
            {
                ulong a = Word(left, i);
                if (a == 0) continue;
                ulong carry = 0;
                for (int j = 0; j < n; j++)
                {
                    ulong t = a * Word(right, j) + product[i + j] + carry;
                    product[i + j] = (uint)t;
                    carry = t >> 32;
                }
                product[i + n] = (uint)carry;
            }
            overflow = product.AsSpan(n).IndexOfAnyExcept(0U) >= 0;
            return product[..n];
        }

        /******************************** DIVISION ************************************/

        /// <summary>
        /// Quotient of the first n words by a single-word divisor, with the remainder in n words.
        /// </summary>
        public static uint[] Division(uint[] left, uint right, int n, out uint[] remainder)
            => Division(left, new uint[] { right }, n, out remainder);

        /// <summary>
        /// Truncating quotient of the first n words, with the remainder in n words (Knuth's
        /// algorithm D). A zero divisor throws DivideByZeroException.
        /// </summary>
        public static uint[] Division(uint[] left, uint[] right, int n, out uint[] remainder)
        {
            int m = Length(left, n);
            int k = Length(right, n);
            if (k == 0) throw new DivideByZeroException(nameof(right));

            uint[] quotient = new uint[n];
            remainder = new uint[n];
            if (m < k || LessThenLE(left, right, n))
            {
                for (int i = 0; i < m; i++) remainder[i] = left[i];
                return quotient;
            }

            // Normalising moves the divisor's top bit to bit 31, so each estimated quotient word
            // is at most two too large.
            int s = BitOperations.LeadingZeroCount(right[k - 1]);
            uint[] v = new uint[k];
            uint[] u = new uint[m + 1];
            for (int i = 0; i < k; i++) v[i] = (uint)((((ulong)right[i] << 32) | Word(right, i - 1)) >> (32 - s));
            for (int i = 0; i <= m; i++) u[i] = (uint)((((ulong)Word(left, i) << 32) | Word(left, i - 1)) >> (32 - s));

            for (int j = m - k; j >= 0; j--)
            {
                ulong top = ((ulong)u[j + k] << 32) | u[j + k - 1];
                ulong qhat = top / v[k - 1];
                ulong rhat = top % v[k - 1];
                while (qhat > uint.MaxValue || (k > 1 && qhat * v[k - 2] > ((rhat << 32) | u[j + k - 2])))
                {
                    qhat--;
                    rhat += v[k - 1];
                    if (rhat > uint.MaxValue) break;
                }

                // Subtracts qhat times the divisor from the window u[j .. j + k].
                long borrow = 0;
                long t;
                for (int i = 0; i < k; i++)
                {
                    ulong p = qhat * v[i];
                    t = u[i + j] - borrow - (long)(uint)p;
                    u[i + j] = (uint)t;
                    borrow = (long)(p >> 32) - (t >> 32);
                }
                t = u[j + k] - borrow;
                u[j + k] = (uint)t;

                // The estimate was one too large: add the divisor back once.
                if (t < 0)
                {
                    qhat--;
                    ulong carry = 0;
                    for (int i = 0; i < k; i++)
                    {
                        ulong sum = (ulong)u[i + j] + v[i] + carry;
                        u[i + j] = (uint)sum;
                        carry = sum >> 32;
                    }
                    u[j + k] += (uint)carry;
                }
                quotient[j] = (uint)qhat;
            }

            // The remainder is what is left in u, shifted back by s.
            for (int i = 0; i < k; i++) remainder[i] = (uint)((((ulong)u[i + 1] << 32) | u[i]) >> s);
            return quotient;
        }

        /******************************** BITWISE ************************************/

        public static uint[] BitwiseAnd(uint[] left, uint[] right, int n) => Combine(left, right, n, (a, b) => a & b);

        /// <summary>
        /// AND with a single word: only the low word can keep bits.
        /// </summary>
        public static uint[] BitwiseAnd(uint[] left, uint right, int n) => BitwiseAnd(left, new uint[] { right }, n);

        public static uint[] BitwiseOr(uint[] left, uint[] right, int n) => Combine(left, right, n, (a, b) => a | b);

        /// <summary>
        /// OR with a single word, which touches only the low word.
        /// </summary>
        public static uint[] BitwiseOr(uint[] left, uint right, int n) => BitwiseOr(left, new uint[] { right }, n);

        public static uint[] BitwiseXor(uint[] left, uint[] right, int n) => Combine(left, right, n, (a, b) => a ^ b);

        /// <summary>
        /// XOR with a single word, which touches only the low word.
        /// </summary>
        public static uint[] BitwiseXor(uint[] left, uint right, int n) => BitwiseXor(left, new uint[] { right }, n);

        /// <summary>
        /// Flips every bit of every word; the result is as long as the input.
        /// </summary>
        public static uint[] BitwiseNot(uint[] value) => Array.ConvertAll(value, w => ~w);

        /// <summary>
        /// The unsigned types' NOT, the same bit flip as BitwiseNot.
        /// </summary>
        public static uint[] BitwiseNotUI(uint[] value) => BitwiseNot(value);

        /******************************** SHIFTS ************************************/

        /// <summary>
        /// Shifts the n words left by shift bits, filling with zeros; 32n or more gives zero.
        /// </summary>
        public static uint[] LeftShift(uint[] value, int shift, int n)
        {
            uint[] result = new uint[n];
            int words = shift / 32;
            int bits = shift % 32;
            for (int i = words; i < n; i++)
            {
                ulong pair = ((ulong)Word(value, i - words) << 32) | Word(value, i - words - 1);
                result[i] = (uint)(pair >> (32 - bits));
            }
            return result;
        }

        /// <summary>
        /// Logical right shift of the n words; 32n or more gives zero.
        /// </summary>
        public static uint[] RightShift(uint[] value, int shift, int n) => RightShift(value, shift, 0U, n);

        /// <summary>
        /// Right shift of the n words that fills the vacated high bits from the word fill; with
        /// fill 0xFFFFFFFF it is the arithmetic shift of a negative value.
        /// </summary>
        public static uint[] RightShift(uint[] value, int shift, uint fill, int n)
        {
            uint[] result = new uint[n];
            int words = shift / 32;
            int bits = shift % 32;
            for (int i = 0; i < n; i++)
            {
                int j = i + words;
                uint low = j < n ? Word(value, j) : fill;
                uint high = j + 1 < n ? Word(value, j + 1) : fill;
                result[i] = (uint)(((((ulong)high) << 32) | low) >> bits);
            }
            return result;
        }

        /******************************** NEGATION ************************************/

        /// <summary>
        /// Two's complement negation, ~value + 1, over the whole input.
        /// </summary>
        public static uint[] TwosComplement(uint[] value) => NegateSigned(value, value.Length);

        /// <summary>
        /// Two's complement negation, ~value + 1, over n words; negating zero gives zero.
        /// </summary>
        public static uint[] NegateSigned(uint[] value, int n)
        {
            uint[] result = new uint[n];
            ulong carry = 1;
            for (int i = 0; i < n; i++)
            {
                ulong t = (ulong)~Word(value, i) + carry;
                result[i] = (uint)t;
                carry = t >> 32;
            }
            return result;
        }

        /// <summary>
        /// The unsigned negation 2^(32n) - value, which is the same bit pattern as NegateSigned.
        /// </summary>
        public static uint[] NegateUnsigned(uint[] value, int n) => NegateSigned(value, n);

        /******************************** COMPARISON ************************************/

        /// <summary>
        /// Compares the first n words from the most significant down; true when left is smaller.
        /// </summary>
        public static bool LessThenLE(uint[] left, uint[] right, int n) => Compare(left, right, n) < 0;

        /// <summary>
        /// Compares the first n words from the most significant down; true when left is larger.
        /// </summary>
        public static bool GreaterThenLE(uint[] left, uint[] right, int n) => Compare(left, right, n) > 0;

        /******************************** POWERS ************************************/

        /// <summary>
        /// value to the power exp over four words, wrapping like Multiplication.
        /// </summary>
        public static uint[] Pow(uint[] value, int exp) => Pow(value, exp, 4);

        /// <summary>
        /// value to the power exp over n words by repeated squaring, wrapping like Multiplication;
        /// exp 0 gives 1 and a negative exp throws ArgumentOutOfRangeException.
        /// </summary>
        public static uint[] Pow(uint[] value, int exp, int n)
        {
            if (exp < 0) throw new ArgumentOutOfRangeException(nameof(exp));
            uint[] result = new uint[n];
            result[0] = 1;
            uint[] square = Multiplication(value, new uint[] { 1 }, n, out _);
            for (; exp > 0; exp >>= 1)
            {
                if ((exp & 1) == 1) result = Multiplication(result, square, n, out _);
                if (exp > 1) square = Multiplication(square, square, n, out _);
            }
            return result;
        }

        /// <summary>
        /// 2^exp as an int, for exp from 0 to 30; any other exp throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static int PowerOfTwo(in int exp)
            => exp is < 0 or > 30 ? throw new ArgumentOutOfRangeException(nameof(exp)) : 1 << exp;

        /// <summary>
        /// 2^exp in four words; overflow is set, and zero returned, when exp is outside 0 to 127.
        /// </summary>
        public static uint[] PowerOfTwoUI128(int exp, out bool overflow) => PowerOfTwo(exp, 4, out overflow);

        /// <summary>
        /// 2^exp in eight words; overflow is set, and zero returned, when exp is outside 0 to 255.
        /// </summary>
        public static uint[] PowerOfTwoUI256(int exp, out bool overflow) => PowerOfTwo(exp, 8, out overflow);

        /// <summary>
        /// 2^exp in sixteen words; overflow is set, and zero returned, when exp is outside 0 to
        /// 511.
        /// </summary>
        public static uint[] PowerOfTwoUI512(int exp, out bool overflow) => PowerOfTwo(exp, 16, out overflow);

        /******************************** SIGNS ************************************/

        /// <summary>
        /// A zero operand leaves the other's sign; equal signs must survive the addition, while
        /// mixed signs cannot overflow and accept any sign.
        /// </summary>
        public static int SignAddition(int leftSign, int rightSign)
            => leftSign == 0 ? rightSign : rightSign == 0 || leftSign == rightSign ? leftSign : AnySign;

        /// <summary>
        /// left - right: a zero right leaves left's sign and a zero left gives the opposite of
        /// right's; with opposite signs the result has left's sign, and equal signs cannot
        /// overflow.
        /// </summary>
        public static int SignSubtraction(int leftSign, int rightSign)
            => rightSign == 0 ? leftSign : leftSign == 0 ? -rightSign : leftSign != rightSign ? leftSign : AnySign;

        /// <summary>
        /// Zero when either operand is zero, else 1 for equal signs and -1 for different ones.
        /// </summary>
        public static int SignMultiplication(int leftSign, int rightSign) => leftSign * rightSign;

        /// <summary>
        /// The truncated quotient's sign, which follows the same rule as multiplication.
        /// </summary>
        public static int SignDivision(int leftSign, int rightSign) => leftSign * rightSign;

        /// <summary>
        /// The remainder takes the dividend's sign; a zero on either side gives zero.
        /// </summary>
        public static int SignModulo(int leftSign, int rightSign) => rightSign == 0 ? 0 : leftSign;

        /******************************** PRIVATE ************************************/

        private static uint Word(uint[] value, int index) => index >= 0 && index < value.Length ? value[index] : 0U;

        /// <summary>
        /// Number of words up to and including the highest non-zero one among the first n.
        /// </summary>
        private static int Length(uint[] value, int n)
        {
            int length = Math.Min(n, value.Length);
            while (length > 0 && value[length - 1] == 0) length--;
            return length;
        }

        private static int Compare(uint[] left, uint[] right, int n)
        {
            for (int i = n - 1; i >= 0; i--)
            {
                uint a = Word(left, i), b = Word(right, i);
                if (a != b) return a < b ? -1 : 1;
            }
            return 0;
        }

        private static uint[] Add(uint[] left, uint[] right, int n, out bool carryOut)
        {
            uint[] result = new uint[n];
            ulong carry = 0;
            for (int i = 0; i < n; i++)
            {
                ulong t = (ulong)Word(left, i) + Word(right, i) + carry;
                result[i] = (uint)t;
                carry = t >> 32;
            }
            carryOut = carry != 0;
            return result;
        }

        private static uint[] Sub(uint[] left, uint[] right, int n, out bool borrowOut)
        {
            uint[] result = new uint[n];
            long borrow = 0;
            for (int i = 0; i < n; i++)
            {
                long t = (long)Word(left, i) - Word(right, i) - borrow;
                result[i] = (uint)t;
                borrow = t < 0 ? 1 : 0;
            }
            borrowOut = borrow != 0;
            return result;
        }

        private static uint[] Combine(uint[] left, uint[] right, int n, Func<uint, uint, uint> operation)
        {
            uint[] result = new uint[n];
            for (int i = 0; i < n; i++) result[i] = operation(Word(left, i), Word(right, i));
            return result;
        }

        private static uint[] PowerOfTwo(int exp, int n, out bool overflow)
        {
            uint[] result = new uint[n];
            overflow = exp < 0 || exp >= 32 * n;
            if (!overflow) result[exp / 32] = 1U << (exp % 32);
            return result;
        }
    }
}

/*
 * Stores a signed 128-bit two's-complement integer in one UI128 field. Most operators split it
 * into four uint words with ToValues(true), pass them to an Operations helper, and rebuild the
 * result through the four-word constructor. Overloads taking other widths, primitives or
 * BigInteger convert the right operand to I128 first, then run the I128–I128 operator. The static
 * Checked flag is shared by every value: when set, +, -, *, ++, -- and most narrowing conversions
 * validate and throw ArgumentCheckedException. Parsing funnels through TryParse(string, style,
 * provider), and decimal text goes through BigInteger.
 */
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

namespace velrotro.DataTypes
{
    /// <summary>
    /// Explicit layout with one field at offset 0 makes the struct exactly the storage of its
    /// UI128. Being readonly, no member alters a value in place, so arithmetic and conversions
    /// produce new values. TypeSize (16) is the byte count that the byte-span constructor, the
    /// wide-type conversions and the hex reader depend on.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public readonly struct I128 : IIntX<I128>, IComparable, IComparable<I128>, IConvertible
    {
        /// <summary>
        /// The whole value. Sign tests V.V3 against 0x80000000, equality and hashing compare V
        /// directly, and arithmetic works on the four words from V.ToValues(true).
        /// </summary>
        [field: FieldOffset(0)]
        private readonly UI128 V;

        /// <summary>
        /// IntX size
        /// </summary>
        public const int TypeSize = 16;

        /// <summary>
        /// The sign for this instance.
        /// <para>(-1) = Negative, (0) = Zero, (1) = Positive</para>
        /// </summary>
        public int Sign => V.IsZero ? 0 : (V.V3 < 0x80000000U) ? 1 : -1;
        /// <summary>
        /// One, Zero and MinusOne are computed properties, so each read constructs a fresh value
        /// through the int constructor.
        /// </summary>
        public static I128 One => new(1);
        public static I128 Zero => new(0);
        /// <summary>
        /// Global switch shared by every I128 in the program, false by default as an auto-property
        /// bool. Off, +, -, * and the narrowing conversions take their unchecked branch. On, they
        /// test signs or ranges and throw ArgumentCheckedException. Division, modulo, bitwise
        /// operators, shifts and Pow do not read it themselves, but they can reach code that does,
        /// such as unary minus or a mixed-type conversion.
        /// </summary>
        public static bool Checked { get; set; }
        public bool IsZero
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => V == 0U;
        }
        public bool IsOne
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => V == 1U;
        }
        /// <summary>
        /// Builds -1 through the int constructor on each call and compares the stored words. The
        /// &gt;&gt; operator uses this to return -1 unchanged.
        /// </summary>
        public bool IsMinusOne
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => this.Equals(new I128(-1));
        }
        /// <summary>
        /// Each read allocates a new array. With the little-endian flag the last element is the
        /// most significant word, so int.MaxValue there clears only the sign bit, giving 2^127 − 1.
        /// The BigInteger bound 1 &lt;&lt; 127 used by the checked conversions matches this limit.
        /// </summary>
        public static I128 MaxValue
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => new(new uint[] { uint.MaxValue, uint.MaxValue, uint.MaxValue, int.MaxValue }, true);
        }
        public bool IsMinValue
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => this.Equals(MinValue);
        }
        public bool IsMaxValue
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => this.Equals(MaxValue);
        }
        /// <summary>
        /// Only the sign bit set, which is −2^127, the one value with no positive counterpart.
        /// Unary minus returns it unchanged and Abs throws for it, so division, modulo and &gt;&gt;
        /// test for it explicitly.
        /// </summary>
        public static I128 MinValue
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => new(new uint[] { 0U, 0U, 0U, 0x80000000 }, true);
        }
        public static I128 MinusOne { [MethodImpl(MethodImplOptions.AggressiveInlining)] get => new(-1); }

        /// <summary>
        /// A negative input must come out of the (UI128) cast with its sign bit set, or Sign,
        /// CompareTo and the -1 checks will not read it as negative. The implicit conversions from
        /// byte, char, short, sbyte and ushort all land here.
        /// </summary>
        public I128(in int value)
        {
            this.V = (UI128)value;
        }
        /// <summary>
        /// The uint conversion lands here so that uint.MaxValue stays 4294967295. Through the int
        /// constructor it would become -1.
        /// </summary>
        public I128(in long value)
        {
            this.V = (UI128)value;
        }
        /// <summary>
        /// Requires exactly TypeSize (16) bytes. The null comparison matches a default span, whose
        /// length of 0 fails the same test. The byte order flag goes to UI128 unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public I128(ReadOnlySpan<byte> values, bool islittleendian = true)
        {
            if (values == null || values.Length != TypeSize)
                throw new ArgumentOutOfRangeException(nameof(values), "values != 16");
            this.V = new UI128(values, islittleendian);
        }
        /// <summary>
        /// Exactly four words. Nearly every operator rebuilds its result here from a helper's
        /// uint[], so a helper result of another length surfaces as ArgumentOutOfRangeException
        /// rather than as a wrong value.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public I128(ReadOnlySpan<uint> values, bool islittleendian = true)
        {
            if (values == null || values.Length != 4)
                throw new ArgumentOutOfRangeException(nameof(values), "values != 4");
            this.V = new UI128(values, islittleendian);
        }
        /// <summary>
        /// Exactly two 64-bit halves, with the order flag handed to UI128 unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public I128(ReadOnlySpan<ulong> values, bool islittleendian = true)
        {
            if (values == null || values.Length != 2)
                throw new ArgumentOutOfRangeException(nameof(values), "values != 2");
            this.V = new UI128(values, islittleendian);
        }
        /// <summary>
        /// The signed ints are copied with SpanCopy into a four-element uint buffer so that the
        /// uint UI128 constructor can take them. The order flag is applied by UI128 afterwards, not
        /// during the copy.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public I128(ReadOnlySpan<int> values, bool islittleendian = true)
        {
            if (values == null || values.Length != 4)
                throw new ArgumentOutOfRangeException(nameof(values), "values != 4");
            uint[] valuesUI32 = new uint[4];
            int srcIndex = 0;
            Span<uint> dst = valuesUI32;
            int dstIndex = 0;
            int length = valuesUI32.Length;
            values.SpanCopy(in srcIndex, in dst, dstIndex, length);
            this.V = new UI128(new ReadOnlySpan<uint>(valuesUI32), islittleendian);
        }
        /// <summary>
        /// Same path for 64-bit halves: copied into a two-element ulong buffer, then given to UI128
        /// with the flag. ToConstructorBytes(long[]) builds through here.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public I128(ReadOnlySpan<long> values, bool islittleendian = true)
        {
            if (values == null || values.Length != 2)
                throw new ArgumentOutOfRangeException(nameof(values), "values != 2");
            ulong[] valuesUI64 = new ulong[2];
            int srcIndex = 0;
            Span<ulong> dst = valuesUI64;
            int dstIndex = 0;
            int length = valuesUI64.Length;
            values.SpanCopy(in srcIndex, in dst, dstIndex, length);
            this.V = new UI128(new ReadOnlySpan<ulong>(valuesUI64), islittleendian);
        }

        /// <summary>
        /// Unchecked, Operations.Addition sums the words with width 4 and the result is kept as is.
        /// Checked, SignAddition first classifies the operand signs. A classification of 0 returns
        /// zero at once, and -101 accepts whatever the word sum is. A classification of 1 or -1
        /// accepts the sum only if its Sign equals that value, and any other outcome throws
        /// ArgumentCheckedException. Example: if SignAddition gives 1 for two positives and
        /// MaxValue + 1 carries into the sign bit, Sign is -1 and the call throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator +(I128 left, I128 right)
        {
            if (!Checked)
                return new I128(velrotro.Mathematics.Operations.Addition(left.V.ToValues(true), right.V.ToValues(true), 4), true);
            int signResult = velrotro.Mathematics.Operations.SignAddition(left.Sign, right.Sign);
            if (signResult == 0)
                return 0;
            uint[] valueResult = velrotro.Mathematics.Operations.Addition(left.V.ToValues(true), right.V.ToValues(true), 4);
            I128 result = new(valueResult, true);
            if (signResult == -101 || signResult == -1 && (result.Sign == signResult) || signResult == 1 && (result.Sign == signResult))
                return result;
            throw new ArgumentCheckedException(nameof(right));
        }
        /// <summary>
        /// Mixed-type overloads convert the right operand with the conversions below first. Under
        /// Checked, an out-of-range UI128, I256, UI256, I512, UI512 or BigInteger therefore throws
        /// during the conversion, before any addition runs. uint and int widen without changing
        /// value.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator +(I128 left, UI128 right) => left + (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator +(I128 left, I256 right) => left + (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator +(I128 left, UI256 right) => left + (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator +(I128 left, I512 right) => left + (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator +(I128 left, UI512 right) => left + (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator +(I128 left, uint right) => left + (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator +(I128 left, ulong right) => left + (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator +(I128 left, int right) => left + (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator +(I128 left, long right) => left + (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator +(I128 left, BigInteger right) => left + (I128)right;
        /// <summary>
        /// Same scheme as +, using Subtract and SignSubtraction. Checked, equal operands return
        /// zero before classification. A zero difference has Sign 0, which fails the ±1 match and
        /// would throw whenever SignSubtraction reports 1 or -1. The -101 pass-through and the
        /// final throw work as in addition.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator -(I128 left, I128 right)
        {
            if (!Checked)
                return new I128(velrotro.Mathematics.Operations.Subtract(left.V.ToValues(true), right.V.ToValues(true), 4), true);
            if (left == right) return 0;
            int signResult = velrotro.Mathematics.Operations.SignSubtraction(left.Sign, right.Sign);
            if (signResult == 0)
                return 0;
            uint[] valueResult = velrotro.Mathematics.Operations.Subtract(left.V.ToValues(true), right.V.ToValues(true), 4);
            I128 result = new(valueResult, true);
            if (signResult == -101 || signResult == -1 && (result.Sign == signResult) || signResult == 1 && (result.Sign == signResult))
                return result;
            throw new ArgumentCheckedException(nameof(right));
        }
        /// <summary>
        /// As for +, the right operand is converted first, and a Checked conversion failure throws
        /// before the subtraction.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator -(I128 left, UI128 right) => left - (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator -(I128 left, I256 right) => left - (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator -(I128 left, UI256 right) => left - (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator -(I128 left, I512 right) => left - (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator -(I128 left, UI512 right) => left - (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator -(I128 left, uint right) => left - (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator -(I128 left, ulong right) => left - (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator -(I128 left, int right) => left - (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator -(I128 left, long right) => left - (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator -(I128 left, BigInteger right) => left - (I128)right;

        /// <summary>
        /// Unchecked, Operations.Multiplication is called with no width argument, and its words go
        /// straight to the four-word constructor. Checked, a 0 classification from
        /// SignMultiplication returns zero. Otherwise the product is accepted only when it equals
        /// the exact product and its Sign equals the classification, 1 or -1. Unlike + and -, there is no -101 pass-through, so
        /// any other classification throws ArgumentCheckedException.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator *(I128 left, I128 right)
        {
            if (!Checked)
                return new I128(velrotro.Mathematics.Operations.Multiplication(left.V.ToValues(true), right.V.ToValues(true)), true);
            int signResult = velrotro.Mathematics.Operations.SignMultiplication(left.Sign, right.Sign);
            if (signResult == 0)
                return 0;
            uint[] valueResult = velrotro.Mathematics.Operations.Multiplication(left.V.ToValues(true), right.V.ToValues(true));
            I128 result = new(valueResult, true);
            if ((BigInteger)left * (BigInteger)right != (BigInteger)result)
                throw new ArgumentCheckedException(nameof(right));
            if (signResult == -1 && (result.Sign == signResult) || signResult == 1 && (result.Sign == signResult))
                return result;
            throw new ArgumentCheckedException(nameof(right));
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator *(I128 left, UI128 right) => left * (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator *(I128 left, I256 right) => left * (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator *(I128 left, UI256 right) => left * (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator *(I128 left, I512 right) => left * (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator *(I128 left, UI512 right) => left * (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator *(I128 left, uint right) => left * (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator *(I128 left, ulong right) => left * (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator *(I128 left, int right) => left * (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator *(I128 left, long right) => left * (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator *(I128 left, BigInteger right) => left * (I128)right;

        /// <summary>
        /// Division does not read Checked, and the order of the shortcuts matters. A zero divisor
        /// throws, equal operands give 1, and a MinValue divisor gives 0 because every other
        /// dividend has a smaller magnitude. All three run before Abs, which throws
        /// OverflowException for MinValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator /(I128 left, I128 right)
        {
            if (right.Sign == 0)
                throw new DivideByZeroException(nameof(right));
            if (left == right) return 1;
            if (right == MinValue) return 0;
            // MinValue has no I128 magnitude for Abs, so that dividend is divided as a BigInteger.
            if (left == MinValue) return (I128)((BigInteger)left / (BigInteger)right);
            // SignDivision classifies the operand signs and a 0 classification returns zero. From
            // here on the work is on magnitudes, with signResult restoring the sign.
            int signResult = velrotro.Mathematics.Operations.SignDivision(left.Sign, right.Sign);
            if (signResult == 0)
                return 0;
            I128 leftabs = left.Abs();
            I128 rightabs = right.Abs();
            // Equal magnitudes mean a quotient of magnitude 1, so signResult itself, converted
            // from int, is the answer: −9 / 9 returns signResult directly.
            if (leftabs == rightabs) return signResult;
            // A unit divisor returns the dividend, negated when its sign differs from signResult.
            // A unit dividend that reaches the next test has a larger divisor and truncates to
            // zero.
            if (rightabs.IsOne)
                return left.Sign != signResult ? -left : left;
            if (leftabs.IsOne)
                return 0;
            // Truncation toward zero: 3 / -5 and -3 / 5 both give 0. Passing this test leaves
            // rightabs ≤ leftabs, so the magnitude quotient below is at least 1.
            if (rightabs > leftabs) return 0;
            // Division works on the two magnitudes with width 4 and discards the remainder, and
            // the sign is applied afterwards. For 7 and 2 the magnitude is 3, returned as -3 when
            // signResult is -1.
            I128 quotient = new(velrotro.Mathematics.Operations.Division(leftabs.V.ToValues(true), rightabs.V.ToValues(true), 4, out _), true);
            return quotient.Sign != signResult ? -quotient : quotient;
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator /(I128 left, UI128 right) => left / (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator /(I128 left, I256 right) => left / (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator /(I128 left, UI256 right) => left / (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator /(I128 left, I512 right) => left / (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator /(I128 left, UI512 right) => left / (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator /(I128 left, uint right) => left / (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator /(I128 left, ulong right) => left / (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator /(I128 left, int right) => left / (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator /(I128 left, long right) => left / (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator /(I128 left, BigInteger right) => left / (I128)right;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator %(I128 left, I128 right)
        {
            if (right.Sign == 0)
                throw new DivideByZeroException(nameof(right));
            // left is 0; therefore %=0
            if (left.Sign == 0) return 0;
            // right is 1 or -1; therefore %=0
            if (right.IsOne || right.IsMinusOne) return 0;
            // left == right; therefore %=0
            if (left == right) return 0;
            // left == -right; therefore %=0
            if (left == -right) return 0;
            // right == MinValue; therefore %= left
            if (right == MinValue) return left;
            // MinValue has no I128 magnitude for Abs, so that dividend is reduced as a BigInteger.
            if (left == MinValue) return (I128)((BigInteger)left % (BigInteger)right);
            // The shortcuts above have already removed zero dividends, unit and MinValue divisors,
            // and equal magnitudes of either sign. SignModulo then classifies the signs, and a 0
            // classification returns zero.
            int signResult = velrotro.Mathematics.Operations.SignModulo(left.Sign, right.Sign);
            if (signResult == 0)
                return 0;
            I128 leftabs = left.Abs();
            I128 rightabs = right.Abs();
            // A divisor larger in magnitude leaves the dividend untouched, sign included: -3 % 5
            // is -3 and 3 % -5 is 3.
            if (rightabs > leftabs) return left;
            // Only the remainder from Division is kept, and its sign is matched to signResult. For
            // -7 % 3 the magnitude remainder is 1, returned as -1 if the classification is -1. A
            // zero remainder, as in 6 % 3, goes through unary minus, which returns zero unchanged.
            _ = velrotro.Mathematics.Operations.Division(leftabs.V.ToValues(true), rightabs.V.ToValues(true), 4, out uint[] mod);
            I128 remainder = new(mod, true);
            return remainder.Sign != signResult ? -remainder : remainder;
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator %(I128 left, UI128 right) => left % (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator %(I128 left, I256 right) => left % (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator %(I128 left, UI256 right) => left % (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator %(I128 left, I512 right) => left % (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator %(I128 left, UI512 right) => left % (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator %(I128 left, uint right) => left % (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator %(I128 left, ulong right) => left % (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator %(I128 left, int right) => left % (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator %(I128 left, long right) => left % (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator %(I128 left, BigInteger right) => left % (I128)right;

        /// <summary>
        /// The bitwise operators hand the four words to Operations helpers and do not read Checked.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator ~(I128 value) => new(velrotro.Mathematics.Operations.BitwiseNot(value.V.ToValues(true)), true);
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator &(I128 left, I128 right) => new(velrotro.Mathematics.Operations.BitwiseAnd(left.V.ToValues(true), right.V.ToValues(true), 4), true);
        /// <summary>
        /// Mixed-type bitwise overloads convert the right operand first. Under Checked, a wide
        /// operand outside the I128 range throws instead of being cut to its first 16 bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator &(I128 left, UI128 right) => left & (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator &(I128 left, I256 right) => left & (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator &(I128 left, UI256 right) => left & (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator &(I128 left, I512 right) => left & (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator &(I128 left, UI512 right) => left & (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator &(I128 left, uint right) => left & (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator &(I128 left, ulong right) => left & (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator &(I128 left, int right) => left & (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator &(I128 left, long right) => left & (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator &(I128 left, BigInteger right) => left & (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator |(I128 left, I128 right) => new(velrotro.Mathematics.Operations.BitwiseOr(left.V.ToValues(true), right.V.ToValues(true), 4), true);
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator |(I128 left, UI128 right) => left | (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator |(I128 left, I256 right) => left | (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator |(I128 left, UI256 right) => left | (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator |(I128 left, I512 right) => left | (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator |(I128 left, UI512 right) => left | (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator |(I128 left, uint right) => left | (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator |(I128 left, ulong right) => left | (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator |(I128 left, int right) => left | (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator |(I128 left, long right) => left | (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator |(I128 left, BigInteger right) => left | (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator ^(I128 left, I128 right) => new(velrotro.Mathematics.Operations.BitwiseXor(left.V.ToValues(true), right.V.ToValues(true), 4), true);
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator ^(I128 left, UI128 right) => left ^ (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator ^(I128 left, I256 right) => left ^ (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator ^(I128 left, UI256 right) => left ^ (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator ^(I128 left, I512 right) => left ^ (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator ^(I128 left, UI512 right) => left ^ (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator ^(I128 left, uint right) => left ^ (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator ^(I128 left, ulong right) => left ^ (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator ^(I128 left, int right) => left ^ (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator ^(I128 left, long right) => left ^ (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator ^(I128 left, BigInteger right) => left ^ (I128)right;

        /// <summary>
        /// A count of 0 or a zero value returns the input. A negative count becomes a left shift by
        /// its absolute value, and -1 stays -1. The count is then reduced with &amp; 127, so counts
        /// act modulo 128: a shift of 129 moves by 1 and a shift of 128 by 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator >>(I128 value, int shiftr)
        {
            if (shiftr == 0)
                return value;
            if (value.Sign == 0)
                return value;
            if (shiftr < 0) return value << -shiftr;
            if (value.IsMinusOne) return value;
            shiftr &= 127;
            uint[] values;
            int sign = value.Sign;
            // Negative values other than MinValue use the RightShift overload that takes a fill
            // mask. Because sign is -1 in this branch, maskX is 0xFFFFFFFF. The shifted words then
            // pass through TwosComplement and unary minus before returning.
            if (!value.IsMinValue && sign == -1)
            {
                uint maskX = (uint)(sign < 0 ? -1 : 0);
                values = velrotro.Mathematics.Operations.RightShift(value.V.ToValues(true), shiftr, maskX, 4);
                return -new I128(velrotro.Mathematics.Operations.TwosComplement(values), true);
            }
            // Non-negative values and MinValue take the plain RightShift. For MinValue, sign is
            // -1, so the result is negated by unary minus.
            values = velrotro.Mathematics.Operations.RightShift(value.V.ToValues(true), shiftr, 4);
            return sign >= 0 ? new I128(values, true) : -new I128(values, true);
        }
        /// <summary>
        /// Mirrors &gt;&gt; for a zero count, a zero value and negative counts, and applies the
        /// same &amp; 127 reduction. LeftShift keeps four words, and the result is not tested for
        /// lost bits or a sign change, whatever Checked is.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator <<(I128 value, int shiftl)
        {
            if (shiftl == 0)
                return value;
            if (value.Sign == 0)
                return value;
            if (shiftl < 0) return value >> -shiftl;
            shiftl &= 127;
            uint[] values = velrotro.Mathematics.Operations.LeftShift(value.V.ToValues(true), shiftl, 4);
            return new I128(values, true);
        }

        /// <summary>
        /// Equality compares the stored words through Equals, so it is exact bit equality.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator ==(I128 left, I128 right) => left.Equals(right);
        /// <summary>
        /// Mixed equality converts the right operand first. With Checked set, an out-of-range UI128
        /// or wider value throws ArgumentCheckedException instead of comparing unequal. Unchecked,
        /// a wider value compares equal when its first 16 little-endian bytes match this value.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator ==(I128 left, UI128 right) => left == (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator ==(I128 left, I256 right) => left == (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator ==(I128 left, UI256 right) => left == (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator ==(I128 left, I512 right) => left == (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator ==(I128 left, UI512 right) => left == (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator ==(I128 left, int right) => left == (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator ==(I128 left, long right) => left == (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator ==(I128 left, BigInteger right) => left == (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator !=(I128 left, I128 right) => !(left == right);
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator !=(I128 left, UI128 right) => !(left == (I128)right);
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator !=(I128 left, I256 right) => !(left == (I128)right);
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator !=(I128 left, UI256 right) => !(left == (I128)right);
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator !=(I128 left, I512 right) => !(left == (I128)right);
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator !=(I128 left, UI512 right) => !(left == (I128)right);
        /// <summary>
        /// With an int, long or BigInteger on the right, !(left == right) resolves to the matching
        /// mixed == overload, so it follows the same conversion rules.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator !=(I128 left, int right) => !(left == right);
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator !=(I128 left, long right) => !(left == right);
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator !=(I128 left, BigInteger right) => !(left == right);
        /// <summary>
        /// Orderings go through CompareTo. Int and long operands are built directly with the
        /// constructors, which involve no Checked test. BigInteger and the wide types use the
        /// Checked-aware conversions.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator <(I128 left, I128 right) => left.CompareTo(right) < 0;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator <(I128 left, UI128 right) => left < (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator <(I128 left, I256 right) => left < (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator <(I128 left, UI256 right) => left < (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator <(I128 left, I512 right) => left < (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator <(I128 left, UI512 right) => left < (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator <(I128 left, int right) => left.CompareTo(new I128(right)) < 0;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator <(I128 left, long right) => left.CompareTo(new I128(right)) < 0;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator <(I128 left, BigInteger right) => left.CompareTo((I128)right) < 0;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator <=(I128 left, I128 right) => left.CompareTo(right) <= 0;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator <=(I128 left, UI128 right) => left <= (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator <=(I128 left, I256 right) => left <= (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator <=(I128 left, UI256 right) => left <= (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator <=(I128 left, I512 right) => left <= (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator <=(I128 left, UI512 right) => left <= (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator <=(I128 left, int right) => left.CompareTo(new I128(right)) <= 0;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator <=(I128 left, long right) => left.CompareTo(new I128(right)) <= 0;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator <=(I128 left, BigInteger right) => left.CompareTo((I128)right) <= 0;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator >(I128 left, I128 right) => left.CompareTo(right) > 0;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator >(I128 left, UI128 right) => left > (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator >(I128 left, I256 right) => left > (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator >(I128 left, UI256 right) => left > (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator >(I128 left, I512 right) => left > (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator >(I128 left, UI512 right) => left > (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator >(I128 left, int right) => left.CompareTo(new I128(right)) > 0;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator >(I128 left, long right) => left.CompareTo(new I128(right)) > 0;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator >(I128 left, BigInteger right) => left.CompareTo((I128)right) > 0;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator >=(I128 left, I128 right) => left.CompareTo(right) >= 0;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator >=(I128 left, UI128 right) => left >= (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator >=(I128 left, I256 right) => left >= (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator >=(I128 left, UI256 right) => left >= (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator >=(I128 left, I512 right) => left >= (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator >=(I128 left, UI512 right) => left >= (I128)right;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator >=(I128 left, int right) => left.CompareTo(new I128(right)) >= 0;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool operator >=(I128 left, long right) => left.CompareTo(new I128(right)) >= 0;
        public static bool operator >=(I128 left, BigInteger right) => left.CompareTo((I128)right) >= 0;

        /// <summary>
        /// Checked, the bound is tested first, so MaxValue throws before any addition, and below it
        /// value + 1 runs the checked addition as well. Unchecked, value + 1 takes the unchecked
        /// addition.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator ++(I128 value)
        {
            if (Checked)
            {
                if (value >= MaxValue)
                    throw new ArgumentCheckedException(nameof(value));
                return value + 1;
            }
            else return value + 1;
        }
        /// <summary>
        /// Mirror of ++: under Checked, MinValue throws before value - 1 runs the checked
        /// subtraction.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator --(I128 value)
        {
            if (Checked)
            {
                if (value <= MinValue)
                    throw new ArgumentCheckedException(nameof(value));
                return value - 1;
            }
            else return value - 1;
        }
        /// <summary>
        /// Unary plus rebuilds an equal value from the four words.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator +(I128 value) => new(value.V.ToValues(true), true);
        /// <summary>
        /// Zero and MinValue return themselves whatever Checked is, since MinValue has no positive
        /// counterpart. Other values become Zero - value, which under Checked runs the sign-checked
        /// subtraction.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 operator -(I128 value)
        {
            if (value.Sign == 0)
                return 0;
            if (value == MinValue)
                return value;
            return Zero - value;
        }

        /// <summary>
        /// byte, char, short, sbyte and ushort fit in an int, so they go through the int
        /// constructor without changing value. A char uses its code, so 'A' becomes 65.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator I128(byte value) => new((int)value);
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator I128(char value) => new((int)value);
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator I128(short value) => new((int)value);
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator I128(int value) => new(value);
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator I128(long value) => new(value);
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator I128(sbyte value) => new((int)value);
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator I128(ushort value) => new((int)value);
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator I128(uint value) => new((long)value);
        /// <summary>
        /// ulong goes through BigInteger so that values above long.MaxValue keep their value.
        /// ulong.MaxValue is below 2^127, so even with Checked this conversion passes its range
        /// test.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator I128(ulong value) => new BigInteger(value);
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator I128(UsIPtr<I128> value) => new(value.ToArray(), true);
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator I128(GcIPtr<I128> value) => new(value.ToArray(), true);
        /// <summary>
        /// Unchecked, ToI128 is called with calc_multiple false and no range test, so the value
        /// wraps modulo 2^128. Checked, the accepted range is [−2^127, 2^127). 2^127 itself throws
        /// ArgumentCheckedException, while −2^127 passes to ToI128 with calc_multiple false.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator I128(BigInteger value)
        {
            if (!Checked)
                return ToI128(value, false);
            BigInteger maxValue = BigInteger.One << 127;
            BigInteger minValue = -(BigInteger.One << 127);
            return value >= minValue && value < maxValue ? ToI128(value, false) : throw new ArgumentCheckedException(nameof(value));
        }
        /// <summary>
        /// Infinities and NaN throw OverflowException regardless of Checked. Finite values go
        /// through the BigInteger constructor, which drops the fraction (3.9 → 3, −3.9 → −3). They
        /// then go through the BigInteger conversion, so Checked decides what happens beyond the
        /// I128 range.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator I128(double value)
        {
            if (double.IsInfinity(value))
                throw new OverflowException(nameof(value));
            if (double.IsNaN(value))
                throw new OverflowException(nameof(value));
            return (I128)new BigInteger(value);
        }
        /// <summary>
        /// Unchecked reuses the words of the UI128 conversion. Checked goes through BigInteger and
        /// drops the fraction. Decimal magnitudes stay below 2^96, so the range test of the
        /// BigInteger conversion cannot fail here.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator I128(decimal value)
        {
            if (!Checked)
            {
                return new I128(((UI128)value).ToValues(true), true);
            }
            return (I128)new BigInteger(value);
        }
        /// <summary>
        /// Same path as the double conversion. float.MaxValue (about 3.4 × 10^38) exceeds 2^127
        /// (about 1.7 × 10^38), so some large finite floats are rejected by the Checked BigInteger
        /// conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator I128(float value)
        {
            if (float.IsInfinity(value))
                throw new OverflowException(nameof(value));
            if (float.IsNaN(value))
                throw new OverflowException(nameof(value));
            return (I128)new BigInteger(value);
        }
        /// <summary>
        /// Unchecked copies the 16 little-endian bytes unchanged, so a UI128 with its top bit set
        /// reads back as negative. Checked compares the UI128 with the BigInteger bounds [−2^127,
        /// 2^127) and throws outside them.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator I128(UI128 value)
        {
            if (!Checked)
                return new I128(value.ToArray(true), true);
            BigInteger maxValue = BigInteger.One << 127;
            BigInteger minValue = -(BigInteger.One << 127);
            return value >= minValue && value < maxValue ? new I128(value.ToArray(true), true) : throw new ArgumentCheckedException(nameof(value));
        }
        /// <summary>
        /// Unchecked keeps the first TypeSize bytes of the little-endian byte form and discards the
        /// rest. Checked applies the same [−2^127, 2^127) test as the UI128 conversion before
        /// taking those bytes. The UI256, I512 and UI512 conversions below follow this pattern.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator I128(I256 value)
        {
            if (!Checked)
                return new I128(value.ToArray(true).Take(TypeSize).ToArray(), true);
            BigInteger maxValue = BigInteger.One << 127;
            BigInteger minValue = -(BigInteger.One << 127);
            return value >= minValue && value < maxValue ? new I128(value.ToArray(true).Take(TypeSize).ToArray(), true) : throw new ArgumentCheckedException(nameof(value));
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator I128(UI256 value)
        {
            if (!Checked)
                return new I128(value.ToArray(true).Take(TypeSize).ToArray(), true);
            BigInteger maxValue = BigInteger.One << 127;
            BigInteger minValue = -(BigInteger.One << 127);
            return value >= minValue && value < maxValue ? new I128(value.ToArray(true).Take(TypeSize).ToArray(), true) : throw new ArgumentCheckedException(nameof(value));
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator I128(I512 value)
        {
            if (!Checked)
                return new I128(value.ToArray(true).Take(TypeSize).ToArray(), true);
            BigInteger maxValue = BigInteger.One << 127;
            BigInteger minValue = -(BigInteger.One << 127);
            return value >= minValue && value < maxValue ? new I128(value.ToArray(true).Take(TypeSize).ToArray(), true) : throw new ArgumentCheckedException(nameof(value));
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator I128(UI512 value)
        {
            if (!Checked)
                return new I128(value.ToArray(true).Take(TypeSize).ToArray(), true);
            BigInteger maxValue = BigInteger.One << 127;
            BigInteger minValue = -(BigInteger.One << 127);
            return value >= minValue && value < maxValue ? new I128(value.ToArray(true).Take(TypeSize).ToArray(), true) : throw new ArgumentCheckedException(nameof(value));
        }
        /// <summary>
        /// Unchecked returns (byte)V.V0. Checked requires V.V1, V.V2 and V.V3 to be zero and V.V0 ≤
        /// 255. A negative value has Sign -1, which needs V.V3 ≥ 0x80000000, so -1 throws here.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator byte(I128 value)
        {
            if (!Checked)
                return (byte)value.V.V0;
            if ((value.V.V1 | value.V.V2 | value.V.V3) != 0)
                throw new ArgumentCheckedException(nameof(value));
            if (value.V.V0 > byte.MaxValue)
                throw new ArgumentCheckedException(nameof(value));
            return checked((byte)value.V.V0);
        }
        /// <summary>
        /// Same rule as byte, with the limit char.MaxValue (65535), so negatives throw as well.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator char(I128 value)
        {
            if (!Checked)
                return (char)value.V.V0;
            if ((value.V.V1 | value.V.V2 | value.V.V3) != 0)
                throw new ArgumentCheckedException(nameof(value));
            if (value.V.V0 > char.MaxValue)
                throw new ArgumentCheckedException(nameof(value));
            return checked((char)value.V.V0);
        }
        /// <summary>
        /// short, int, sbyte and ushort share this shape. Unchecked casts V.V0. Checked first
        /// compares the whole value against the target's bounds through the int comparison
        /// overloads.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator short(I128 value)
        {
            if (!Checked)
                return (short)value.V.V0;
            if (value < short.MinValue || value > short.MaxValue)
                throw new ArgumentCheckedException(nameof(value));
            return (short)value.V.V0;
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator int(I128 value)
        {
            if (!Checked)
                return (int)value.V.V0;
            if (value < int.MinValue || value > int.MaxValue)
                throw new ArgumentCheckedException(nameof(value));
            return (int)value.V.V0;
        }
        /// <summary>
        /// The 64-bit result is built from V.V1 shifted left by 32, ORed with V.V0, before any
        /// test. Checked only adds the long-range comparison and returns the same result.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator long(I128 value)
        {
            long v0v1 = ((long)value.V.V1 << 32) | (long)value.V.V0;
            if (!Checked)
                return v0v1;
            if (value < long.MinValue || value > long.MaxValue)
                throw new ArgumentCheckedException(nameof(value));
            return v0v1;
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator sbyte(I128 value)
        {
            if (!Checked)
                return (sbyte)value.V.V0;
            if (value < sbyte.MinValue || value > sbyte.MaxValue)
                throw new ArgumentCheckedException(nameof(value));
            return (sbyte)value.V.V0;
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator ushort(I128 value)
        {
            if (!Checked)
                return (ushort)value.V.V0;
            if (value < ushort.MinValue || value > ushort.MaxValue)
                throw new ArgumentCheckedException(nameof(value));
            return checked((ushort)value.V.V0);
        }
        /// <summary>
        /// Checked requires V.V1, V.V2 and V.V3 to be zero. This also rejects every negative value,
        /// because their V.V3 is at least 0x80000000.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator uint(I128 value)
        {
            if (!Checked)
                return value.V.V0;
            if ((value.V.V1 | value.V.V2 | value.V.V3) != 0)
                throw new ArgumentCheckedException(nameof(value));
            return value.V.V0;
        }
        /// <summary>
        /// Built from V.V1 and V.V0 like the long conversion. Checked requires V.V2 and V.V3 to be
        /// zero, which rejects negatives as with uint.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator ulong(I128 value)
        {
            ulong v0v1 = ((ulong)value.V.V1 << 32) | (ulong)value.V.V0;
            if (!Checked)
                return v0v1;
            if ((value.V.V2 | value.V.V3) != 0)
                throw new ArgumentCheckedException(nameof(value));
            return v0v1;
        }
        /// <summary>
        /// Goes through BigInteger, whose double conversion rounds values beyond 2^53 to the
        /// nearest double. Checked is not read.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator double(I128 value) => (double)(BigInteger)value;
        /// <summary>
        /// The unchecked result keeps the sign and the low 96 bits of the magnitude by ANDing it with
        /// decimal.MaxValue (2^96 − 1), so 2^96 + 5 becomes 5 and −5 stays −5. Checked throws
        /// ArgumentCheckedException outside the decimal range and otherwise returns the same value.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator decimal(I128 value)
        {
            decimal valueMax = (decimal)BigInteger.CopySign(BigInteger.Abs((BigInteger)value) & (BigInteger)decimal.MaxValue, (BigInteger)value);
            if (!Checked)
                return valueMax;
            return (BigInteger)value < (BigInteger)decimal.MinValue || (BigInteger)value > (BigInteger)decimal.MaxValue
                ? throw new ArgumentCheckedException(nameof(value))
                : valueMax;
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator float(I128 value)
        {
            float valueMax = (float)(BigInteger)value;
            if (!Checked)
                return valueMax;
            return (BigInteger)value < (BigInteger)float.MinValue || (BigInteger)value > (BigInteger)float.MaxValue
                ? throw new ArgumentCheckedException(nameof(value))
                : valueMax;
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator UsIPtr<I128>(I128 value) => new(new I128[] { value });
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator GcIPtr<I128>(I128 value) => new(new I128[] { value });
        /// <summary>
        /// Goes through ToBigIntegerBytes, whose two's-complement bytes the BigInteger constructor
        /// reads back. The signed value that ToBigInteger produces therefore survives the round
        /// trip.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator BigInteger(I128 value) => new(ToBigIntegerBytes(value));
        /// <summary>
        /// Accepts only a boxed I128. Null or any other type throws InvalidOperationException
        /// instead of returning an ordering.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public int CompareTo(object obj)
        {
            if (obj is not null && obj is I128 other)
                return CompareTo(other);
            throw new InvalidOperationException();
        }
        /// <summary>
        /// Compares to.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns>System.Int32.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public int CompareTo(I128 other)
        {
            // Sign is compared first, so any negative orders below zero and any positive above it.
            // Only equal nonzero signs reach V.CompareTo on the stored words.
            if (Sign > other.Sign) return 1;
            if (Sign < other.Sign) return -1;
            // signs are equal
            if (Sign == 0 && other.Sign == 0) return 0;    // values are equal
            if (V == other.V) return 0;
            return V.CompareTo(other.V);
        }
        /// <summary>
        /// Same logic as the instance CompareTo. The two must stay identical for static and
        /// instance callers to agree.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static int CompareTo(I128 left, I128 right)
        {
            if (left.Sign > right.Sign) return 1;
            if (left.Sign < right.Sign) return -1;
            // signs are equal
            if (left.Sign == 0 && right.Sign == 0) return 0;    // values are equal
            if (left.V == right.V) return 0;
            return left.V.CompareTo(right.V);
        }
        /// <summary>
        /// Hashes V, and Equals also compares V, so equal values hash equally.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override int GetHashCode()
        {
            return V.GetHashCode();
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool Equals([NotNullWhen(true)] in I128 obj)
        {
            return V.Equals(obj.V);
        }
        /// <summary>
        /// Anything that is not an I128, null included, goes to ValueType.Equals, which returns
        /// false for it.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override bool Equals([NotNullWhen(true)] object obj)
        {
            return obj is I128 other ? V.Equals(other.V) : base.Equals(obj);
        }
        /// <summary>
        /// Rebuilds an equal value from its little-endian bytes.
        /// </summary>
        public I128 Copy()
        {
            return new I128(V.ToArray(true), true);
        }
        /// <summary>
        /// Copies to.
        /// </summary>
        /// <param name="bytes">The bytes.</param>
        /// <param name="islittleendian">if set to <c>true</c> [islittleendian].</param>
        public void CopyTo(Span<byte> bytes, in bool islittleendian = true)
        {
            V.CopyTo(bytes, in islittleendian);
        }
        /// <summary>
        /// Every Parse overload ends in Parse(string, style, IFormatProvider). That overload calls
        /// TryParse and turns a false result, such as null, empty text or a non-digit character,
        /// into ArgumentException.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 Parse(string value)
        {
            return Parse(value, System.Globalization.NumberStyles.Integer, NumberFormatInfo.CurrentInfo);
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 Parse(string value, System.Globalization.NumberStyles style)
        {
            return Parse(value, style, NumberFormatInfo.CurrentInfo);
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 Parse(string value, System.IFormatProvider provider)
        {
            return Parse(value, System.Globalization.NumberStyles.Integer, NumberFormatInfo.GetInstance(provider));
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 Parse(string value, System.Globalization.NumberStyles style, IFormatProvider provider)
        {
            if (!TryParse(value, style, provider, out I128 result))
                throw new ArgumentException(null, nameof(value));
            return result;
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 Parse(System.ReadOnlySpan<char> value, System.IFormatProvider provider)
        {
            return Parse(value, System.Globalization.NumberStyles.Integer, NumberFormatInfo.GetInstance(provider));
        }
        /// <summary>
        /// The characters are joined into a string and parsed the same way as a string input.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 Parse(System.ReadOnlySpan<char> value, System.Globalization.NumberStyles style = System.Globalization.NumberStyles.Integer, IFormatProvider provider = default)
        {
            return Parse(string.Join(string.Empty, value.ToArray()), style, NumberFormatInfo.GetInstance(provider));
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool TryParse([NotNullWhen(true)] string value, out I128 result)
        {
            return TryParse(value, System.Globalization.NumberStyles.Integer, NumberFormatInfo.CurrentInfo, out result);
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool TryParse([NotNullWhen(true)] string value, System.Globalization.NumberStyles style, IFormatProvider provider, out I128 result)
        {
            // Zero is assigned before any exit, so every false return leaves 0. Null and empty
            // text fail at once.
            result = Zero;
            if (string.IsNullOrEmpty(value))
                return false;
            // The x test runs first, and a 0x prefix cannot match it because it starts with 0. A
            // bare prefix leaves an empty string, which the hex reader turns into 0.
            if (value.StartsWith("x", StringComparison.OrdinalIgnoreCase))
            {
                style |= System.Globalization.NumberStyles.AllowHexSpecifier;
                value = value[1..];
            }
            else if (value.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                style |= System.Globalization.NumberStyles.AllowHexSpecifier;
                value = value[2..];
            }
            // Only the AllowHexSpecifier flag of style selects the reader here.
            if ((style & System.Globalization.NumberStyles.AllowHexSpecifier) == System.Globalization.NumberStyles.AllowHexSpecifier)
                return TryParseHex(value, out result);
            return TryParseNum(value, out result);
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool TryParse(System.ReadOnlySpan<char> value, out I128 result)
        {
            return TryParse(string.Join(string.Empty, value.ToArray()), System.Globalization.NumberStyles.Integer, NumberFormatInfo.CurrentInfo, out result);
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool TryParse(System.ReadOnlySpan<char> value, System.IFormatProvider provider, out I128 result)
        {
            return TryParse(string.Join(string.Empty, value.ToArray()), System.Globalization.NumberStyles.Integer, provider, out result);
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static bool TryParse(System.ReadOnlySpan<char> value, System.Globalization.NumberStyles style, IFormatProvider provider, out I128 result)
        {
            return TryParse(string.Join(string.Empty, value.ToArray()), style, provider, out result);
        }
        /// <summary>
        /// Underscores are removed first, so "1_000" reads as 1000. A single leading '-' is noted
        /// and stripped. The digits build the magnitude as result * 10 + digit, and the sign is
        /// applied at the end: "-42" gives 4, then 42, then -42. Any other character, including '+'
        /// or whitespace, returns false.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        private static bool TryParseNum(string _value, out I128 result)
        {
            result = Zero;
            string value = _value.Replace("_", string.Empty);
            if (value.Length == 0 || value == "-")
                return false;
            bool negativeSigned = value[0] == '-';
            if (value[0] == '-')
                value = value[1..];
            foreach (char c in value)
            {
                byte b;
                if (c >= '0' && c <= '9')
                    b = (byte)(c - 48);
                else
                    return false;
                // These steps use the I128 * and + operators. Under Checked, a number too large
                // for the sign test throws ArgumentCheckedException from the arithmetic rather
                // than returning false.
                result *= 10;
                result += b;
            }
            if (negativeSigned)
                result = -result;
            return true;
        }
        /// <summary>
        /// Underscores are removed, and any other non-hex character returns false. Input longer
        /// than 32 hex digits throws OverflowException instead of returning false. Exactly 32
        /// digits fill the 16 bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        private static bool TryParseHex(string _value, out I128 result)
        {
            result = Zero;
            string value = _value.Replace("_", string.Empty);
            if (!value.All(char.IsAsciiHexDigit))
                return false;
            if (value.Length > 32)
                throw new OverflowException();
            byte[] bytes = FromHexString(value);
            // FromHexString yields the most significant byte first. Reversing gives little-endian
            // order, and copying into a zeroed 16-byte buffer zero-extends shorter input. So "FF"
            // is 255, not -1, while 32 digits starting with 8–F give a negative value.
            Array.Reverse(bytes);
            byte[] buffer = new byte[TypeSize];
            Array.Copy(bytes, buffer, bytes.Length);
            result = new I128(buffer, true);
            return true;
        }
        /// <summary>
        /// Odd-length input gets a leading 0 so the digits pair up: "ABC" becomes "0ABC", giving
        /// the bytes 0x0A then 0xBC.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        private static byte[] FromHexString(string hex)
        {
            int hexLen = hex.Length;
            hex = (hexLen & 1) != 0
                ? "0" + hex
                : hex;
            hexLen = hex.Length >> 1;
            byte[] bytes = new byte[hex.Length >> 1];
            // evaluate hex
            for (int i = 0; i < hexLen; ++i)
                bytes[i] = (byte)((FromHexChar(hex[i << 1]) << 4) + FromHexChar(hex[(i << 1) + 1]));
            return bytes;
        }
        /// <summary>
        /// Maps a digit by subtracting 0x30 below ':' ('7' → 7), 0x37 below 'a' ('F', 0x46 → 15)
        /// and 0x57 otherwise ('f', 0x66 → 15).
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        private static int FromHexChar(char hex)
        {
            int c = hex;
            return c - (c < 0x3A ? 0x30 : c < 0x61 ? 0x37 : 0x57);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public uint[] ToValues(in bool islittleendian = true) => V.ToValues(islittleendian);
        /// <summary>
        /// Pairs the four words into two ulongs. With the little-endian flag it uses words 1:0 and
        /// 3:2 (upper:lower), otherwise 0:1 and 2:3, following the order V.ToValues returned them
        /// in.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public ulong[] ToValuesUI64(in bool islittleendian = true)
        {
            uint[] values = V.ToValues(islittleendian);
            return islittleendian
                ? new ulong[] { ((ulong)values[1] << 32) | values[0], ((ulong)values[3] << 32) | values[2] }
                : new ulong[] { ((ulong)values[0] << 32) | values[1], ((ulong)values[2] << 32) | values[3] };
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public byte[] ToArray(in bool islittleendian = true) => V.ToArray(islittleendian);
        /// <summary>
        /// Treats V.ToBigInteger() as the unsigned reading of the bits. Readings up to 2^127 − 1
        /// are returned as they are, and larger ones have 2^128 subtracted. So the all-ones pattern
        /// 2^128 − 1 becomes −1, and 2^127 becomes −2^127.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public BigInteger ToBigInteger()
        {
            BigInteger result = V.ToBigInteger();
            if (result <= (BigInteger)MaxValue.V)
                return result;
            return result - (BigInteger.One << 128);
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Span<byte> ToSpan(in bool littleendian = true) => V.ToArray(littleendian);
        /// <summary>
        /// BigInteger.ToByteArray gives the shortest little-endian two's-complement form, not a
        /// fixed 16 bytes: −1 yields the single byte 0xFF, and 128 yields 0x80, 0x00.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static byte[] ToBigIntegerBytes(I128 value)
        {
            return value.ToBigInteger().ToByteArray();
        }
        /// <summary>Convert from <see cref="BigInteger"/> to <see cref="I128"/></summary>
        /// <param name="value"></param>
        /// <returns><see cref="I128"/></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 ToI128(BigInteger value, bool calc_multiple = false)
        {
            // calc_multiple goes to UI128.ToBigIntUI128 unchanged, and Converts.FromBigInteger
            // then produces the TypeSize bytes that the byte constructor requires. The BigInteger
            // conversion passes true when Checked is off, and false after its own range test.
            return new I128(velrotro.Converts.Converts.FromBigInteger(UI128.ToBigIntUI128(value, calc_multiple), TypeSize), true);
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128[] ToI128(byte[] bytes, bool islittleendian = true)
        {
            // Each UI128 that Converts.ToUI128 produces is rebuilt from its words, so the bits are
            // unchanged and Sign decides which results are negative.
            return velrotro.Converts.Converts.ToUI128(bytes, islittleendian).Select(ui => new I128(ui.ToValues(true), true)).ToArray();
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static byte[] FromI128(I128[] i128s, bool islittleendian = true)
        {
            // Reads the private V of each element so the bits reach Converts.FromUI128 unchanged.
            // This is the counterpart of ToI128(byte[]).
            UI128[] ui128s = i128s.Select(ui => ui.V).ToArray();
            return velrotro.Converts.Converts.FromUI128(ui128s, islittleendian);
        }

        /// <summary>Convert from <see cref="BigInteger"/> to <see cref="I128"/> and <see cref="BigInteger"/></summary>
        /// <param name="value"></param>
        /// <returns><see cref="BigInteger"/></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static BigInteger ToBigIntI128(BigInteger value, bool calc_multiple = false)
        {
            // Passes the value through I128 and back. The result is what an I128 built by ToI128
            // with the same calc_multiple holds, expressed as a signed BigInteger.
            return ToI128(value, calc_multiple).ToBigInteger();
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static byte[] ToConstructorBytes(in int value)
        {
            // Widened to long so that both scalar overloads share one path, and a negative int
            // keeps its sign.
            long longValue = value;
            return ToConstructorBytes(longValue);
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static byte[] ToConstructorBytes(in long value)
        {
            // Uses the same UI128.ToBigIntUI128 and Converts.FromBigInteger steps as ToI128 with
            // calc_multiple false, producing the TypeSize bytes the byte constructor accepts.
            return velrotro.Converts.Converts.FromBigInteger(UI128.ToBigIntUI128(value, false), TypeSize);
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static byte[] ToConstructorBytes(int[] value, bool islittleendian = true)
        {
            // The array overloads require 4 ints or 2 longs through the span constructors. They
            // always return the little-endian byte form, whatever islittleendian says about the
            // input.
            return new I128(value, islittleendian).ToArray(true);
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static byte[] ToConstructorBytes(in long[] value, bool islittleendian = true)
        {
            return new I128(value, islittleendian).ToArray(true);
        }

        /// <summary>
        /// TypeCode.Object tells System.Convert that this is not one of the built-in numeric types.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public TypeCode GetTypeCode()
        {
            return TypeCode.Object;
        }
        /// <summary>
        /// Any nonzero value, negative included, converts to true.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public bool ToBoolean(IFormatProvider provider)
        {
            return !IsZero;
        }

        /// <summary>
        /// The IConvertible members below forward to the explicit operators, so Checked decides
        /// whether out-of-range values throw or are truncated.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public byte ToByte(IFormatProvider provider)
        {
            return (byte)this;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public char ToChar(IFormatProvider provider)
        {
            return (char)this;
        }

        /// <summary>
        /// Always throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public DateTime ToDateTime(IFormatProvider provider)
        {
            throw new InvalidCastException();
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public decimal ToDecimal(IFormatProvider provider)
        {
            return (decimal)this;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public double ToDouble(IFormatProvider provider)
        {
            return (double)this;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public short ToInt16(IFormatProvider provider)
        {
            return (short)this;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public int ToInt32(IFormatProvider provider)
        {
            return (int)this;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public long ToInt64(IFormatProvider provider)
        {
            return (long)this;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public sbyte ToSByte(IFormatProvider provider)
        {
            return (sbyte)this;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public float ToSingle(IFormatProvider provider)
        {
            return (float)this;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public string ToString(IFormatProvider provider)
        {
            return ToString();
        }
        /// <summary>
        /// Codes are matched exactly. X and x differ only in the second argument passed to ToHex,
        /// and both reverse the little-endian bytes into most-significant-first order. The ':0'
        /// variants pass true as ToHex's last argument. b and B give ToDual the little-endian bytes
        /// without reversing. d and D produce decimal, and any other code, null included, yields an
        /// empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public string ToString(in string idx)
        {
            return idx switch
            {
                "d" or "D" => ToString(),
                "X" => velrotro.Converts.Converts.ToHex(ToArray(true).Reverse().ToArray(), false, false),
                "x" => velrotro.Converts.Converts.ToHex(ToArray(true).Reverse().ToArray(), true, false),
                "X:0" => velrotro.Converts.Converts.ToHex(ToArray(true).Reverse().ToArray(), false, true),
                "x:0" => velrotro.Converts.Converts.ToHex(ToArray(true).Reverse().ToArray(), true, true),
                "b" or "B" => velrotro.Converts.Converts.ToDual(ToArray(true), false),
                "b:0" or "B:0" => velrotro.Converts.Converts.ToDual(ToArray(true), true),
                _ => string.Empty,
            };
        }
        /// <summary>
        /// Decimal text comes from the BigInteger conversion, so negatives print with a leading
        /// minus sign, as in "-1" for MinusOne.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public override string ToString()
        {
            return ((BigInteger)this).ToString();
        }

        /// <summary>
        /// A BigInteger target gets the exact value. Every other target goes through ToDecimal
        /// first, so the decimal conversion's Checked rule and 96-bit masking apply before
        /// System.Convert.ChangeType sees the value.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public object ToType(Type conversionType, IFormatProvider provider)
        {
            return conversionType == typeof(BigInteger) ? (BigInteger)this : System.Convert.ChangeType(ToDecimal(provider), conversionType, provider);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public ushort ToUInt16(IFormatProvider provider)
        {
            return (ushort)this;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public uint ToUInt32(IFormatProvider provider)
        {
            return (uint)this;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public ulong ToUInt64(IFormatProvider provider)
        {
            return (ulong)this;
        }

        /// <summary>
        /// Works on the raw words of value and does not read Checked. The helper's words go through
        /// the four-word constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 Pow(I128 value, int exp)
        {
            uint[] values = velrotro.Mathematics.Operations.Pow(value.V.ToValues(true), exp);
            return new I128(values, true);
        }
        /// <summary>
        /// Raw pass-through to Operations.Pow for callers that hold words rather than an I128.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static uint[] PowUI32(uint[] value, int exp)
        {
            return velrotro.Mathematics.Operations.Pow(value, exp);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static int PowerOfTwoI32(in int exp) => velrotro.Mathematics.Operations.PowerOfTwo(in exp);
        /// <summary>
        /// The value is built even when the helper reports overflow, so callers must test the
        /// overflow flag themselves.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 PowerOfTwo(in int exp, out bool overflow) => new(velrotro.Mathematics.Operations.PowerOfTwoUI128(exp, out overflow), true);
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static uint[] PowerOfTwoUI32(in int exp, out bool overflow) => velrotro.Mathematics.Operations.PowerOfTwoUI128(exp, out overflow);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public I128 Abs()
        {
            return Abs(this);
        }
        /// <summary>
        /// Throws OverflowException for MinValue whatever Checked is, because 2^127 does not fit.
        /// Division and modulo call Abs, so they screen out MinValue divisors before reaching it.
        /// Negative values are negated with NegateSigned on the four words; zero and positive
        /// values return unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static I128 Abs(I128 value)
        {
            if (value.Equals(MinValue))
                throw new OverflowException("Negating the minimum value of a twos complement number is invalid.");
            return value.Sign < 0
                ? new I128(velrotro.Mathematics.Operations.NegateSigned(value.V.ToValues(true), 4), true)
                : value;
        }

        /// <summary>
        /// Checked, MaxValue throws with the message "ITP" before incrementing. value++ then runs
        /// the ++ operator, which under Checked repeats its own bound test. The caller's variable
        /// is replaced through the ref.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static void ITP(ref I128 value)
        {
            if (Checked)
                if (value == MaxValue)
                    throw new ArgumentCheckedException("ITP");
            value++;
        }
        /// <summary>
        /// Mirror of ITP for MinValue and the -- operator, with the message "ITN".
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static void ITN(ref I128 value)
        {
            if (Checked)
                if (value == MinValue)
                    throw new ArgumentCheckedException("ITN");
            value--;
        }

        /// <summary>
        /// The explicit IIntX implementations forward to the public members, so interface callers
        /// and direct callers get identical behavior.
        /// </summary>
        string IIntX<I128>.ToString(in string idx) => ToString(idx);
        Span<byte> IIntX<I128>.ToSpan(in bool littleendian) => ToSpan(in littleendian);
        byte[] IIntX<I128>.ToArray(in bool littleendian) => ToArray(in littleendian);
        uint[] IIntX<I128>.ToValues(in bool littleendian) => ToValues(in littleendian);
        void IIntX<I128>.CopyTo(Span<byte> bytes, in bool littleendian) => CopyTo(bytes, in littleendian);
    }
}

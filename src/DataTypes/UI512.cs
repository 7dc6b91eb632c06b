/*
 * Represents a 512-bit unsigned integer as sixteen 32-bit words at fixed offsets, with V0 the
 * least significant. Arithmetic, bitwise, shift and ordering operators are built on Operations
 * helpers. Each helper gets the operands' word arrays through the private V property, which
 * allocates a fresh array, along with the count 16. The helper's result is wrapped into a new
 * value through a constructor, so nothing is changed in place. Overloads taking I128, UI128, I256,
 * UI256 or I512 convert the right operand with this type's implicit conversions and then reuse the
 * UI512 operator. The static Checked flag is shared by every value and caller; it selects the
 * checked helpers and makes conversions, mixed-type operators and BigInteger overloads throw
 * ArgumentCheckedException for negative, out-of-range or overflowing input.
 */
using velrotro.Converts;
using velrotro.Exceptions;
using velrotro.Mathematics;
using velrotro.Pointers;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace velrotro.DataTypes
{
    /// <summary>
    /// Explicit layout fixes the struct at exactly TypeSize bytes. Word Vn sits at byte offset 4·n,
    /// so V0 occupies bytes 0–3 and V15 bytes 60–63, and no two fields overlap.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public readonly unsafe struct UI512 : IIntX<UI512>, IComparable, IComparable<UI512>, IConvertible
    {
        /// <summary>
        /// Size in bytes, 64. It is the exact length the byte span constructor demands and
        /// the upper limit for CopyTo. It also sizes the zeroed buffer used by the mixed-width
        /// conversions and hex parsing. TypeSize / sizeof(UInt32) = 16 and TypeSize /
        /// sizeof(UInt64) = 8 are the lengths the word constructors require.
        /// </summary>
        public const Int32 TypeSize = 64;

        #region Fields

        /// <summary>
        /// UI512.V0
        /// </summary>
        [FieldOffset(0)]
        public readonly UInt32 V0;

        /// <summary>
        /// UI512.V1
        /// </summary>
        [FieldOffset(4)]
        public readonly UInt32 V1;

        /// <summary>
        /// UI512.V2
        /// </summary>
        [FieldOffset(8)]
        public readonly UInt32 V2;

        /// <summary>
        /// UI512.V3
        /// </summary>
        [FieldOffset(12)]
        public readonly UInt32 V3;

        /// <summary>
        /// UI512.V4
        /// </summary>
        [FieldOffset(16)]
        public readonly UInt32 V4;

        /// <summary>
        /// UI512.V5
        /// </summary>
        [FieldOffset(20)]
        public readonly UInt32 V5;

        /// <summary>
        /// UI512.V6
        /// </summary>
        [FieldOffset(24)]
        public readonly UInt32 V6;

        /// <summary>
        /// UI512.V7
        /// </summary>
        [FieldOffset(28)]
        public readonly UInt32 V7;

        /// <summary>
        /// UI512.V8
        /// </summary>
        [FieldOffset(32)]
        public readonly UInt32 V8;

        /// <summary>
        /// UI512.V9
        /// </summary>
        [FieldOffset(36)]
        public readonly UInt32 V9;

        /// <summary>
        /// UI512.V10
        /// </summary>
        [FieldOffset(40)]
        public readonly UInt32 V10;

        /// <summary>
        /// UI512.V11
        /// </summary>
        [FieldOffset(44)]
        public readonly UInt32 V11;

        /// <summary>
        /// UI512.V12
        /// </summary>
        [FieldOffset(48)]
        public readonly UInt32 V12;

        /// <summary>
        /// UI512.V13
        /// </summary>
        [FieldOffset(52)]
        public readonly UInt32 V13;

        /// <summary>
        /// UI512.V14
        /// </summary>
        [FieldOffset(56)]
        public readonly UInt32 V14;

        /// <summary>
        /// UI512.V15
        /// </summary>
        [FieldOffset(60)]
        public readonly UInt32 V15;
        #endregion

        #region Properties
        /// <summary>
        /// A static setting, so changing it alters behaviour for all UI512 operations at once. When
        /// true: +, -, ++ and -- use the checked helpers; multiplication throws when the helper
        /// reports overflow; the BigInteger overloads range-check their operand; and narrowing or
        /// signed-source conversions throw ArgumentCheckedException instead of truncating or
        /// reinterpreting bits.
        /// </summary>
        public static Boolean Checked { get; set; }

        /// <summary>
        /// Built anew on each read through the UInt32 constructor (V0 = 1, every other word 0). ++
        /// and -- pass its word array as the second operand.
        /// </summary>
        public static UI512 One
        {
            [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
            get => new UI512(1U);
        }

        /// <summary>
        /// Also what MinValue returns. TryParse assigns it to result before any other work.
        /// </summary>
        public static UI512 Zero
        {
            [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
            get => new UI512(0U);
        }

        /// <summary>
        /// Index 0 is V0, the least significant word. Each access goes through V and so builds the
        /// whole 16-word array; an index outside 0–15 throws IndexOutOfRangeException from that
        /// array.
        /// </summary>
        private UInt32 this[in Int32 index]
        {
            [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
            get => V[index];
        }

        /// <summary>
        /// Bridge between the sixteen named fields and the word arrays that the Operations helpers
        /// consume. The getter allocates a new array in V0..V15 order on every read, so changing an
        /// element of the returned array never alters the struct. The init accessor copies elements
        /// 0–15 of an array into the fields and is usable only during construction, as in the byte
        /// span constructor.
        /// </summary>
        private UInt32[] V
        {
            // The assigned array must hold at least 16 elements: extra elements are ignored, and a
            // shorter array throws IndexOutOfRangeException before any field is set.
            [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
            init => (V0, V1, V2, V3, V4, V5, V6, V7, V8, V9, V10, V11, V12, V13, V14, V15) = (value[0],
                                                                                              value[1],
                                                                                              value[2],
                                                                                              value[3],
                                                                                              value[4],
                                                                                              value[5],
                                                                                              value[6],
                                                                                              value[7],
                                                                                              value[8],
                                                                                              value[9],
                                                                                              value[10],
                                                                                              value[11],
                                                                                              value[12],
                                                                                              value[13],
                                                                                              value[14],
                                                                                              value[15]);
            [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
            get => new UInt32[] { V0, V1, V2, V3, V4, V5, V6, V7, V8, V9, V10, V11, V12, V13, V14, V15 };
        }

        /// <summary>
        /// ORing all sixteen words is zero only when every word is zero, so a single comparison
        /// answers the test.
        /// </summary>
        public Boolean IsZero
        {
            [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
            get => (V[0] |
                    V[1] |
                    V[2] |
                    V[3] |
                    V[4] |
                    V[5] |
                    V[6] |
                    V[7] |
                    V[8] |
                    V[9] |
                    V[10] |
                    V[11] |
                    V[12] |
                    V[13] |
                    V[14] |
                    V[15]) == 0U;
        }

        /// <summary>
        /// V0 ^ 1 is zero only when V0 equals 1, and ORing that with the other fifteen words yields
        /// zero only for the value 1. For V0 = 3 the XOR gives 2 and the test fails.
        /// </summary>
        public Boolean IsOne
        {
            [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
            get => ((V0 ^ 1U) |
                    V1 |
                    V2 |
                    V3 |
                    V4 |
                    V5 |
                    V6 |
                    V7 |
                    V[8] |
                    V[9] |
                    V[10] |
                    V[11] |
                    V[12] |
                    V[13] |
                    V[14] |
                    V[15]) == 0U;
        }

        /// <summary>
        /// In this unsigned type the all-ones pattern 2^512 − 1 stands for −1, so this property and
        /// IsMaxValue run the same comparison against MaxValue and always give the same answer.
        /// </summary>
        public Boolean IsMinusOne
        {
            [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
            get => Equals(MaxValue);
        }

        /// <summary>
        /// MinValue is Zero, so this agrees with IsZero, but it compares word arrays through Equals
        /// instead of ORing the words.
        /// </summary>
        public Boolean IsMinValue
        {
            [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
            get => Equals(MinValue);
        }

        public Boolean IsMaxValue
        {
            [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
            get => Equals(MaxValue);
        }


        /// <summary>
        /// 2^512 − 1: sixteen words of uint.MaxValue passed through the UInt32 span constructor,
        /// rebuilt on every read. In checked mode the BigInteger overloads use it as their upper
        /// bound.
        /// </summary>
        public static UI512 MaxValue
        {
            [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
            get => new UI512(new UInt32[] { uint.MaxValue,
                            uint.MaxValue,
                            uint.MaxValue,
                            uint.MaxValue,
                            uint.MaxValue,
                            uint.MaxValue,
                            uint.MaxValue,
                            uint.MaxValue,
                            uint.MaxValue,
                            uint.MaxValue,
                            uint.MaxValue,
                            uint.MaxValue,
                            uint.MaxValue,
                            uint.MaxValue,
                            uint.MaxValue,
                            uint.MaxValue });
        }

        public static UI512 MinValue
        {
            [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
            get => Zero;
        }

        /// <summary>
        /// Alias of MaxValue, the pattern −1 maps to in unchecked conversions. For example,
        /// (UI512)(-1) in unchecked mode goes through BigInteger and ToBigIntUI512, where −1 %
        /// 2^512 = −1 is lifted to 2^512 − 1.
        /// </summary>
        public static UI512 MinusOne
        {
            [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
            get => MaxValue;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Create UI512 from uint
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public UI512(in UInt32 value)
        {
            (V0, V1, V2,V3) = (value, 0U, 0U, 0U);
            (V4, V5, V6, V7) = (0U, 0U, 0U, 0U);
            (V8, V9, V10, V11) = (0U, 0U, 0U, 0U);
            (V12, V13, V14, V15) = (0U, 0U, 0U, 0U);
        }


        /// <summary>
        /// Create UI512 from ulong
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public UI512(in UInt64 value)
        {
            (V0, V1) = ((UInt32)value, (UInt32)(value >> 32));
            (V2, V3) = (0U, 0U);
            (V4, V5, V6, V7) = (0U, 0U, 0U, 0U);
            (V8, V9, V10, V11) = (0U, 0U, 0U, 0U);
            (V12, V13, V14, V15) = (0U, 0U, 0U, 0U);
        }


        /// <summary>
        /// Create UI512 from bytes [64]
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public UI512(ReadOnlySpan<Byte> values, Boolean islittleendian = true)
        {
            // The span must hold exactly 64 bytes. Shorter input is rejected with
            // ArgumentOutOfRangeException, not zero-padded, so the mixed-width conversions and
            // TryParseHex first copy their bytes into a 64-byte buffer.
            if (values == null || values.Length != TypeSize) { throw new ArgumentOutOfRangeException(nameof(values), $"values != {TypeSize}"); }
            // Assigning Zero first gives every field a value, which C# requires before the
            // constructor may read the V property on this; without it the V.Length read below
            // would not compile.
            this = Zero;
            // V.Length is always 16 here: the number of words the helper is asked to produce from
            // the 64 bytes. The init accessor copies the helper's array into V0..V15, so that
            // array must have at least 16 elements. The endianness flag is passed straight
            // through to the helper.
            V = Converts.Converts.ToUI32s(values, 0, V.Length, islittleendian);
        }


        /// <summary>
        /// Create UI512 from UInt32s [16]
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public UI512(ReadOnlySpan<UInt32> values, Boolean islittleendian = true)
        {
            // Exactly 16 words are required. With islittleendian true, values[0] becomes V0, the
            // least significant word. With it false the order is reversed: values[0] becomes V15
            // and values[15] becomes V0. Example: {7, 0, …, 0} is 7 read little-endian but 7·2^480
            // read big-endian. Operators that wrap a helper's UInt32 array come through here with
            // the default true, so such a helper must return exactly 16 words or this throws.
            if (values == null || values.Length != (TypeSize / sizeof(UInt32))) { throw new ArgumentOutOfRangeException(nameof(values), $"values != {TypeSize / sizeof(UInt32)}"); }
            (V0, V1, V2, V3) = (islittleendian ? values[0] : values[15],
                              islittleendian ? values[1] : values[14],
                              islittleendian ? values[2] : values[13],
                              islittleendian ? values[3] : values[12]);
            (V4, V5, V6, V7) = (islittleendian ? values[4] : values[11],
                              islittleendian ? values[5] : values[10],
                              islittleendian ? values[6] : values[9],
                              islittleendian ? values[7] : values[8]);
            (V8, V9, V10, V11) = (islittleendian ? values[8] : values[7],
                              islittleendian ? values[9] : values[6],
                              islittleendian ? values[10] : values[5],
                              islittleendian ? values[11] : values[4]);
            (V12, V13, V14, V15) = (islittleendian ? values[12] : values[3],
                              islittleendian ? values[13] : values[2],
                              islittleendian ? values[14] : values[1],
                              islittleendian ? values[15] : values[0]);
        }


        /// <summary>
        /// Create UI512 from ulongs [8]
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public UI512(ReadOnlySpan<UInt64> values, Boolean islittleendian = true)
        {
            // Exactly 8 ulongs are required. Each ulong is split into its low 32 bits, stored in
            // the lower-numbered word, and its high 32 bits, stored in the next word.
            // Little-endian takes values[0] as the least significant ulong (V0, V1). Big-endian
            // takes values[7] for V0, V1 and values[0] for V14, V15, but the halves within each
            // ulong keep the low-then-high order. Example: little-endian values[0] =
            // 0x0000000200000001 gives V0 = 1 and V1 = 2.
            if (values == null || values.Length != (TypeSize / sizeof(UInt64))) { throw new ArgumentOutOfRangeException(nameof(values), $"values != {TypeSize / sizeof(UInt64)}"); }
            (V0, V1, V2, V3) = (islittleendian ? (UInt32)values[0] : (UInt32)values[7],
                              islittleendian ? (UInt32)(values[0] >> 32) : (UInt32)(values[7] >> 32),
                              islittleendian ? (UInt32)values[1] : (UInt32)values[6],
                              islittleendian ? (UInt32)(values[1] >> 32) : (UInt32)(values[6] >> 32));
            (V4, V5, V6, V7) = (islittleendian ? (UInt32)values[2] : (UInt32)values[5],
                              islittleendian ? (UInt32)(values[2] >> 32) : (UInt32)(values[5] >> 32),
                              islittleendian ? (UInt32)values[3] : (UInt32)values[4],
                              islittleendian ? (UInt32)(values[3] >> 32) : (UInt32)(values[4] >> 32));
            (V8, V9, V10, V11) = (islittleendian ? (UInt32)values[4] : (UInt32)values[3],
                              islittleendian ? (UInt32)(values[4] >> 32) : (UInt32)(values[3] >> 32),
                              islittleendian ? (UInt32)values[5] : (UInt32)values[2],
                              islittleendian ? (UInt32)(values[5] >> 32) : (UInt32)(values[2] >> 32));
            (V12, V13, V14, V15) = (islittleendian ? (UInt32)values[6] : (UInt32)values[1],
                              islittleendian ? (UInt32)(values[6] >> 32) : (UInt32)(values[1] >> 32),
                              islittleendian ? (UInt32)values[7] : (UInt32)values[0],
                              islittleendian ? (UInt32)(values[7] >> 32) : (UInt32)(values[0] >> 32));
        }
        #endregion

        #region Operators
        /// <summary>
        /// Both operands go in as 16-word arrays. Checked picks AdditionChecked, otherwise Addition
        /// is used, and the result array comes back through the UInt32 span constructor. What
        /// happens on a carry out of V15 is decided inside those helpers, not here.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator +(UI512 left, UI512 right)
            => Checked ? new UI512(Operations.AdditionChecked(left.V, right.V, 16)) : new UI512(Operations.Addition(left.V, right.V, 16));

        /// <summary>
        /// The mixed-width overloads convert the right operand with the implicit conversion to
        /// UI512 first. In checked mode a negative I128, I256 or I512 therefore throws
        /// ArgumentCheckedException before any arithmetic runs.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator +(UI512 left, I128 right)
            => left + (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator +(UI512 left, UI128 right)
            => left + (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator +(UI512 left, I256 right)
            => left + (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator +(UI512 left, UI256 right)
            => left + (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator +(UI512 left, I512 right)
            => left + (UI512)right;

        /// <summary>
        /// The UInt32 operand is widened to a full value (V0 = right, the other words zero) so the
        /// same 16-word helpers apply.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator +(UI512 left, UInt32 right)
            => Checked ? new UI512(Operations.AdditionChecked(left.V, new UI512(right).V, 16)) : new UI512(Operations.Addition(left.V, new UI512(right).V, 16));

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator +(UI512 left, UInt64 right)
            => Checked ? new UI512(Operations.AdditionChecked(left.V, new UI512(right).V, 16)) : new UI512(Operations.Addition(left.V, new UI512(right).V, 16));

        /// <summary>
        /// In checked mode the BigInteger must lie in 0..MaxValue or ArgumentCheckedException is
        /// thrown. In unchecked mode it goes through the implicit BigInteger conversion, which
        /// reduces it modulo 2^512, so adding BigInteger −1 adds MaxValue.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator +(UI512 left, BigInteger right)
            => Checked ? ((right >= 0) && (right <= (BigInteger)MaxValue)) ? new UI512(Operations.AdditionChecked(left.V, ((UI512)right).V, 16)) : throw new ArgumentCheckedException(nameof(right)) : new UI512(Operations.Addition(left.V, ((UI512)right).V, 16));

        /// <summary>
        /// Same pattern as +: SubtractChecked in checked mode, Subtract otherwise, both over 16
        /// words.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator -(UI512 left, UI512 right)
            => Checked ? new UI512(Operations.SubtractChecked(left.V, right.V, 16)) : new UI512(Operations.Subtract(left.V, right.V, 16));

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator -(UI512 left, I128 right)
            => left - (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator -(UI512 left, UI128 right)
            => left - (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator -(UI512 left, I256 right)
            => left - (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator -(UI512 left, UI256 right)
            => left - (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator -(UI512 left, I512 right)
            => left - (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator -(UI512 left, UInt32 right)
            => Checked ? new UI512(Operations.SubtractChecked(left.V, new UI512(right).V, 16)) : new UI512(Operations.Subtract(left.V, new UI512(right).V, 16));

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator -(UI512 left, UInt64 right)
            => Checked ? new UI512(Operations.SubtractChecked(left.V, new UI512(right).V, 16)) : new UI512(Operations.Subtract(left.V, new UI512(right).V, 16));

        /// <summary>
        /// Checked mode rejects a BigInteger outside 0..MaxValue. Unchecked mode first reduces it
        /// modulo 2^512 through the implicit conversion, so subtracting −1 subtracts MaxValue.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator -(UI512 left, BigInteger right)
            => Checked ? ((right >= 0) && (right <= (BigInteger)MaxValue)) ? new UI512(Operations.SubtractChecked(left.V, ((UI512)right).V, 16)) : throw new ArgumentCheckedException(nameof(right)) : new UI512(Operations.Subtract(left.V, ((UI512)right).V, 16));

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator *(UI512 left, UI512 right)
        {
            // Unchecked mode discards the helper's overflow flag and keeps whatever 16 words it
            // returns.
            if (!Checked) { return new UI512(Operations.Multiplication(left.V, right.V, 16, out Boolean _)); }
            // In checked mode the product is computed once. If the helper reports that it does not
            // fit in 512 bits, the result is dropped and an exception naming right is thrown.
            var result = new UI512(Operations.Multiplication(left.V, right.V, 16, out Boolean overflow));
            return overflow ? throw new ArgumentCheckedException(nameof(right)) : result;
        }

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator *(UI512 left, I128 right)
            => left * (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator *(UI512 left, UI128 right)
            => left * (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator *(UI512 left, I256 right)
            => left * (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator *(UI512 left, UI256 right)
            => left * (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator *(UI512 left, I512 right)
            => left * (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator *(UI512 left, UInt32 right)
        {
            // Same overflow handling as the UI512 form, with right widened to a full 16-word value
            // first.
            if (!Checked) { return new UI512(Operations.Multiplication(left.V, new UI512(right).V, 16, out Boolean _)); }
            var result = new UI512(Operations.Multiplication(left.V, new UI512(right).V, 16, out Boolean overflow));
            return overflow ? throw new ArgumentCheckedException(nameof(right)) : result;
        }

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator *(UI512 left, UInt64 right)
        {
            if (!Checked) { return new UI512(Operations.Multiplication(left.V, new UI512(right).V, 16, out Boolean _)); }
            var result = new UI512(Operations.Multiplication(left.V, new UI512(right).V, 16, out Boolean overflow));
            return overflow ? throw new ArgumentCheckedException(nameof(right)) : result;
        }

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator *(UI512 left, BigInteger right)
        {
            if (!Checked) { return new UI512(Operations.Multiplication(left.V, ((UI512)right).V, 16, out Boolean _)); }
            // In checked mode right must pass the range test and the product must not overflow.
            // Failing either check reaches the single throw below.
            if ((right >= 0) && (right <= (BigInteger)MaxValue))
            {
                var result = new UI512(Operations.Multiplication(left.V, ((UI512)right).V, 16, out Boolean overflow));
                if (!overflow) { return result; }
            }
            throw new ArgumentCheckedException(nameof(right));
        }

        /// <summary>
        /// Quotient only; the remainder Division returns through its out parameter is discarded.
        /// There is no Checked branch, so the flag does not affect UI512 division.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator /(UI512 left, UI512 right)
            => new UI512(Operations.Division(left.V, right.V, 16, out _));

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator /(UI512 left, I128 right)
            => left / (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator /(UI512 left, UI128 right)
            => left / (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator /(UI512 left, I256 right)
            => left / (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator /(UI512 left, UI256 right)
            => left / (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator /(UI512 left, I512 right)
            => left / (UI512)right;

        /// <summary>
        /// A UInt32 divisor goes to a Division overload that takes the 32-bit value directly
        /// instead of a 16-word array.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator /(UI512 left, UInt32 right)
            => new UI512(Operations.Division(left.V, right, 16, out _));

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator /(UI512 left, UInt64 right)
            => new UI512(Operations.Division(left.V, new UI512(right).V, 16, out _));

        /// <summary>
        /// Checked mode requires 0 &lt; right ≤ MaxValue, so a zero or negative BigInteger divisor
        /// throws ArgumentCheckedException before Division runs. Unchecked mode divides by right
        /// reduced modulo 2^512.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator /(UI512 left, BigInteger right)
            => Checked ? ((right > 0) && (right <= (BigInteger)MaxValue)) ? new UI512(Operations.Division(left.V, ((UI512)right).V, 16, out _)) : throw new ArgumentCheckedException(nameof(right)) : new UI512(Operations.Division(left.V, ((UI512)right).V, 16, out _));

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator %(UI512 left, UI512 right)
        {
            // The remainder comes from the same Division call that yields the quotient, through
            // its out parameter; the quotient is dropped. Example: 17 % 5 runs 17 / 5 and keeps
            // the remainder 2.
            Operations.Division(left.V, right.V, 16, out var mod);
            return new UI512(mod);
        }

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator %(UI512 left, I128 right)
            => left % (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator %(UI512 left, UI128 right)
            => left % (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator %(UI512 left, I256 right)
            => left % (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator %(UI512 left, UI256 right)
            => left % (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator %(UI512 left, I512 right)
            => left % (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator %(UI512 left, UInt32 right)
        {
            // Same as the UI512 remainder, but using the Division overload that takes the UInt32
            // directly.
            Operations.Division(left.V, right, 16, out var mod);
            return new UI512(mod);
        }

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator %(UI512 left, UInt64 right)
        {
            Operations.Division(left.V, new UI512(right).V, 16, out var mod);
            return new UI512(mod);
        }

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator %(UI512 left, BigInteger right)
        {
            // Checked mode accepts a BigInteger in 0..MaxValue and throws for anything else before
            // dividing. Unchecked mode reduces right modulo 2^512 first.
            if (Checked && !((right >= 0) && (right <= (BigInteger)MaxValue))) { throw new ArgumentCheckedException(nameof(right)); }
            Operations.Division(left.V, ((UI512)right).V, 16, out UInt32[] mod);
            return new UI512(mod);
        }

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator ~(UI512 left)
            => new UI512(Operations.BitwiseNotUI(left.V));

        /// <summary>
        /// Bitwise operators with UI512, UInt32 or UInt64 operands never consult Checked; they
        /// combine the two word arrays pairwise through the Operations helper.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator &(UI512 left, UI512 right)
            => new UI512(Operations.BitwiseAnd(left.V, right.V, 16));

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator &(UI512 left, I128 right)
            => left & (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator &(UI512 left, UI128 right)
            => left & (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator &(UI512 left, I256 right)
            => left & (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator &(UI512 left, UI256 right)
            => left & (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator &(UI512 left, I512 right)
            => left & (UI512)right;

        /// <summary>
        /// The UInt32 operand goes to a BitwiseAnd overload that takes it directly rather than as a
        /// 16-word array.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator &(UI512 left, UInt32 right)
            => new UI512(Operations.BitwiseAnd(left.V, right, 16));

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator &(UI512 left, UInt64 right)
            => new UI512(Operations.BitwiseAnd(left.V, new UI512(right).V, 16));

        /// <summary>
        /// In checked mode the range test admits −2^512 &lt; right &lt; 2^512, covering both signs,
        /// unlike the 0..MaxValue test of the arithmetic overloads. The operand then still passes
        /// through the implicit BigInteger conversion, which applies its own checked rules.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator &(UI512 left, BigInteger right)
            => !Checked
            ? new UI512(Operations.BitwiseAnd(left.V, ((UI512)right).V, 16))
            : -(BigInteger.One << 512) < right && right < (BigInteger.One << 512)
            ? new UI512(Operations.BitwiseAnd(left.V, ((UI512)right).V, 16))
            : throw new ArgumentCheckedException(nameof(right));

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator |(UI512 left, UI512 right)
            => new UI512(Operations.BitwiseOr(left.V, right.V, 16));

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator |(UI512 left, I128 right)
            => left | (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator |(UI512 left, UI128 right)
            => left | (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator |(UI512 left, I256 right)
            => left | (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator |(UI512 left, UI256 right)
            => left | (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator |(UI512 left, I512 right)
            => left | (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator |(UI512 left, UInt32 right)
            => new UI512(Operations.BitwiseOr(left.V, right, 16));

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator |(UI512 left, UInt64 right)
            => new UI512(Operations.BitwiseOr(left.V, new UI512(right).V, 16));

        /// <summary>
        /// Same two-sided range rule as the BigInteger &amp; overload, followed by the same
        /// implicit conversion.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator |(UI512 left, BigInteger right)
            => !Checked
            ? new UI512(Operations.BitwiseOr(left.V, ((UI512)right).V, 16))
            : -(BigInteger.One << 512) < right && right < (BigInteger.One << 512)
            ? new UI512(Operations.BitwiseOr(left.V, ((UI512)right).V, 16))
            : throw new ArgumentCheckedException(nameof(right));

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator ^(UI512 left, UI512 right)
            => new UI512(Operations.BitwiseXor(left.V, right.V, 16));

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator ^(UI512 left, I128 right)
            => left ^ (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator ^(UI512 left, UI128 right)
            => left ^ (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator ^(UI512 left, I256 right)
            => left ^ (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator ^(UI512 left, UI256 right)
            => left ^ (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator ^(UI512 left, I512 right)
            => left ^ (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator ^(UI512 left, UInt32 right)
            => new UI512(Operations.BitwiseXor(left.V, right, 16));

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator ^(UI512 left, UInt64 right)
            => new UI512(Operations.BitwiseXor(left.V, new UI512(right).V, 16));

        /// <summary>
        /// Same two-sided range rule as the BigInteger &amp; overload, followed by the same
        /// implicit conversion.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator ^(UI512 left, BigInteger right)
            => !Checked
            ? new UI512(Operations.BitwiseXor(left.V, ((UI512)right).V, 16))
            : -(BigInteger.One << 512) < right && right < (BigInteger.One << 512)
            ? new UI512(Operations.BitwiseXor(left.V, ((UI512)right).V, 16))
            : throw new ArgumentCheckedException(nameof(right));

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator >>(UI512 value, Int32 shiftr)
        {
            // A zero count returns the value unchanged. A negative count reverses direction, so
            // value >> -3 is evaluated as value << 3; positive counts go to RightShift over 16
            // words.
            if (shiftr == 0) { return value; }
            else if (shiftr < 0) { return value << -shiftr; }
            return new UI512(Operations.RightShift(value.V, shiftr, 16));
        }

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator <<(UI512 value, Int32 shiftl)
        {
            // Mirror of >>: a negative count becomes a right shift, so value << -8 equals value >>
            // 8.
            if (shiftl == 0) { return value; }
            else if (shiftl < 0) { return value >> -shiftl; }
            return new UI512(Operations.LeftShift(value.V, shiftl, 16));
        }

        /// <summary>
        /// Equality is word-by-word through Equals(in UI512) and does not depend on Checked.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator ==(UI512 left, UI512 right)
            => left.Equals(right);

        /// <summary>
        /// Converting the right operand can throw in checked mode for a negative signed wide value,
        /// so these == and != overloads may throw instead of returning a result.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator ==(UI512 left, I128 right)
            => left == (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator ==(UI512 left, UI128 right)
            => left == (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator ==(UI512 left, I256 right)
            => left == (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator ==(UI512 left, UI256 right)
            => left == (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator ==(UI512 left, I512 right)
            => left == (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator !=(UI512 left, UI512 right)
            => !left.Equals(right);

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator !=(UI512 left, I128 right)
            => !(left == (UI512)right);

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator !=(UI512 left, UI128 right)
            => !(left == (UI512)right);

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator !=(UI512 left, I256 right)
            => !(left == (UI512)right);

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator !=(UI512 left, UI256 right)
            => !(left == (UI512)right);

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator !=(UI512 left, I512 right)
            => !(left == (UI512)right);

        /// <summary>
        /// A UI512 equals a UInt32 only when words V1–V15 are all zero and V0 matches. Each left.V
        /// read builds a new 16-word array, so this expression allocates up to sixteen arrays.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator ==(UI512 left, UInt32 right)
            => left.V[1] == 0U && left.V[2] == 0U && left.V[3] == 0U && left.V[4] == 0U && left.V[5] == 0U && left.V[6] == 0U && left.V[7] == 0U && left.V[8] == 0U && left.V[9] == 0U && left.V[10] == 0U && left.V[11] == 0U && left.V[12] == 0U && left.V[13] == 0U && left.V[14] == 0U && left.V[15] == 0U && left.V[0] == right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator !=(UI512 left, UInt32 right)
            => !(left == right);

        /// <summary>
        /// Words V2–V15 must be zero, and V0, V1 must match the low and high halves of right. For
        /// right = 2^32 + 5 that means V0 = 5 and V1 = 1.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator ==(UI512 left, UInt64 right)
            => (left.V[2] == 0U && left.V[3] == 0U && left.V[4] == 0U && left.V[5] == 0U && left.V[6] == 0U && left.V[7] == 0U && left.V[8] == 0U && left.V[9] == 0U && left.V[10] == 0U && left.V[11] == 0U && left.V[12] == 0U && left.V[13] == 0U && left.V[14] == 0U && left.V[15] == 0U) && (left.V[0] == new UI512(right).V[0] && left.V[1] == new UI512(right).V[1]);

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator !=(UI512 left, UInt64 right)
            => !(left == right);

        /// <summary>
        /// In checked mode a BigInteger outside 0..MaxValue throws rather than comparing unequal.
        /// In unchecked mode right is reduced modulo 2^512 first, so MaxValue compares equal to
        /// BigInteger −1.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator ==(UI512 left, BigInteger right)
            => Checked ? ((right >= 0) && (right <= (BigInteger)MaxValue)) ? left == (UI512)right : throw new ArgumentCheckedException(nameof(right)) : left == (UI512)right;

        /// <summary>
        /// In checked mode the range test runs here and again inside the == overload it calls.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator !=(UI512 left, BigInteger right)
            => Checked ? ((right >= 0) && (right <= (BigInteger)MaxValue)) ? !(left == right) : throw new ArgumentCheckedException(nameof(right)) : !(left == right);

        /// <summary>
        /// Ordering of two UI512 values is delegated to Operations.LessThenLE over the 16 words;
        /// &lt;= is built from it together with Equals.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator <(UI512 left, UI512 right)
            => Operations.LessThenLE(left.V, right.V, 16);

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator <(UI512 left, I128 right)
            => left < (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator <(UI512 left, UI128 right)
            => left < (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator <(UI512 left, I256 right)
            => left < (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator <(UI512 left, UI256 right)
            => left < (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator <(UI512 left, I512 right)
            => left < (UI512)right;

        /// <summary>
        /// Operations.GreaterThenLE supplies &gt;. The &gt;= operator and CompareTo build on it
        /// together with equality.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator >(UI512 left, UI512 right)
            => Operations.GreaterThenLE(left.V, right.V, 16);

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator >(UI512 left, I128 right)
            => left > (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator >(UI512 left, UI128 right)
            => left > (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator >(UI512 left, I256 right)
            => left > (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator >(UI512 left, UI256 right)
            => left > (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator >(UI512 left, I512 right)
            => left > (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator <=(UI512 left, UI512 right)
        {
            // True when the values are equal or left < right. The equality test runs first, so
            // equal operands never reach the ordering helper.
            if (left.Equals(right)) { return true; }
            else if ((left < right)) { return true; }
            return false;
        }

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator <=(UI512 left, I128 right)
            => left <= (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator <=(UI512 left, UI128 right)
            => left <= (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator <=(UI512 left, I256 right)
            => left <= (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator <=(UI512 left, UI256 right)
            => left <= (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator <=(UI512 left, I512 right)
            => left <= (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator >=(UI512 left, UI512 right)
        {
            // True when the values are equal or left > right, testing equality first.
            if (left.Equals(right)) { return true; }
            else if ((left > right)) { return true; }
            return false;
        }

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator >=(UI512 left, I128 right)
            => left >= (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator >=(UI512 left, UI128 right)
            => left >= (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator >=(UI512 left, I256 right)
            => left >= (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator >=(UI512 left, UI256 right)
            => left >= (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator >=(UI512 left, I512 right)
            => left >= (UI512)right;

        /// <summary>
        /// Any nonzero word above V0 makes left at least 2^32, so it can never be below a UInt32.
        /// Only when V1–V15 are all zero does V0 &lt; right decide.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator <(UI512 left, UInt32 right)
            => left.V[1] == 0U && left.V[2] == 0U && left.V[3] == 0U && left.V[4] == 0U && left.V[5] == 0U && left.V[6] == 0U && left.V[7] == 0U && left.V[8] == 0U && left.V[9] == 0U && left.V[10] == 0U && left.V[11] == 0U && left.V[12] == 0U && left.V[13] == 0U && left.V[14] == 0U && left.V[15] == 0U && left.V[0] < right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator >(UI512 left, UInt32 right)
            => !(left <= right);

        /// <summary>
        /// Left is at most right only when V1–V15 are zero and V0 ≤ right, written as !(V0 &gt;
        /// right). &gt; and &gt;= are the negations of &lt;= and &lt;.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator <=(UI512 left, UInt32 right)
            => left.V[1] == 0U && left.V[2] == 0U && left.V[3] == 0U && left.V[4] == 0U && left.V[5] == 0U && left.V[6] == 0U && left.V[7] == 0U && left.V[8] == 0U && left.V[9] == 0U && left.V[10] == 0U && left.V[11] == 0U && left.V[12] == 0U && left.V[13] == 0U && left.V[14] == 0U && left.V[15] == 0U && !(left.V[0] > right);

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator >=(UI512 left, UInt32 right)
            => !(left < right);

        /// <summary>
        /// UInt64 operands are widened to a full UI512 and compared through the general UI512
        /// operators.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator <(UI512 left, UInt64 right)
            => left < new UI512(right);

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator >(UI512 left, UInt64 right)
            => left > new UI512(right);

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator <=(UI512 left, UInt64 right)
            => left <= new UI512(right);

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator >=(UI512 left, UInt64 right)
            => left >= new UI512(right);

        /// <summary>
        /// Checked mode rejects a BigInteger outside 0..MaxValue. Unchecked mode compares against
        /// right reduced modulo 2^512, so left &lt; BigInteger −1 means left &lt; MaxValue.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator <(UI512 left, BigInteger right)
            => Checked ? ((right >= 0) && (right <= (BigInteger)MaxValue)) ? left < (UI512)right : throw new ArgumentCheckedException(nameof(right)) : left < (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator >(UI512 left, BigInteger right)
            => Checked ? ((right >= 0) && (right <= (BigInteger)MaxValue)) ? left > (UI512)right : throw new ArgumentCheckedException(nameof(right)) : left > (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator <=(UI512 left, BigInteger right)
            => Checked ? ((right >= 0) && (right <= (BigInteger)MaxValue)) ? left <= (UI512)right : throw new ArgumentCheckedException(nameof(right)) : left <= (UI512)right;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean operator >=(UI512 left, BigInteger right)
            => Checked ? ((right >= 0) && (right <= (BigInteger)MaxValue)) ? left >= (UI512)right : throw new ArgumentCheckedException(nameof(right)) : left >= (UI512)right;

        /// <summary>
        /// Adds One through the checked or unchecked addition helper. ITP applies this to a ref
        /// argument.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator ++(UI512 value)
            => Checked ? new UI512(Operations.AdditionChecked(value.V, One.V, 16)) : new UI512(Operations.Addition(value.V, One.V, 16));

        /// <summary>
        /// Subtracts One, using SubtractChecked when Checked is set and Subtract otherwise. ITN
        /// applies this to a ref argument.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator --(UI512 value)
            => Checked ? new UI512(Operations.SubtractChecked(value.V, One.V, 16)) : new UI512(Operations.Subtract(value.V, One.V, 16));

        /// <summary>
        /// Unary plus returns an equal value rebuilt from the word array.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator +(UI512 ui)
            => new UI512(ui.V);

        /// <summary>
        /// Negation is computed by Operations.NegateUnsigned over the 16 words, not by a BigInteger
        /// sign change.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 operator -(UI512 value)
            => new UI512(Operations.NegateUnsigned(value.V, 16));

        /// <summary>
        /// Byte and Char values are non-negative and fit in V0, so these conversions never consult
        /// Checked; 'A' becomes 65.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator UI512(Byte value)
            => new UI512((UInt32)value);

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator UI512(Char value)
            => new UI512((UInt32)value);

        /// <summary>
        /// Non-negative values go straight into V0. A negative value throws in checked mode. In
        /// unchecked mode it goes through BigInteger and the implicit BigInteger conversion, which
        /// maps it modulo 2^512, so −2 becomes 2^512 − 2.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator UI512(Int16 value)
            => Checked
            ? (value >= 0) ? new UI512((UInt32)value) : throw new ArgumentCheckedException(nameof(value))
            : (value < 0) ? (UI512)(BigInteger)value : new UI512((UInt32)value);

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator UI512(Int32 value)
            => Checked
            ? (value >= 0) ? new UI512((UInt32)value) : throw new ArgumentCheckedException(nameof(value))
            : (value < 0) ? (UI512)(BigInteger)value : new UI512((UInt32)value);

        /// <summary>
        /// Same rules as the Int32 conversion, but non-negative values fill V0 and V1 through the
        /// UInt64 constructor. In unchecked mode Int64.MinValue becomes 2^512 − 2^63.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator UI512(Int64 value)
            => Checked
            ? (value >= 0) ? new UI512((UInt64)value) : throw new ArgumentCheckedException(nameof(value))
            : (value < 0) ? (UI512)(BigInteger)value : new UI512((UInt64)value);

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator UI512(SByte value)
            => Checked
            ? (value >= 0) ? new UI512((UInt32)value) : throw new ArgumentCheckedException(nameof(value))
            : (value < 0) ? (UI512)(BigInteger)value : new UI512((UInt32)value);

        /// <summary>
        /// UInt16 widens into V0 with no checks.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator UI512(UInt16 value)
            => new UI512((UInt32)value);

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator UI512(UInt32 value)
            => new UI512(value);

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator UI512(UInt64 value)
            => new UI512(value);

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator UI512(UsIPtr<UI512> value)
            => new UI512(value.ToArray());

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator UI512(GcIPtr<UI512> value)
            => new UI512(value.ToArray());

        /// <summary>
        /// Checked mode accepts 0 ≤ value &lt; 2^512, converts it by plain reduction, and throws
        /// for anything else. Unchecked mode calls ToUI512 with calc_multiple false: values wrap
        /// modulo 2^512, so −1 becomes MaxValue and exact multiples of 2^512 become zero.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator UI512(BigInteger value)
            => Checked ? ((value >= 0) && (value < ((BigInteger)1 << 512))) ? ToUI512(value, false) : throw new ArgumentCheckedException(nameof(value)) : ToUI512(value, false);

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator UI512(Double value)
        {
            // Infinity and NaN have no integer value, so they throw OverflowException whatever
            // Checked is.
            if (Double.IsInfinity(value)) { throw new OverflowException(nameof(value)); }
            else if (Double.IsNaN(value)) { throw new OverflowException(nameof(value)); }
            var pow = (BigInteger)1 << 512;
            // new BigInteger(Double) drops the fractional part, truncating toward zero: 3.9
            // becomes 3 and −3.9 becomes −3.
            var x = new BigInteger(value);
            // Checked mode tests the original double's sign, so −0.5 throws even though it
            // truncates to 0. Values of 2^512 or more are rejected too.
            if (Checked && ((value < 0) || (x >= pow))) { throw new ArgumentCheckedException(nameof(value)); }
            // Reduction modulo 2^512 keeps the dividend's sign, since BigInteger % does. A
            // negative remainder is lifted by adding 2^512: −1.5 gives −1, then −1, then 2^512 −
            // 1, which is MaxValue.
            x %= pow;
            if (x.Sign < 0) { x = (x + pow) % pow; }
            // x now lies in 0..2^512 − 1, so the implicit BigInteger conversion accepts it in
            // either mode.
            return (UI512)x;
        }

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator UI512(Decimal value)
        {
            // Checked mode rejects every negative decimal, including values such as −0.5 that
            // truncate to zero.
            if (Checked && value < decimal.Zero) { throw new ArgumentCheckedException(nameof(value)); }
            // decimal.GetBits returns four ints. The first three hold the 96-bit magnitude, least
            // significant first; the fourth holds the sign and scale. Truncating first makes the
            // scale zero, so the three ints are the integer magnitude itself; 5.9m truncates to 5
            // and yields {5, 0, 0, 0}.
            var bits = decimal.GetBits(decimal.Truncate(value));
            // The magnitude fills V0–V2 and the other thirteen words are zero. A decimal's
            // magnitude is always below 2^96, so three words suffice.
            var values = new UInt32[] { unchecked((UInt32)bits[0]), unchecked((UInt32)bits[1]), unchecked((UInt32)bits[2]), 0U, 0U, 0U, 0U, 0U, 0U, 0U, 0U, 0U, 0U, 0U, 0U, 0U };
            // For a negative decimal the magnitude words go to Operations.NegateSigned, which
            // forms the 512-bit result; non-negative values are used as they are.
            return value < decimal.Zero ? new UI512(Operations.NegateSigned(values, 16)) : new UI512(values);
        }

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator UI512(Single value)
        {
            // Same steps as the Double conversion, except the checked sign test runs before
            // truncation. No finite Single reaches 2^512 (Single.MaxValue is below 2^128), so no
            // upper-bound test is needed.
            if (Single.IsInfinity(value)) { throw new OverflowException(nameof(value)); }
            else if (Single.IsNaN(value)) { throw new OverflowException(nameof(value)); }
            if (Checked && (value < 0)) { throw new ArgumentCheckedException(nameof(value)); }
            var pow = (BigInteger)1 << 512;
            // Truncates toward zero and reduces modulo 2^512, lifting a negative result by 2^512;
            // −2.0f becomes 2^512 − 2.
            var x = new BigInteger(value) % pow;
            if (x.Sign < 0) { x = (x + pow) % pow; }
            return (UI512)x;
        }

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator UI512(I128 value)
        {
            // The 64-byte buffer starts all zero, or all 0xFF for a negative value. Copying the
            // first 16 bytes of value.ToArray(true) into it leaves bytes 16–63 as the sign, and the
            // byte constructor then reads the buffer with its default little-endian flag.
            Byte[] b = new Byte[TypeSize];
            if (value.Sign < 0) Array.Fill(b, (Byte)0xFF);
            Array.Copy(value.ToArray(true), b, I128.TypeSize);
            // Checked mode throws for a negative I128. Unchecked mode sign-extends the 128-bit
            // pattern, so a negative value wraps modulo 2^512 as the Int64 conversion does.
            if (Checked) { return value.Sign < 0 ? throw new ArgumentCheckedException(nameof(value)) : new UI512(b); }
            return new UI512(b);
        }

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator UI512(UI128 value)
        {
            // UI128 is unsigned, so only the copy into the zeroed buffer is needed and Checked is
            // not consulted.
            Byte[] b = new Byte[TypeSize];
            Array.Copy(value.ToArray(true), b, UI128.TypeSize);
            return new UI512(b);
        }

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator UI512(I256 value)
        {
            // As for I128, but 32 bytes are copied, leaving bytes 32–63 as the sign.
            Byte[] b = new Byte[TypeSize];
            if (value.Sign < 0) Array.Fill(b, (Byte)0xFF);
            Array.Copy(value.ToArray(true), b, I256.TypeSize);
            if (Checked) { return value.Sign < 0 ? throw new ArgumentCheckedException(nameof(value)) : new UI512(b); }
            return new UI512(b);
        }

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator UI512(UI256 value)
        {
            // As for UI128, but 32 bytes are copied, leaving bytes 32–63 zero.
            Byte[] b = new Byte[TypeSize];
            Array.Copy(value.ToArray(true), b, UI256.TypeSize);
            return new UI512(b);
        }

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static implicit operator UI512(I512 value)
        {
            // The bytes of value.ToArray(true) go straight to the byte constructor, which demands
            // exactly 64 of them. Checked mode throws for a negative sign; unchecked mode reads
            // the bit pattern as unsigned.
            if (Checked) { return value.Sign < 0 ? throw new ArgumentCheckedException(nameof(value)) : new UI512(value.ToArray(true)); }
            return new UI512(value.ToArray(true));
        }

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator Byte(UI512 value)
        {
            // Checked mode rejects any value with a nonzero word above V0, then any V0 above 255.
            // Unchecked mode keeps only the low 8 bits of V0, so 0x1FF becomes 0xFF and 2^32 + 7
            // becomes 7.
            if (Checked && (value.V1 | value.V2 | value.V3 | value.V4 | value.V5 | value.V6 | value.V7 | value.V8 | value.V9 | value.V10 | value.V11 | value.V12 | value.V13 | value.V14 | value.V15) != 0U) { throw new ArgumentCheckedException(nameof(value)); }
            return Checked ? value.V0 > byte.MaxValue ? throw new ArgumentCheckedException(nameof(value)) : unchecked((Byte)value.V0) : unchecked((Byte)value.V0);
        }

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator Char(UI512 value)
        {
            if (Checked && (value.V1 | value.V2 | value.V3 | value.V4 | value.V5 | value.V6 | value.V7 | value.V8 | value.V9 | value.V10 | value.V11 | value.V12 | value.V13 | value.V14 | value.V15) != 0U) { throw new ArgumentCheckedException(nameof(value)); }
            // Checked mode allows V0 up to char.MaxValue, 65535; unchecked mode keeps V0's low 16
            // bits.
            return Checked ? value.V0 > char.MaxValue ? throw new ArgumentCheckedException(nameof(value)) : unchecked((Char)value.V0) : unchecked((Char)value.V0);
        }

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator Int16(UI512 value)
        {
            if (Checked && (value.V1 | value.V2 | value.V3 | value.V4 | value.V5 | value.V6 | value.V7 | value.V8 | value.V9 | value.V10 | value.V11 | value.V12 | value.V13 | value.V14 | value.V15) != 0U) { throw new ArgumentCheckedException(nameof(value)); }
            // Checked mode admits V0 from 0 to 32767; the (Int16)V0 < 0 test catches a V0 whose
            // bit 15 is set. Unchecked mode reinterprets the low 16 bits, so V0 = 0xFFFF gives −1.
            return Checked ? (Int16)value.V0 < 0 || value.V0 > Int16.MaxValue ? throw new ArgumentCheckedException(nameof(value)) : unchecked((Int16)value.V0) : unchecked((Int16)value.V0);
        }

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator Int32(UI512 value)
        {
            if (Checked && (value.V1 | value.V2 | value.V3 | value.V4 | value.V5 | value.V6 | value.V7 | value.V8 | value.V9 | value.V10 | value.V11 | value.V12 | value.V13 | value.V14 | value.V15) != 0U) { throw new ArgumentCheckedException(nameof(value)); }
            // Checked mode admits V0 up to Int32.MaxValue. Unchecked mode reinterprets V0's bits,
            // so 0x80000000 gives Int32.MinValue.
            return Checked ? (Int32)value.V0 < 0 || value.V0 > Int32.MaxValue ? throw new ArgumentCheckedException(nameof(value)) : unchecked((Int32)value.V0) : unchecked((Int32)value.V0);
        }

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator Int64(UI512 value)
        {
            // V1 is shifted into the high half and ORed with V0 before any check, so unchecked
            // mode returns the low 64 bits read as signed.
            Int64 l = ((Int64)value.V1 << 32) | value.V0;
            // Checked mode rejects nonzero words V2–V15 here, and on the next line a result whose
            // sign bit came from V1's top bit.
            if (Checked && (value.V2 | value.V3 | value.V4 | value.V5 | value.V6 | value.V7 | value.V8 | value.V9 | value.V10 | value.V11 | value.V12 | value.V13 | value.V14 | value.V15) != 0U) { throw new ArgumentCheckedException(nameof(value)); }
            return Checked ? l < 0 || l > Int64.MaxValue ? throw new ArgumentCheckedException(nameof(value)) : l : l;
        }

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator SByte(UI512 value)
        {
            if (Checked && (value.V1 | value.V2 | value.V3 | value.V4 | value.V5 | value.V6 | value.V7 | value.V8 | value.V9 | value.V10 | value.V11 | value.V12 | value.V13 | value.V14 | value.V15) != 0U) { throw new ArgumentCheckedException(nameof(value)); }
            // Unchecked mode keeps the low 8 bits of V0 as a signed byte, so 0x80 gives −128;
            // checked mode allows only 0–127.
            var sb = unchecked((SByte)value.V0);
            return Checked ? sb < 0 || value.V0 > SByte.MaxValue ? throw new ArgumentCheckedException(nameof(value)) : sb : sb;
        }

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator UInt16(UI512 value)
        {
            if (Checked && (value.V1 | value.V2 | value.V3 | value.V4 | value.V5 | value.V6 | value.V7 | value.V8 | value.V9 | value.V10 | value.V11 | value.V12 | value.V13 | value.V14 | value.V15) != 0U) { throw new ArgumentCheckedException(nameof(value)); }
            // Checked mode caps V0 at 65535; unchecked mode keeps its low 16 bits.
            return Checked ? value.V0 > UInt16.MaxValue ? throw new ArgumentCheckedException(nameof(value)) : unchecked((UInt16)value.V0) : unchecked((UInt16)value.V0);
        }

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator UInt32(UI512 value)
        {
            // Checked mode rejects any nonzero word above V0. Otherwise V0 is returned as is,
            // which in unchecked mode drops the upper 480 bits.
            if (Checked && (value.V1 | value.V2 | value.V3 | value.V4 | value.V5 | value.V6 | value.V7 | value.V8 | value.V9 | value.V10 | value.V11 | value.V12 | value.V13 | value.V14 | value.V15) != 0U) { throw new ArgumentCheckedException(nameof(value)); }
            return value.V0;
        }

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator UInt64(UI512 value)
        {
            // The low 64 bits are V1:V0; checked mode throws if any higher word is set.
            var l = ((UInt64)value.V1 << 32) | value.V0;
            return Checked ? (value.V2 | value.V3 | value.V4 | value.V5 | value.V6 | value.V7 | value.V8 | value.V9 | value.V10 | value.V11 | value.V12 | value.V13 | value.V14 | value.V15) != 0U
                ? throw new ArgumentCheckedException(nameof(value))
                : l
                : l;
        }

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator Double(UI512 value)
        {
            // 2^32 is built as 2.0 · 2^31 because in C# 1U << 32 shifts by 32 mod 32 = 0 and would
            // give 1.
            var TWO_32 = 2.0 * (1U << 31);
            var data = value.V;
            // Horner's scheme from the top word down: start with V15, then for each lower word
            // multiply by 2^32 and add it. With only V1 = 1 and V0 = 5, the result is 1 at i = 1
            // and 1 · 2^32 + 5 = 4294967301 at i = 0. Above 2^53 the low bits are lost to double
            // rounding.
            Double result = data.Last();
            for (Int32 i = 14; i >= 0; i--) { result *= TWO_32; result += data[i]; }
            return Checked ? result < 0 || (BigInteger)result > (BigInteger)MaxValue
                ? throw new ArgumentCheckedException(nameof(value))
                : result
                : result;
        }

        /// <summary>
        /// Goes through BigInteger; in checked mode any value above Decimal.MaxValue throws
        /// ArgumentCheckedException.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator Decimal(UI512 value)
        {
            Decimal result = (Decimal)((BigInteger)value & (BigInteger)Decimal.MaxValue);
            return Checked
                ? result < 0 || (BigInteger)value > (BigInteger)Decimal.MaxValue ? throw new ArgumentCheckedException(nameof(value)) : result
                : result;
        }

        /// <summary>
        /// Goes through BigInteger; in checked mode any value above Single.MaxValue throws
        /// ArgumentCheckedException.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator Single(UI512 value)
        {
            Single result = (Single)(BigInteger)value;
            return Checked
                ? result < 0 || (BigInteger)value > (BigInteger)Single.MaxValue ? throw new ArgumentCheckedException(nameof(value)) : result
                : result;
        }

        /// <summary>
        /// Wraps a one-element UI512 array holding the value.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator UsIPtr<UI512>(UI512 value)
            => new UsIPtr<UI512>(new UI512[] { value });

        /// <summary>
        /// Wraps a one-element UI512 array holding the value.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator GcIPtr<UI512>(UI512 value)
            => new GcIPtr<UI512>(new UI512[] { value });

        /// <summary>
        /// ToBigIntegerBytes appends a zero byte to ToArray(true). BigInteger reads bytes as
        /// little-endian two's complement, so without that byte MaxValue's all-0xFF bytes would
        /// read as −1; with it the result is always in 0..2^512 − 1.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static explicit operator BigInteger(UI512 value)
            => new BigInteger(ToBigIntegerBytes(value));

        #endregion

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public Int32 CompareTo(Object obj)
        {
            // Only a boxed UI512 can be ordered; null or any other type throws
            // InvalidOperationException.
            if (obj != null && obj is UI512)
            { return CompareTo((UI512)obj); }
            throw new InvalidOperationException();
        }

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public Int32 CompareTo(UI512 other)
        {
            // Returns 1 when this is greater, −1 when it is neither greater nor equal, and 0
            // otherwise. For 5 against 9 the > test fails, != holds, and the result is −1.
            if (this > other) { return 1; } else if (this != other) { return -1; }
            return 0;
        }

        /// <summary>
        /// * binds tighter than ^, so each word's hash is first multiplied by its position (1 for
        /// V0, 2 for V1, up to 16) and the products are XORed. Equal values have equal words and
        /// therefore equal hashes, as Equals requires. Every V[i] read allocates a new array.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public override Int32 GetHashCode()
            => V[0].GetHashCode() ^ V[1].GetHashCode() * 2 ^ V[2].GetHashCode() * 3 ^ V[3].GetHashCode() * 4 ^ V[4].GetHashCode() * 5 ^ V[5].GetHashCode() * 6 ^ V[6].GetHashCode() * 7 ^ V[7].GetHashCode() * 8 ^ V[8].GetHashCode() * 9 ^ V[9].GetHashCode() * 10 ^ V[10].GetHashCode() * 11 ^ V[11].GetHashCode() * 12 ^ V[12].GetHashCode() * 13 ^ V[13].GetHashCode() * 14 ^ V[14].GetHashCode() * 15 ^ V[15].GetHashCode() * 16;

        /// <summary>
        /// Compares the two 16-word arrays element by element with LINQ SequenceEqual. The == and
        /// != operators and the IsMinValue, IsMaxValue and IsMinusOne properties all come through
        /// here.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public Boolean Equals(in UI512 obj)
            => V.SequenceEqual(obj.V);

        /// <summary>
        /// A boxed UI512 is unboxed and compared by words. Anything else goes to ValueType.Equals,
        /// which returns false for null or a different type.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public override Boolean Equals(Object obj)
            => obj is UI512 ? Equals((UI512)obj) : base.Equals(obj);

        /// <summary>
        /// The default is BigInteger's "G" format under the current culture, which produces plain
        /// decimal digits.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public override String ToString()
            => ToString(CultureInfo.CurrentCulture);

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public String ToString(IFormatProvider provider)
             => ToString("G", provider);

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public String ToString(in String format)
            => ToString(format, CultureInfo.CurrentCulture);

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public String ToString(String format, IFormatProvider formatprovider)
        {
            // A format whose first character is b or B goes to ToStringSpec, which knows only "B",
            // "b", "B:0" and "b:0"; any other b-format, such as "b8", yields an empty string.
            if (format[0].ToString().ToLower() == "b") { return ToStringSpec(format); }
            // All other formats are applied to the value converted to a non-negative BigInteger.
            var bi = ((BigInteger)this).ToString(format, formatprovider);
            // BigInteger's hex formats prefix a 0 when a positive number's top hex digit has its
            // high bit set, marking it as positive. For X and x that digit is dropped when the
            // string is longer than one digit and than the requested precision. MaxValue with "X"
            // comes back from BigInteger as 0 plus 128 F's, and leaves here as 128 F's; 255 gives
            // FF, and X4 still gives 00FF.
            Int32.TryParse(format.AsSpan(1), out var digits);
            return (format[0] == 'X' || format[0] == 'x') && bi[0] == '0' && bi.Length > Math.Max(1, digits) ? bi[1..] : bi;
        }

        /// <summary>
        /// The :0 suffix only flips the flag passed to Converts.ToDual; both forms use the
        /// little-endian byte array from ToArray().
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public String ToStringSpec(in String idx)
           => idx switch
           {
               "B" or "b" => Converts.Converts.ToDual(ToArray(), false),
               "B:0" or "b:0" => Converts.Converts.ToDual(ToArray(), true),
               _ => String.Empty
           };

        /// <summary>
        /// Rebuilds the value from its word array through the UInt32 span constructor. Because the
        /// struct is immutable, plain assignment yields an equal value.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public UI512 Copy()
            => new UI512(V);

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public unsafe void CopyTo(Span<Byte> bytes, in Boolean littleendian = true)
        {
            // The span may be shorter than 64 bytes, in which case only that many low-order bytes
            // are written, but it may not be longer. An empty span returns at once, before any
            // pinning.
            if (bytes.Length > TypeSize) { throw new ArgumentOutOfRangeException(nameof(bytes), $"{nameof(bytes)} > {TypeSize} or Length < 0"); }
            if (bytes.Length == 0) { return; }
            // Four-byte scratch buffer for one word. Writing through an Int32 pointer stores the
            // word in the host's byte order, so result[0] is the lowest byte on a little-endian
            // machine.
            var word = new Byte[4];
            // Number of words to touch, rounding up: 6 bytes need 2 words, 8 need 2, and 9 need 3.
            var count = bytes.Length % 4 == 0 ? bytes.Length / 4 : (bytes.Length / 4) + 1;
            // Both the destination span and the scratch array are pinned, so the raw pointer
            // writes below stay valid for the whole loop.
            fixed (Byte* dist = &(bytes.GetPinnableReference()), result = word)
            {
                if (littleendian)
                {
                    for (var i = 0; i < count; i++)
                    {
                        *(Int32*)result = (Int32)V[i];
                        // j is 4 for every whole word and the leftover count for a final partial
                        // word. For a 6-byte span, i = 0 gives (6 − 0) / 4 = 1 > 0, so 4 bytes; i
                        // = 1 gives (6 − 4) / 4 = 0, so 6 % 4 = 2 bytes.
                        var j = (bytes.Length - (4 * i)) / 4 > 0 ? 4 : bytes.Length % 4;
                        // Little-endian: word i's bytes go to positions 4i..4i + j − 1, so a
                        // 6-byte span gets V0's four bytes followed by V1's two lowest bytes.
                        for (var n = 0; n < j; n++) { *(Byte*)(dist + (i * 4) + n) = result[n]; }
                    }
                }
                else
                {
                    var l = bytes.Length;
                    for (var i = 0; i < count; i++)
                    {
                        *(Int32*)result = (Int32)V[i];
                        var j = (bytes.Length - (4 * i)) / 4 > 0 ? 4 : bytes.Length % 4;
                        // Big-endian: the same bytes are written backwards from the end, with byte
                        // n of word i going to position l − 4i − n − 1. For an 8-byte span on a
                        // little-endian host, V0's lowest byte lands at index 7 and V1's highest
                        // byte at index 0.
                        for (var n = 0; n < j; n++) { *(Byte*)(dist + l - (i * 4) - n - 1) = result[n]; }
                    }
                }
            }
        }

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 Parse(String value)
            => Parse(value, NumberStyles.Integer, NumberFormatInfo.CurrentInfo);

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 Parse(String value, NumberStyles style)
            => Parse(value, style, NumberFormatInfo.CurrentInfo);

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 Parse(String value, IFormatProvider provider)
            => Parse(value, NumberStyles.Integer, NumberFormatInfo.GetInstance(provider));

        /// <summary>
        /// Turns a false from TryParse into ArgumentException naming value. Exceptions raised
        /// during parsing pass through unchanged, such as OverflowException for overlong hex or
        /// ArgumentCheckedException from the checked multiply.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 Parse(String value, NumberStyles style, IFormatProvider provider)
            => TryParse(value, style, provider, out UI512 result) ? result : throw new ArgumentException(null, nameof(value));

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 Parse(ReadOnlySpan<Char> value, IFormatProvider provider)
             => Parse(value, NumberStyles.Integer, NumberFormatInfo.GetInstance(provider));

        /// <summary>
        /// The chars are joined back into a string so the string path does all the work.
        /// NumberFormatInfo.GetInstance accepts a null provider and falls back to the current
        /// culture.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 Parse(ReadOnlySpan<Char> value, NumberStyles style = NumberStyles.Integer, IFormatProvider provider = null)
            => Parse(String.Join(String.Empty, value.ToArray()), style, NumberFormatInfo.GetInstance(provider));

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean TryParse(String? value, out UI512 result)
            => TryParse(value, NumberStyles.Integer, NumberFormatInfo.CurrentInfo, out result);

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean TryParse(String? value, NumberStyles style, IFormatProvider provider, out UI512 result)
        {
            result = Zero;
            // A null or empty string returns false with result still Zero.
            if (String.IsNullOrEmpty(value)) { return false; }
            // A leading x or 0x in either case turns on hex and is stripped, so "0x1F" and "X1F"
            // both leave "1F" for the hex path. The x test runs first, so a string beginning with
            // 0 counts as prefixed only when x follows.
            if (value.StartsWith("x", StringComparison.OrdinalIgnoreCase))
            { style |= NumberStyles.AllowHexSpecifier; value = value[1..]; }
            else if (value.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            { style |= NumberStyles.AllowHexSpecifier; value = value[2..]; }
            // The path is chosen by the AllowHexSpecifier flag alone, whether it came from the
            // prefix or from the caller's style.
            if ((style & NumberStyles.AllowHexSpecifier) == NumberStyles.AllowHexSpecifier)
            { return TryParseHex(value, out result); }
            return TryParseNum(value, out result);
        }

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean TryParse(ReadOnlySpan<Char> value, out UI512 result)
            => TryParse(String.Join(String.Empty, value.ToArray()), NumberStyles.Integer, NumberFormatInfo.CurrentInfo, out result);

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean TryParse(ReadOnlySpan<Char> value, IFormatProvider provider, out UI512 result)
            => TryParse(String.Join(String.Empty, value.ToArray()), NumberStyles.Integer, provider, out result);

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Boolean TryParse(ReadOnlySpan<Char> value, NumberStyles style, IFormatProvider provider, out UI512 result)
            => TryParse(String.Join(String.Empty, value.ToArray()), style, provider, out result);

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        private static Boolean TryParseNum(String _value, out UI512 result)
        {
            result = Zero;
            // Underscores act as digit separators and are removed first, so "1_000" parses as
            // 1000.
            String value = _value.Replace("_", String.Empty);
            for (Int32 i = 0; i < value.Length; ++i)
            {
                var c = value[i];
                byte v;
                // Only ASCII 0–9 are accepted. A sign, space or any other character returns false,
                // with result holding the value of the digits read so far.
                if (c >= '0' && c <= '9') { v = (byte)(c - '0'); }
                else { return false; }
                // Each digit moves the accumulator one decimal place: "204" runs 2, 20, 204. The
                // steps use this type's * and + operators, so in checked mode a number too large
                // for 512 bits throws from the multiply instead of returning false.
                result = (UI512)10U * result;
                result += (UInt32)v;
            }
            return true;
        }

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        private static Boolean TryParseHex(String _value, out UI512 result)
        {
            result = Zero;
            var value = _value.Replace("_", String.Empty);
            // A character that is not a hex digit returns false.
            if (!value.All(Char.IsAsciiHexDigit)) { return false; }
            // More than 128 hex digits cannot fit in 64 bytes and throw OverflowException instead
            // of returning false. Exactly 128 digits, counted after underscore removal, are
            // allowed.
            if (value.Length > 128) { throw new OverflowException(); }
            // The digit pairs become bytes in string order, most significant first. Reversed, they
            // are copied to the front of a zeroed 64-byte buffer, which the byte constructor reads
            // with its default little-endian flag, so the last pair fills byte 0.
            byte[] data = FromHexString(value);
            Array.Reverse(data);
            Byte[] b = new Byte[TypeSize];
            Array.Copy(data, b, data.Length);
            result = new UI512(b);
            return true;
        }

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        private static Byte[] FromHexString(string hex)
        {
            // An odd digit count gets a leading 0 so the digits pair up: "ABC" becomes "0ABC",
            // giving the bytes 0x0A and 0xBC.
            string hexstr = (hex.Length & 1) == 0 ? hex : "0" + hex;
            var length = hexstr.Length >> 1;
            var data = new Byte[hexstr.Length >> 1];
            // Each byte is the character at 2·index as the high nibble, shifted left 4, plus the
            // character at 2·index + 1 as the low nibble.
            for (Int32 index = 0; index < length; index++)
            { data[index] = (Byte)((FromHexChar(hexstr[index << 1]) << 4) + FromHexChar(hexstr[(index << 1) + 1])); }
            return data;
        }

        /// <summary>
        /// Maps a hex digit to its value: subtract 48 below code 58 ('0'–'9'), 55 below 97
        /// ('A'–'F', 65 − 55 = 10), and 87 otherwise ('a'–'f', 97 − 87 = 10). 'F' and 'f' both give
        /// 15.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        private static Int32 FromHexChar(Char hex)
        { var ch = (Int32)hex; return ch - (ch < 58 ? 48 : ch < 97 ? 55 : 87); }

        /// <summary>
        /// Little-endian returns V0 first and big-endian returns V15 first. Either way it is a new
        /// array the caller may change freely.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public UInt32[] ToValues(in Boolean littleendian = true)
            => littleendian ? V.ToArray() : V.Reverse().ToArray();

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public Byte[] ToArray(in Boolean littleendian = true)
        {
            // The word span, start 0 and count 16 go to Converts.FromUI32 together with the
            // endianness flag. ToBigIntegerBytes and ToStringSpec both rely on the little-endian
            // form.
            return Converts.Converts.FromUI32(V, 0, V.Length, littleendian);
        }

        /// <summary>
        /// Same conversion as the explicit BigInteger operator; the result is always non-negative
        /// because of the extra zero byte.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public BigInteger ToBigInteger()
            => new BigInteger(ToBigIntegerBytes(this));

        /// <summary>
        /// The span wraps a newly built array, so writing through it does not affect the value.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public Span<Byte> ToSpan(in Boolean littleendian = true)
            => ToArray(littleendian);

        /// <summary>
        /// Returns 65 bytes: the 64 bytes of ToArray(true) followed by 0x00. The extra byte keeps
        /// the final sign bit clear, so BigInteger's two's-complement reading sees a positive
        /// number.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Byte[] ToBigIntegerBytes(UI512 value)
            => value.ToArray(true).Concat(new Byte[] { 0x00 }).ToArray();

        /// <summary>
        /// The BigInteger is first brought into 0..2^512 − 1 by ToBigIntUI512, then turned into
        /// TypeSize bytes by Converts.FromBigInteger for the byte constructor.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 ToUI512(BigInteger value, bool calc_multiple = false)
            => new(Converts.Converts.FromBigInteger(ToBigIntUI512(value, calc_multiple), TypeSize));

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512[] ToUI512(Byte[] bytes, Boolean islittleendian = true)
             => Converts.Converts.ToUI512(bytes, islittleendian);

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static Byte[] FromUI512(UI512[] ui512s, Boolean islittleendian = true)
             => Converts.Converts.FromUI512(ui512s, islittleendian);

        /// <summary>
        /// Maps any BigInteger into 0..2^512 − 1. Normally the result is the remainder modulo
        /// 2^512, with negative remainders lifted by 2^512 (−1 becomes 2^512 − 1). With
        /// calc_multiple true and a zero remainder, the loop works on the quotients instead: 3 ·
        /// 2^512 gives 3, 2^512 gives 1, 2^1024 gives 1, and 0 or negative multiples stay 0.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static BigInteger ToBigIntUI512(BigInteger value, bool calc_multiple = false)
        {
            var pow = (BigInteger)1 << 512;
            var mod = value % pow;
            if ((mod == 0) & calc_multiple)
            {
                var quotient = value;
                // quotient is divided by 2^512 again and again while it stays positive. A quotient
                // that is itself a multiple of 2^512 is stored unchanged and divided again. A
                // quotient with a nonzero remainder is reduced below 2^512 and stored, so the next
                // division yields 0 and ends the loop.
                while ((quotient = quotient / pow) > 0)
                {
                    if (quotient % pow != 0) { quotient %= pow; }
                    mod = quotient;
                }
            }
            // Adding 2^512 before the final % moves negative remainders into range and leaves
            // values already in 0..2^512 − 1 unchanged. Example: −5 gives (2^512 − 5) % 2^512 =
            // 2^512 − 5.
            return (pow + mod) % pow;
        }

        /// <summary>
        /// Pairs adjacent words into eight ulongs, each with the higher word in the upper half.
        /// Little-endian yields (V1:V0), (V3:V2) … (V15:V14). Big-endian works on the reversed
        /// words and yields (V15:V14) first down to (V1:V0) last. With V0 = 1 and V1 = 2,
        /// 0x0000000200000001 is the first element little-endian and the last big-endian. The
        /// UInt64 span constructor reads both orders back.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public UInt64[] ToValuesUI64(in Boolean islittleendian = true)
        { UInt32[] v = ToValues(islittleendian); return islittleendian ? new UInt64[] { ((UInt64)v[1] << 32) | v[0], ((UInt64)v[3] << 32) | v[2], ((UInt64)v[5] << 32) | v[4], ((UInt64)v[7] << 32) | v[6], ((UInt64)v[9] << 32) | v[8], ((UInt64)v[11] << 32) | v[10], ((UInt64)v[13] << 32) | v[12], ((UInt64)v[15] << 32) | v[14] } : new UInt64[] { ((UInt64)v[0] << 32) | v[1], ((UInt64)v[2] << 32) | v[3], ((UInt64)v[4] << 32) | v[5], ((UInt64)v[6] << 32) | v[7], ((UInt64)v[8] << 32) | v[9], ((UInt64)v[10] << 32) | v[11], ((UInt64)v[12] << 32) | v[13], ((UInt64)v[14] << 32) | v[15] }; }


        #region IConvertable

        /// <summary>
        /// Object, since no built-in TypeCode describes a 512-bit integer.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public TypeCode GetTypeCode()
            => TypeCode.Object;

        /// <summary>
        /// Any nonzero value converts to true.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public Boolean ToBoolean(IFormatProvider provider)
            => !IsZero;

        /// <summary>
        /// These IConvertible members call the explicit operators, so Checked decides whether
        /// out-of-range values throw or are truncated.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public Byte ToByte(IFormatProvider provider)
            => (Byte)this;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public Char ToChar(IFormatProvider provider)
            => (Char)this;

        /// <summary>
        /// Converts to Decimal first, then hands the boxed decimal to Convert.ToDateTime.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public DateTime ToDateTime(IFormatProvider provider)
            => Convert.ToDateTime(ToDecimal(provider), provider);

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public Decimal ToDecimal(IFormatProvider provider)
            => (Decimal)this;

        /// <summary>
        /// The inner cast is the explicit Double conversion; the outer cast changes nothing.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public Double ToDouble(IFormatProvider provider)
            => (Double)this;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public Int16 ToInt16(IFormatProvider provider)
            => (Int16)this;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public Int32 ToInt32(IFormatProvider provider)
            => (Int32)this;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public Int64 ToInt64(IFormatProvider provider)
            => (Int64)this;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public SByte ToSByte(IFormatProvider provider)
            => (SByte)this;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public Single ToSingle(IFormatProvider provider)
            => (Single)this;

        /// <summary>
        /// BigInteger is produced directly, so large values keep all their bits. Every other target
        /// passes through Decimal and Convert.ChangeType, so it is first bound by the Decimal
        /// conversion.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public Object ToType(Type conversionType, IFormatProvider provider)
            => conversionType == typeof(BigInteger) ? (BigInteger)this : Convert.ChangeType(ToDecimal(provider), conversionType, provider);

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public UInt16 ToUInt16(IFormatProvider provider)
            => (UInt16)this;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public UInt32 ToUInt32(IFormatProvider provider)
            => (UInt32)this;

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        public UInt64 ToUInt64(IFormatProvider provider)
            => (UInt64)this;

        #endregion

        /// <summary>
        /// Raises the 16-word value to exp through Operations.Pow; Checked is not consulted.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 Pow(UI512 value, Int32 exp)
            => new UI512(Operations.Pow(value.V, exp, 16));

        /// <summary>
        /// Word-array form of Pow, returning the helper's array without building a UI512.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UInt32[] PowUI32(UInt32[] value, Int32 exp)
            => Operations.Pow(value, exp, 16);

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static int PowerOfTwoI32(in int exp)
            => Operations.PowerOfTwo(in exp);

        /// <summary>
        /// overflow is whatever Operations.PowerOfTwoUI512 reports; the returned words are wrapped
        /// as they are.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512 PowerOfTwo(in Int32 exp, out Boolean overflow)
            => new UI512(Operations.PowerOfTwoUI512(exp, out overflow));

        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UInt32[] PowerOfTwoUI32(in Int32 exp, out Boolean overflow)
            => Operations.PowerOfTwoUI512(exp, out overflow);

        /// <summary>
        /// Replaces the caller's variable with value + 1 through the ++ operator, so Checked
        /// applies.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static void ITP(ref UI512 value) { value++; }

        /// <summary>
        /// Replaces the caller's variable with value − 1 through the -- operator, so Checked
        /// applies.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static void ITN(ref UI512 value) { value--; }

        #region IIntX

        /// <summary>
        /// The explicit interface members forward to the public methods. ToString(idx) goes through
        /// ToString(format, CurrentCulture), so a b-format reaches ToStringSpec.
        /// </summary>
        String IIntX<UI512>.ToString(in String idx)
            => ToString(idx);

        Span<Byte> IIntX<UI512>.ToSpan(in Boolean littleendian)
            => ToSpan(littleendian);

        Byte[] IIntX<UI512>.ToArray(in Boolean littleendian)
            => ToArray(littleendian);

        UInt32[] IIntX<UI512>.ToValues(in Boolean littleendian)
            => ToValues(littleendian);

        /// <summary>
        /// Forwards the span and flag unchanged, so the interface call keeps CopyTo's 64-byte limit
        /// and its early return for an empty span.
        /// </summary>
        void IIntX<UI512>.CopyTo(Span<Byte> bytes, in Boolean littleendian)
            => CopyTo(bytes, littleendian);

        #endregion
    }
}

/*
 * Holds an unsigned 128-bit integer as four 32-bit words, with V0 the least significant, and gives
 * it arithmetic, bitwise, shift and comparison operators, conversions, formatting and parsing.
 * Arithmetic and bitwise operators copy the words into a fresh little-endian uint array through
 * the private V property. They pass it to a Mathematics.Operations helper and wrap the returned
 * array in a new value through the uint-span constructor. Overloads taking I128, I256, UI256, I512
 * or UI512 first convert that operand to UI128, then reuse the UI128 overload. The static Checked
 * switch is read on each call: when it is off, conversions wrap or truncate, and when it is on,
 * they throw ArgumentCheckedException and arithmetic uses the checked helper variants. Text
 * parsing goes through TryParse, which picks a decimal digit loop or a hexadecimal byte decoder.
 */
#pragma warning disable S907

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
    /// Explicit layout pins the four words at byte offsets 0, 4, 8 and 12, so the struct occupies
    /// exactly TypeSize bytes with V0 first in memory.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public readonly struct UI128 : IIntX<UI128>, IComparable, IComparable<UI128>, IConvertible {
        #region Static

        /// <summary>
        /// Least significant 32 bits; the constructors and casts treat V0 as bits 0 to 31, V1 as 32
        /// to 63, V2 as 64 to 95 and V3 as 96 to 127.
        /// </summary>
        [FieldOffset(0)]
        public readonly uint V0;
        [FieldOffset(4)]
        public readonly uint V1;
        [FieldOffset(8)]
        public readonly uint V2;
        [FieldOffset(12)]
        public readonly uint V3;

        /// <summary>
        /// Byte length of one value; the byte-span constructor, CopyTo and the downcasts from wider
        /// types all size against it.
        /// </summary>
        public const int TypeSize = 16;

        /// <summary>
        /// Static switch shared by every value and thread; operators and casts read it at call
        /// time, so flipping it changes the behaviour of all later operations, including
        /// conversions made inside other operators.
        /// </summary>
        public static bool Checked { get; set; }

        public static UI128 One {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get { return new UI128(1U); }
        }

        public static UI128 Zero {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get { return new UI128(0U); }
        }

        /// <summary>
        /// Zero-extends a 32-bit value into the low word, leaving the three upper words zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public UI128(in uint value) {
            this.V0 = value;
            this.V1 = this.V2 = this.V3 = 0;
        }

        /// <summary>
        /// Splits the 64-bit input into two words, for example 0x0000000100000002 gives V0 = 2 and
        /// V1 = 1, with V2 and V3 zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public UI128(in ulong value) {

            this.V0 = (uint)value;
            this.V1 = (uint)(value >> 32);

            this.V2 = this.V3 = 0;
        }

        /// <summary>
        /// Requires exactly TypeSize bytes and throws ArgumentOutOfRangeException for any other
        /// length; the flag says whether the first byte is the least significant one.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public UI128(ReadOnlySpan<byte> values, bool islittleendian = true) {
            if(values == null || values.Length != TypeSize) {
                throw new ArgumentOutOfRangeException("values", "values != 16");
            }

            // The fields are zeroed first because a struct constructor must assign every field
            // before it may call a member on this, and the next line sets them through the V init
            // accessor.
            this.V0 = this.V1 = this.V2 = this.V3 = 0;
            // Converts.ToUI32s turns the 16 bytes into four words, which the V init accessor then
            // stores in V0 to V3 in array order.
            this.V = Converts.Converts.ToUI32s(values, 0, 4, islittleendian);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public UI128(ReadOnlySpan<uint> values, bool islittleendian = true) {
            if(values == null || values.Length != 4) {
                throw new ArgumentOutOfRangeException("values", "values != 4");
            }

            this.V0 = islittleendian ? values[0] : values[3];
            this.V1 = islittleendian ? values[1] : values[2];
            this.V2 = islittleendian ? values[2] : values[1];
            this.V3 = islittleendian ? values[3] : values[0];
        }

        /// <summary>
        /// Takes exactly two 64-bit halves; in little-endian order values[0] supplies V0 and V1
        /// (its low and high 32 bits) and values[1] supplies V2 and V3, while the big-endian flag
        /// swaps which element feeds the low pair.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public UI128(ReadOnlySpan<ulong> values, bool islittleendian = true) {
            if(values == null || values.Length != 2) {
                throw new ArgumentOutOfRangeException("values", "values != 2");
            }

            this.V0 = islittleendian ? (uint)values[0] : (uint)values[1];
            this.V1 = islittleendian ? (uint)(values[0] >> 32) : (uint)(values[1] >> 32);

            this.V2 = islittleendian ? (uint)values[1] : (uint)values[0];
            this.V3 = islittleendian ? (uint)(values[1] >> 32) : (uint)(values[0] >> 32);
        }

        #endregion
        #region Variables

        /// <summary>
        /// Reads a word by position, 0 being least significant; each read builds the whole array
        /// through V, so an index outside 0 to 3 throws from the array access.
        /// </summary>
        private uint this[in int index] {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get { return this.V[index]; }
        }

        /// <summary>
        /// Returns a fresh four-element copy of the words, least significant first; callers may
        /// change the array without affecting this value, and each access allocates again.
        /// </summary>
        private uint[] V {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get {
                return new uint[] {
                    this.V0,
                    this.V1,
                    this.V2,
                    this.V3,
                };
            }
            // Only usable during construction; it stores elements 0 to 3 of the given array and
            // ignores any extra elements.
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            init {
                this.V0 = value[0];
                this.V1 = value[1];

                this.V2 = value[2];
                this.V3 = value[3];
            }
        }

        /// <summary>
        /// Compares the four words in order on two freshly built arrays, so two values are equal
        /// only when all 128 bits match.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool Equals([NotNullWhen(true)] in UI128 obj) {
            return this.V.SequenceEqual(obj.V);
        }

        /// <summary>
        /// Boxed UI128 values go through the word comparison; anything else is handed to
        /// ValueType.Equals.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override bool Equals([NotNullWhen(true)] object obj) {
            return obj is UI128 ? this.Equals((UI128)obj) : base.Equals(obj);
        }

        /// <summary>
        /// Mixes the word hashes with multipliers 1 to 4, so equal values always hash alike while
        /// word positions still weigh differently.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override int GetHashCode() {
            return this.V[0].GetHashCode() ^ (V[1].GetHashCode() * 2) ^ (V[2].GetHashCode() * 3) ^ (V[3].GetHashCode() * 4);
        }

        public bool IsZero {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get { return (this.V[0] | this.V[1] | this.V[2] | this.V[3]) == 0; }
        }
        /// <summary>
        /// Since ^ binds tighter than |, this reads ((V0 ^ 1) | V1 | V2 | V3) == 0, which holds
        /// only when V0 is 1 and every upper word is zero.
        /// </summary>
        public bool IsOne {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get { return (this.V0 ^ 1U | this.V1 | this.V2 | this.V3) == 0U; }
        }
        /// <summary>
        /// For an unsigned type the all-ones pattern that a signed type would read as -1 is
        /// MaxValue, so this answers the same as IsMaxValue.
        /// </summary>
        public bool IsMinusOne {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get { return this.Equals(MaxValue); }
        }

        public bool IsMinValue {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get { return this.Equals(MinValue); }
        }

        public bool IsMaxValue {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get { return this.Equals(MaxValue); }
        }

        /// <summary>
        /// Builds the all-ones pattern, 2^128 - 1, from four uint.MaxValue words; a new value is
        /// made on each read.
        /// </summary>
        public static UI128 MaxValue {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get { return 
                new UI128(
                    new uint[] { uint.MaxValue, uint.MaxValue, uint.MaxValue, uint.MaxValue },
                    true
                );
            }
        }

        public static UI128 MinValue {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get { return Zero; }
        }

        /// <summary>
        /// Formats with the "G" specifier and the current culture through the two-argument
        /// overload.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override string ToString() {
            return this.ToString(CultureInfo.CurrentCulture);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public string ToString(IFormatProvider provider) {
            return this.ToString("G", provider);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public string ToString(in string format) {
            return this.ToString(format, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Format strings starting with b or B are sent to the binary formatter; all others go to
        /// BigInteger formatting of the value.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public string ToString(string format, IFormatProvider formatprovider) {
            if((format[0].ToString().ToLower()) == "b") {
                return this.ToStringSpec(format);
            }

            // BigInteger hex output puts a leading 0 before a non-negative number whose top digit
            // has its high bit set, so 255 with "X" would yield 0FF and MaxValue 33 characters.
            var s = ((BigInteger)this).ToString(format, formatprovider);
            // For X and x that sign digit is dropped when the text is longer than one digit and
            // than the requested precision, giving FF for 255 and the 32 hex digits of MaxValue,
            // while X4 still pads 255 to 00FF.
            int.TryParse(format.AsSpan(1), out var digits);
            if((format[0] == 'X' || format[0] == 'x') && s[0] == '0' && s.Length > Math.Max(1, digits)) {

                return s[1..];
            }

            return s;
        }

        /// <summary>
        /// Only "B", "b", "B:0" and "b:0" are recognised, and they differ in the flag passed to
        /// ToDual; any other b-prefixed specifier returns an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public string ToStringSpec(in string idx) {
            return idx switch {
                "B" or "b" => Converts.Converts.ToDual(this.ToArray(), false),
                "B:0" or "b:0" => Converts.Converts.ToDual(this.ToArray(), true),
                _ => string.Empty
            };
        }

        /// <summary>
        /// Builds a new value from a fresh copy of the words; as a readonly struct the result is
        /// equal to the source in every bit.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public UI128 Copy() {
            return new UI128(this.V, true);
        }

        /// <summary>
        /// Writes the low bytes.Length bytes of the value, so a buffer shorter than 16 bytes
        /// receives a truncated number and an empty buffer is left untouched.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void CopyTo(Span<byte> bytes, in bool littleendian = true) {
            // Buffers longer than TypeSize throw ArgumentOutOfRangeException.
            if(bytes.Length > TypeSize) {
                throw new ArgumentOutOfRangeException(nameof(bytes), $"{nameof(bytes)} > {TypeSize} or Length < 0");
            }

            if(bytes.Length == 0) {
                return;
            }

            var values = this.V;
            // Number of words touched, rounding up; for a 6-byte buffer this is 2.
            var count = bytes.Length % 4 == 0 ? bytes.Length / 4 : bytes.Length / 4 + 1;
            for(var i = 0; i < count; i++) {
                // The word's bytes come in host byte order, so on a little-endian host part[0] is
                // the word's lowest byte.
                var part = BitConverter.GetBytes(values[i]);
                // Full words copy 4 bytes and the last partial word copies the remainder; for 6
                // bytes, word 0 copies 4 and word 1 copies 6 % 4 = 2.
                var length = (bytes.Length - 4 * i) / 4 > 0 ? 4 : bytes.Length % 4;
                for(var j = 0; j < length; j++) {
                    if(littleendian) {
                        bytes[i * 4 + j] = part[j];
                    }
                    else {
                        // Big-endian output fills from the end: for 6 bytes, word 0 lands in
                        // indices 5 down to 2 and the two low bytes of word 1 in indices 1 and 0.
                        bytes[bytes.Length - i * 4 - j - 1] = part[j];
                    }
                }
            }
        }

        /// <summary>
        /// The IIntX members forward to the public methods so the generic interface and direct
        /// calls behave the same.
        /// </summary>
        string IIntX<UI128>.ToString(in string idx) => this.ToString(idx);

        Span<byte> IIntX<UI128>.ToSpan(in bool littleendian) => this.ToSpan(littleendian);

        byte[] IIntX<UI128>.ToArray(in bool littleendian) => this.ToArray(littleendian);

        uint[] IIntX<UI128>.ToValues(in bool littleendian) => this.ToValues(littleendian);

        void IIntX<UI128>.CopyTo(Span<byte> bytes, in bool littleendian) => this.CopyTo(bytes, littleendian);

        #endregion
        #region Calc

        /// <summary>
        /// The Checked switch picks between the plain and checked addition helpers on every call;
        /// both work on the full four-word length.
        /// </summary>
        public static UI128 operator +(UI128 left, UI128 right) {

            if(!Checked) {
                return new UI128(Mathematics.Operations.Addition(
                    left.V, right.V, 4
                ), true);
            }

            return new UI128(Mathematics.Operations.AdditionChecked(
                left.V, right.V, 4
            ), true);
        }

        /// <summary>
        /// This overload and the ones for other wide types convert the right operand to UI128
        /// first, so that conversion's Checked rule applies before the addition does.
        /// </summary>
        public static UI128 operator +(UI128 left, I128 right) {
            return left + (UI128)right;
        }

        public static UI128 operator +(UI128 left, I256 right) {
            return left + (UI128)right;
        }

        public static UI128 operator +(UI128 left, UI256 right) {
            return left + (UI128)right;
        }

        public static UI128 operator +(UI128 left, I512 right) {
            return left + (UI128)right;
        }

        public static UI128 operator +(UI128 left, UI512 right) {
            return left + (UI128)right;
        }

        public static UI128 operator +(UI128 left, uint right) {

            if(!Checked) {
                return new UI128(Mathematics.Operations.Addition(
                    left.V, new UI128(right).V, 4
                ), true);
            }

            return new UI128(Mathematics.Operations.AdditionChecked(
                left.V, new UI128(right).V, 4
            ), true);
        }

        public static UI128 operator +(UI128 left, ulong right) {

            if(!Checked) {
                return new UI128(Mathematics.Operations.Addition(
                    left.V, new UI128(right).V, 4
                ), true);
            }

            return new UI128(Mathematics.Operations.AdditionChecked(
                left.V, new UI128(right).V, 4
            ), true);
        }

        /// <summary>
        /// When unchecked, right is reduced into the 128-bit range by the implicit BigInteger
        /// conversion; a negative value such as -1 becomes MaxValue before the addition.
        /// </summary>
        public static UI128 operator +(UI128 left, BigInteger right) {

            if(!Checked) {
                return new UI128(Mathematics.Operations.Addition(
                    left.V, ((UI128)right).V, 4
                ), true);
            }

            // When checked, right must lie between 0 and MaxValue inclusive, otherwise
            // ArgumentCheckedException names it before any arithmetic.
            return (right.Sign >= 0 && right <= (BigInteger)MaxValue) ?
                new UI128(Mathematics.Operations.AdditionChecked(
                    left.V, ((UI128)right).V, 4
                ), true) :
                throw new Exceptions.ArgumentCheckedException("right");
        }

        /// <summary>
        /// Subtraction likewise picks the plain or checked helper per call from the Checked switch.
        /// </summary>
        public static UI128 operator -(UI128 left, UI128 right) {

            if(!Checked) {
                return new UI128(Mathematics.Operations.Subtract(
                   left.V, right.V, 4
                ), true);
            }

            return new UI128(Mathematics.Operations.SubtractChecked(
               left.V, right.V, 4
            ), true);
        }

        public static UI128 operator -(UI128 left, I128 right) {
            return left - (UI128)right;
        }

        public static UI128 operator -(UI128 left, I256 right) {
            return left - (UI128)right;
        }

        public static UI128 operator -(UI128 left, UI256 right) {
            return left - (UI128)right;
        }

        public static UI128 operator -(UI128 left, I512 right) {
            return left - (UI128)right;
        }

        public static UI128 operator -(UI128 left, UI512 right) {
            return left - (UI128)right;
        }

        public static UI128 operator -(UI128 left, uint right) {

            if(!Checked) {
                return new UI128(Mathematics.Operations.Subtract(
                    left.V, new UI128(right).V, 4
                ), true);
            }

            return new UI128(Mathematics.Operations.SubtractChecked(
                left.V, new UI128(right).V, 4
            ), true);
        }

        public static UI128 operator -(UI128 left, ulong right) {

            if(!Checked) {
                return new UI128(Mathematics.Operations.Subtract(
                    left.V, new UI128(right).V, 4
                ), true);
            }

            return new UI128(Mathematics.Operations.SubtractChecked(
                left.V, new UI128(right).V, 4
            ), true);
        }

        /// <summary>
        /// Same range rule as the BigInteger addition: unchecked reduces right into 128 bits, while
        /// checked rejects negatives and values above MaxValue.
        /// </summary>
        public static UI128 operator -(UI128 left, BigInteger right) {

            if(!Checked) {
                return new UI128(Mathematics.Operations.Subtract(
                    left.V, ((UI128)right).V, 4
                ), true);
            }

            return (right.Sign >= 0 && right <= (BigInteger)MaxValue) ?
                new UI128(Mathematics.Operations.SubtractChecked(
                    left.V, ((UI128)right).V, 4
                ), true) :
                throw new Exceptions.ArgumentCheckedException("right");
        }

        /// <summary>
        /// Multiplication passes no length, leaving the helper to size its work from the two word
        /// arrays; the Checked switch picks the variant.
        /// </summary>
        public static UI128 operator *(UI128 left, UI128 right) {

            if(!Checked) {
                return new UI128(Mathematics.Operations.Multiplication(
                    left.V, right.V
                ), true);
            }

            return new UI128(Mathematics.Operations.MultiplicationChecked(
                left.V, right.V
            ), true);
        }

        public static UI128 operator *(UI128 left, I128 right) {
            return left * (UI128)right;
        }

        public static UI128 operator *(UI128 left, I256 right) {
            return left * (UI128)right;
        }

        public static UI128 operator *(UI128 left, UI256 right) {
            return left * (UI128)right;
        }

        public static UI128 operator *(UI128 left, I512 right) {
            return left * (UI128)right;
        }

        public static UI128 operator *(UI128 left, UI512 right) {
            return left * (UI128)right;
        }

        public static UI128 operator *(UI128 left, uint right) {

            if(!Checked) {
                return new UI128(Mathematics.Operations.Multiplication(
                    left.V, new UI128(right).V
                ), true);
            }

            return new UI128(Mathematics.Operations.MultiplicationChecked(
                left.V, new UI128(right).V
            ), true);
        }

        public static UI128 operator *(UI128 left, ulong right) {

            if(!Checked) {
                return new UI128(Mathematics.Operations.Multiplication(
                    left.V, new UI128(right).V
                ), true);
            }

            return new UI128(Mathematics.Operations.MultiplicationChecked(
                left.V, new UI128(right).V
            ), true);
        }

        public static UI128 operator *(UI128 left, BigInteger right) {

            if(!Checked) {
                return new UI128(Mathematics.Operations.Multiplication(
                    left.V, ((UI128)right).V
                ), true);
            }

            // In checked mode right is validated to 0 through MaxValue before the checked
            // multiply.
            return (right.Sign >= 0 && right <= (BigInteger)MaxValue) ?
                new UI128(Mathematics.Operations.MultiplicationChecked(
                    left.V, ((UI128)right).V
                ), true) :
                throw new Exceptions.ArgumentCheckedException("right");
        }

        /// <summary>
        /// Division has no Checked variant; the helper's remainder output is discarded here, and
        /// the % operators reuse the same call for the remainder.
        /// </summary>
        public static UI128 operator /(UI128 left, UI128 right) {
            return new UI128(Mathematics.Operations.Division(
                left.V, right.V, 4, out _
            ), true);
        }

        public static UI128 operator /(UI128 left, I128 right) {
            return left / (UI128)right;
        }

        public static UI128 operator /(UI128 left, I256 right) {
            return left / (UI128)right;
        }

        public static UI128 operator /(UI128 left, UI256 right) {
            return left / (UI128)right;
        }

        public static UI128 operator /(UI128 left, I512 right) {
            return left / (UI128)right;
        }

        public static UI128 operator /(UI128 left, UI512 right) {
            return left / (UI128)right;
        }

        /// <summary>
        /// A uint divisor is handed to the helper directly rather than widened into a UI128 first.
        /// </summary>
        public static UI128 operator /(UI128 left, uint right) {
            return new UI128(Mathematics.Operations.Division(
                left.V, right, 4, out _
            ), true);
        }

        public static UI128 operator /(UI128 left, ulong right) {
            return new UI128(Mathematics.Operations.Division(
                left.V, new UI128(right).V, 4, out _
            ), true);
        }

        /// <summary>
        /// In checked mode zero, negative and above-MaxValue divisors all throw
        /// ArgumentCheckedException before dividing; in unchecked mode right is reduced into 128
        /// bits first.
        /// </summary>
        public static UI128 operator /(UI128 left, BigInteger right) {

            if(Checked && (right.Sign <= 0 || right > (BigInteger)MaxValue)) {
                throw new Exceptions.ArgumentCheckedException("right");
            }

            return new UI128(Mathematics.Operations.Division(
                left.V, ((UI128)right).V, 4, out _
            ), true);
        }

        /// <summary>
        /// Runs the same division as the / operator and keeps only the remainder words.
        /// </summary>
        public static UI128 operator %(UI128 left, UI128 right) {
            Mathematics.Operations.Division(
               left.V, right.V, 4, out var mod
            );

            return new UI128(mod, true);
        }

        public static UI128 operator %(UI128 left, I128 right) {
            return left % (UI128)right;
        }

        public static UI128 operator %(UI128 left, I256 right) {
            return left % (UI128)right;
        }

        public static UI128 operator %(UI128 left, UI256 right) {
            return left % (UI128)right;
        }

        public static UI128 operator %(UI128 left, I512 right) {
            return left % (UI128)right;
        }

        public static UI128 operator %(UI128 left, UI512 right) {
            return left % (UI128)right;
        }

        public static UI128 operator %(UI128 left, uint right) {
            Mathematics.Operations.Division(
               left.V, right, 4, out var mod
            );

            return new UI128(mod);
        }

        public static UI128 operator %(UI128 left, ulong right) {
            Mathematics.Operations.Division(
               left.V, new UI128(right).V, 4, out var mod
            );

            return new UI128(mod, true);
        }

        /// <summary>
        /// In checked mode negatives and values above MaxValue throw, but unlike the BigInteger
        /// division a zero divisor passes this test and reaches Division.
        /// </summary>
        public static UI128 operator %(UI128 left, BigInteger right) {

            if(Checked && !(right.Sign >= 0 && right <= (BigInteger)MaxValue)) {
                throw new Exceptions.ArgumentCheckedException("right");
            }

            Mathematics.Operations.Division(
               left.V, ((UI128)right).V, 4, out var mod
            );

            return new UI128(mod, true);
        }

        /// <summary>
        /// A zero count returns the value unchanged and a negative count shifts the other way, so
        /// value &gt;&gt; -3 equals value &lt;&lt; 3.
        /// </summary>
        public static UI128 operator >>(UI128 value, int shiftr) {
            return shiftr == 0 ? value :
                   shiftr < 0 ? value << (-shiftr) :
                   new UI128(Mathematics.Operations.RightShift(
                       value.V, shiftr, 4), true
                   );
        }

        /// <summary>
        /// Mirrors the right shift: zero is a no-op and a negative count turns into a right shift
        /// by its magnitude.
        /// </summary>
        public static UI128 operator <<(UI128 value, int shiftl) {
            return shiftl == 0 ? value :
                   shiftl < 0 ? value >> (-shiftl) :
                   new UI128(Mathematics.Operations.LeftShift(
                       value.ToValues(), shiftl, 4), true);
        }

        /// <summary>
        /// Combines the two little-endian word arrays position by position.
        /// </summary>
        public static UI128 operator &(UI128 left, UI128 right) {
            return new UI128(Mathematics.Operations.BitwiseAnd(left.V, right.V, 4), true);
        }

        public static UI128 operator &(UI128 left, I128 right) {
            return left & (UI128)right;
        }

        public static UI128 operator &(UI128 left, I256 right) {
            return left & (UI128)right;
        }

        public static UI128 operator &(UI128 left, UI256 right) {
            return left & (UI128)right;
        }

        public static UI128 operator &(UI128 left, I512 right) {
            return left & (UI128)right;
        }

        public static UI128 operator &(UI128 left, UI512 right) {
            return left & (UI128)right;
        }

        /// <summary>
        /// The uint operand goes to the helper as a plain uint, not as a four-word array.
        /// </summary>
        public static UI128 operator &(UI128 left, uint right) {
            return new UI128(Mathematics.Operations.BitwiseAnd(left.V, right, 4), true);
        }

        public static UI128 operator &(UI128 left, ulong right) {
            return new UI128(Mathematics.Operations.BitwiseAnd(left.V, new UI128(right).V, 4), true);
        }

        /// <summary>
        /// Unchecked mode reduces right into 128 bits first, so a negative right acts as its 2^128
        /// complement, and &amp; -1 keeps every bit.
        /// </summary>
        public static UI128 operator &(UI128 left, BigInteger right) {

            if(!Checked) {
                return new UI128(
                    Mathematics.Operations.BitwiseAnd(left.V, ((UI128)right).V, 4), true
                );
            }

            // Checked mode accepts values strictly between -2^128 and 2^128; a negative one then
            // meets the implicit conversion, which applies its own Checked rule.
            var b = BigInteger.One << 128;
            return (right > -b && right < b) ?
                new UI128(Mathematics.Operations.BitwiseAnd(left.V, ((UI128)right).V, 4), true) :
                throw new Exceptions.ArgumentCheckedException("right");
        }


        /// <summary>
        /// Bitwise OR follows the same pattern as AND, including the uint, ulong and BigInteger
        /// variants below.
        /// </summary>
        public static UI128 operator |(UI128 left, UI128 right) {
            return new UI128(Mathematics.Operations.BitwiseOr(left.V, right.V, 4), true);
        }

        public static UI128 operator |(UI128 left, I128 right) {
            return left | (UI128)right;
        }

        public static UI128 operator |(UI128 left, I256 right) {
            return left | (UI128)right;
        }

        public static UI128 operator |(UI128 left, UI256 right) {
            return left | (UI128)right;
        }

        public static UI128 operator |(UI128 left, I512 right) {
            return left | (UI128)right;
        }

        public static UI128 operator |(UI128 left, UI512 right) {
            return left | (UI128)right;
        }

        public static UI128 operator |(UI128 left, uint right) {
            return new UI128(Mathematics.Operations.BitwiseOr(left.V, right, 4), true);
        }

        public static UI128 operator |(UI128 left, ulong right) {
            return new UI128(Mathematics.Operations.BitwiseOr(left.V, new UI128(right).V, 4), true);
        }

        public static UI128 operator |(UI128 left, BigInteger right) {

            if(!Checked) {
                return new UI128(Mathematics.Operations.BitwiseOr(left.V, ((UI128)right).V, 4), true);
            }

            // Same open range of -2^128 to 2^128 as the AND overload, with the conversion applying
            // its own Checked rule afterwards.
            var b = BigInteger.One << 128;
            return (right > -b && right < b) ?
                new UI128(Mathematics.Operations.BitwiseOr(left.V, ((UI128)right).V, 4), true) :
                throw new Exceptions.ArgumentCheckedException("right");
        }


        /// <summary>
        /// Bitwise XOR follows the same pattern as AND and OR.
        /// </summary>
        public static UI128 operator ^(UI128 left, UI128 right) {
            return new UI128(Mathematics.Operations.BitwiseXor(left.V, right.V, 4), true);
        }

        public static UI128 operator ^(UI128 left, I128 right) {
            return left ^ (UI128)right;
        }

        public static UI128 operator ^(UI128 left, I256 right) {
            return left ^ (UI128)right;
        }

        public static UI128 operator ^(UI128 left, UI256 right) {
            return left ^ (UI128)right;
        }

        public static UI128 operator ^(UI128 left, I512 right) {
            return left ^ (UI128)right;
        }

        public static UI128 operator ^(UI128 left, UI512 right) {
            return left ^ (UI128)right;
        }

        public static UI128 operator ^(UI128 left, uint right) {
            return new UI128(Mathematics.Operations.BitwiseXor(left.V, right, 4), true);
        }

        public static UI128 operator ^(UI128 left, ulong right) {
            return new UI128(Mathematics.Operations.BitwiseXor(left.V, new UI128(right).V, 4), true);
        }

        public static UI128 operator ^(UI128 left, BigInteger right) {

            if(!Checked) {
                return new UI128(Mathematics.Operations.BitwiseXor(left.V, ((UI128)right).V, 4), true);
            }

            var b = BigInteger.One << 128;
            return (right > -b && right < b) ?
                new UI128(Mathematics.Operations.BitwiseXor(left.V, ((UI128)right).V, 4), true) :
                throw new Exceptions.ArgumentCheckedException("right");
        }

        /// <summary>
        /// Flips all 128 bits through the unsigned NOT helper, so ~Zero equals MaxValue.
        /// </summary>
        public static UI128 operator ~(UI128 left) {
            return new UI128(Mathematics.Operations.BitwiseNotUI(left.V), true);
        }

        #endregion
        #region Compare

        /// <summary>
        /// Equality means all four words match; the overloads for other wide types compare after
        /// converting the right operand to UI128.
        /// </summary>
        public static bool operator ==(UI128 left, UI128 right) {
            return left.Equals(right);
        }

        public static bool operator ==(UI128 left, I128 right) {
            return left == (UI128)right;
        }

        public static bool operator ==(UI128 left, I256 right) {
            return left == (UI128)right;
        }

        public static bool operator ==(UI128 left, UI256 right) {
            return left == (UI128)right;
        }

        public static bool operator ==(UI128 left, I512 right) {
            return left == (UI128)right;
        }

        public static bool operator ==(UI128 left, UI512 right) {
            return left == (UI128)right;
        }

        /// <summary>
        /// Defined as the negation of Equals, so == and != always disagree for UI128 operands.
        /// </summary>
        public static bool operator !=(UI128 left, UI128 right) {
            return !left.Equals(right);
        }

        public static bool operator !=(UI128 left, I128 right) {
            return !(left == (UI128)right);
        }

        public static bool operator !=(UI128 left, I256 right) {
            return !(left.Equals((UI128)right));
        }

        public static bool operator !=(UI128 left, UI256 right) {
            return !(left.Equals((UI128)right));
        }

        public static bool operator !=(UI128 left, I512 right) {
            return !(left.Equals((UI128)right));
        }

        public static bool operator !=(UI128 left, UI512 right) {
            return !(left.Equals((UI128)right));
        }

        // ==, != (uint, ulong, BigInteger)

        public static bool operator ==(UI128 left, uint right) {
            // Equal only when the three upper words are zero and the low word matches right.
            return left.V[1] == 0 && left.V[2] == 0 && left.V[3] == 0 && left.V[0] == right;
        }

        public static bool operator !=(UI128 left, uint right) {
            return !(left == right);
        }

        /// <summary>
        /// Converts.ToUI32s splits right into 32-bit words that are compared with V0 and V1, and V2
        /// and V3 must be zero.
        /// </summary>
        public static bool operator ==(UI128 left, ulong right) {
            return left.V[2] == 0 && left.V[3] == 0 &&
                   left.V[0] == Converts.Converts.ToUI32s(new[] { right }, 0, 1)[0] &&
                   left.V[1] == Converts.Converts.ToUI32s(new[] { right }, 0, 1)[1];
        }

        public static bool operator !=(UI128 left, ulong right) {
            return !(left == right);
        }

        public static bool operator ==(UI128 left, BigInteger right) {

            // Unchecked mode compares against right reduced into 128 bits, so a value equals
            // BigInteger -1 when it is MaxValue; checked mode throws for right outside 0 to
            // MaxValue.
            return !Checked ? left == (UI128)right :
                (right >= 0 && right <= (BigInteger)MaxValue) ? left == (UI128)right : throw new Exceptions.ArgumentCheckedException("right");
        }

        public static bool operator !=(UI128 left, BigInteger right) {

            // Under Checked the range is tested here and again inside the == call, with the same
            // result.
            return !Checked ? !(left == right) :
                (right >= 0 && right <= (BigInteger)MaxValue) ? !(left == right) : throw new Exceptions.ArgumentCheckedException("right");
        }

        // <, > (UI128)

        public static bool operator <(UI128 left, UI128 right) {
            // Ordering is decided by the helper from the two little-endian word arrays; the >
            // operator below uses the matching greater-than helper.
            return Mathematics.Operations.LessThenLE(left.V, right.V, 4);
        }

        public static bool operator <(UI128 left, I128 right) {
            return left < (UI128)right;
        }

        public static bool operator <(UI128 left, I256 right) {
            return left < (UI128)right;
        }

        public static bool operator <(UI128 left, UI256 right) {
            return left < (UI128)right;
        }

        public static bool operator <(UI128 left, I512 right) {
            return left < (UI128)right;
        }

        public static bool operator <(UI128 left, UI512 right) {
            return left < (UI128)right;
        }

        public static bool operator >(UI128 left, UI128 right) {
            return Mathematics.Operations.GreaterThenLE(left.V, right.V, 4);
        }

        public static bool operator >(UI128 left, I128 right) {
            return left > (UI128)right;
        }

        public static bool operator >(UI128 left, I256 right) {
            return left > (UI128)right;
        }

        public static bool operator >(UI128 left, UI256 right) {
            return left > (UI128)right;
        }

        public static bool operator >(UI128 left, I512 right) {
            return left > (UI128)right;
        }

        public static bool operator >(UI128 left, UI512 right) {
            return left > (UI128)right;
        }

        /// <summary>
        /// Built from Equals and &lt;, so it agrees with those two operators by construction; &gt;=
        /// is built the same way from Equals and &gt;.
        /// </summary>
        public static bool operator <=(UI128 left, UI128 right) {
            return left.Equals(right) || left < right;
        }

        public static bool operator <=(UI128 left, I128 right) {
            return left <= (UI128)right;
        }

        public static bool operator <=(UI128 left, I256 right) {
            return left <= (UI128)right;
        }

        public static bool operator <=(UI128 left, UI256 right) {
            return left <= (UI128)right;
        }

        public static bool operator <=(UI128 left, I512 right) {
            return left <= (UI128)right;
        }

        public static bool operator <=(UI128 left, UI512 right) {
            return left <= (UI128)right;
        }

        public static bool operator >=(UI128 left, UI128 right) {
            return left.Equals(right) || left > right;
        }

        public static bool operator >=(UI128 left, I128 right) {
            return left >= (UI128)right;
        }

        public static bool operator >=(UI128 left, I256 right) {
            return left >= (UI128)right;
        }

        public static bool operator >=(UI128 left, UI256 right) {
            return left >= (UI128)right;
        }

        public static bool operator >=(UI128 left, I512 right) {
            return left >= (UI128)right;
        }

        public static bool operator >=(UI128 left, UI512 right) {
            return left >= (UI128)right;
        }

        // <, > (uint, ulong, BigInteger)

        public static bool operator <(UI128 left, uint right) {
            // A value is below a uint only if it fits in the low word and that word is smaller;
            // any upper bit makes the result false.
            return (left.V[1] == 0 && left.V[2] == 0 && left.V[3] == 0 && left.V[0] < right);
        }

        public static bool operator >(UI128 left, uint right) {
            // Any nonzero upper word makes the value larger than every uint, so the low word is
            // compared only when the upper words are all zero.
            return ((left.V[1] | left.V[2] | left.V[3]) != 0 || left.V[0] > right);
        }

        /// <summary>
        /// Non-strict variants follow the same shape, using the negated strict comparison on the
        /// low word.
        /// </summary>
        public static bool operator <=(UI128 left, uint right) {
            return (left.V[1] == 0 && left.V[2] == 0 && left.V[3] == 0 && !(left.V[0] > right));
        }

        public static bool operator >=(UI128 left, uint right) {
            return ((left.V[1] | left.V[2] | left.V[3]) != 0 || !(left.V[0] < right));
        }

        /// <summary>
        /// ulong comparisons widen right with the 64-bit constructor and reuse the UI128 operators.
        /// </summary>
        public static bool operator <(UI128 left, ulong right) {
            return left < new UI128(right);
        }

        public static bool operator >(UI128 left, ulong right) {
            return left > new UI128(right);
        }

        public static bool operator <=(UI128 left, ulong right) {
            return left <= new UI128(right);
        }

        public static bool operator >=(UI128 left, ulong right) {
            return left >= new UI128(right);
        }


        /// <summary>
        /// Null or any object that is not a UI128 throws InvalidOperationException instead of
        /// ranking it.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public int CompareTo(object obj) {
            return obj == null ? throw new InvalidOperationException() :

                   obj is UI128 ? this.CompareTo((UI128)obj) :
                   throw new InvalidOperationException();
        }

        /// <summary>
        /// Returns 1, 0 or -1 only, testing greater first, then equality, and treating everything
        /// else as less.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public int CompareTo(UI128 other) {
            return this > other ? 1 :
                   this == other ? 0 : -1;
        }

        /// <summary>
        /// These BigInteger comparisons share the == rule: unchecked compares against right reduced
        /// into 128 bits, and checked throws for right outside 0 to MaxValue.
        /// </summary>
        public static bool operator <(UI128 left, BigInteger right) {

            return !Checked ? left < (UI128)right :
                (right >= 0 && right <= (BigInteger)MaxValue) ? left < (UI128)right : throw new Exceptions.ArgumentCheckedException("right");
        }

        public static bool operator >(UI128 left, BigInteger right) {

            return !Checked ? left > (UI128)right :
                (right >= 0 && right <= (BigInteger)MaxValue) ? left > (UI128)right : throw new Exceptions.ArgumentCheckedException("right");
        }

        public static bool operator <=(UI128 left, BigInteger right) {

            return !Checked ? left <= (UI128)right :
                (right >= 0 && right <= (BigInteger)MaxValue) ? left <= (UI128)right : throw new Exceptions.ArgumentCheckedException("right");
        }

        public static bool operator >=(UI128 left, BigInteger right) {

            return !Checked ? left >= (UI128)right :
                (right >= 0 && right <= (BigInteger)MaxValue) ? left >= (UI128)right : throw new Exceptions.ArgumentCheckedException("right");
        }

        #endregion
        #region Inc/Dec and Sign

        /// <summary>
        /// Adds One through the plain or checked addition helper depending on Checked, returning a
        /// new value rather than changing the operand.
        /// </summary>
        public static UI128 operator ++(UI128 value) {
            return !Checked ?
                new UI128(Mathematics.Operations.Addition(
                    value.V, One.V, 4), true) :
                new UI128(Mathematics.Operations.AdditionChecked(
                    value.V, One.V, 4), true);
        }
        /// <summary>
        /// Subtracts One the same way, so decrementing Zero follows whatever the chosen subtraction
        /// helper does at the lower bound.
        /// </summary>
        public static UI128 operator --(UI128 value) {
            return !Checked ?
                new UI128(Mathematics.Operations.Subtract(
                    value.V, One.V, 4), true) :
                new UI128(Mathematics.Operations.SubtractChecked(
                    value.V, One.V, 4), true);
        }

        /// <summary>
        /// Returns a new value built from a copy of the words, equal to the operand.
        /// </summary>
        public static UI128 operator +(UI128 ui) {
            return new UI128(ui.V, true);
        }

        /// <summary>
        /// Produces the unsigned negation via NegateUnsigned over four words; this operator does
        /// not consult Checked.
        /// </summary>
        public static UI128 operator -(UI128 value) {
            return new UI128(Mathematics.Operations.NegateUnsigned(
                value.V, 4), true);
        }

        #endregion
        #region Cast

        /// <summary>
        /// Unsigned and character sources always fit and are zero-extended with no Checked test.
        /// </summary>
        public static implicit operator UI128(byte value) {
            return new UI128((uint)value);
        }

        public static implicit operator UI128(char value) {
            return new UI128((uint)value);
        }

        /// <summary>
        /// Negative sources go through BigInteger when unchecked and wrap, so (short)-1 becomes
        /// MaxValue; when checked they throw ArgumentCheckedException.
        /// </summary>
        public static implicit operator UI128(short value) {
            return !Checked ?
                value < 0 ? (UI128)(BigInteger)value : new UI128((uint)value) :
                value < 0 ? throw new Exceptions.ArgumentCheckedException("value") : new UI128((uint)value);
        }

        /// <summary>
        /// Same rule for int: -2 unchecked becomes 2^128 - 2, and non-negative values are stored in
        /// the low word.
        /// </summary>
        public static implicit operator UI128(int value) {
            return !Checked ?
                value < 0 ? (UI128)(BigInteger)value : new UI128((uint)value) :
                value < 0 ? throw new Exceptions.ArgumentCheckedException("value") : new UI128((uint)value);
        }

        /// <summary>
        /// Non-negative longs use the 64-bit constructor so both low words are filled; negatives
        /// wrap or throw as above.
        /// </summary>
        public static implicit operator UI128(long value) {
            return !Checked ?
                value < 0L ? (UI128)(BigInteger)value : new UI128((ulong)value) :
                value < 0L ? throw new Exceptions.ArgumentCheckedException("value") : new UI128((ulong)value);
        }

        public static implicit operator UI128(sbyte value) {
            return !Checked ?
                value < 0 ? (UI128)(BigInteger)value : new UI128((uint)value) :
                value < 0 ? throw new Exceptions.ArgumentCheckedException("value") : new UI128((uint)value);
        }

        public static implicit operator UI128(ushort value) {
            return new UI128((uint)value);
        }

        public static implicit operator UI128(uint value) {
            return new UI128(value);
        }

        public static implicit operator UI128(ulong value) {
            return new UI128(value);
        }

        /// <summary>
        /// Builds the value from the pointer's ToArray result through the span constructor; the
        /// pointer cast below wraps one value in a one-element array.
        /// </summary>
        public static implicit operator UI128(Pointers.UsIPtr<UI128> value) {
            return new UI128(value.ToArray());
        }

        public static implicit operator UI128(Pointers.GcIPtr<UI128> value) {
            return new UI128(value.ToArray());
        }

        /// <summary>
        /// Unchecked reduces any BigInteger modulo 2^128 through ToUI128 with multiple handling
        /// off; checked accepts only 0 through 2^128 - 1 and converts the same way.
        /// </summary>
        public static implicit operator UI128(BigInteger value) {
            return !Checked ? ToUI128(value, false) :
                (value.Sign >= 0 && value < (BigInteger.One << 128)) ? new UI128(ToUI128(value).V, true) :
                throw new Exceptions.ArgumentCheckedException("value");
        }

        /// <summary>
        /// Infinities and NaN throw OverflowException whatever the Checked setting, since they have
        /// no integer value.
        /// </summary>
        public static explicit operator UI128(double value) {
            if(double.IsInfinity(value)) {
                throw new OverflowException("value");
            }
            if(double.IsNaN(value)) {
                throw new OverflowException("value");
            }

            var b = BigInteger.One << 128;
            // BigInteger's double constructor drops the fractional part, so 3.9 becomes 3 and -1.5
            // becomes -1.
            BigInteger i = new BigInteger(value);
            // Checked tests the original double, so even -0.5, which truncates to 0, is rejected.
            if(Checked && ((value < 0) || (i >= b))) {
                throw new Exceptions.ArgumentCheckedException("value");
            }

            // The remainder keeps the sign of i, so a negative result is shifted up by 2^128; -1
            // becomes 2^128 - 1, which is MaxValue.
            i %= b;
            return (UI128)(i.Sign < 0 ? (i + b) % b : i);
        }

        public static explicit operator UI128(decimal value) {

            // In checked mode any negative decimal throws before conversion.
            if((Checked) && value < decimal.Zero) {
                throw new Exceptions.ArgumentCheckedException("value");
            }

            // Truncation drops the fraction, and the first three GetBits ints are the 96-bit
            // magnitude, so the top word is always zero here.
            int[] bits = decimal.GetBits(decimal.Truncate(value));
            uint[] bitv = new uint[] { (uint)bits[0], (uint)bits[1], (uint)bits[2], 0U };

            // A negative input passes its magnitude words through NegateSigned instead of using
            // them directly, which only happens when unchecked.
            return (value < decimal.Zero) ?
                new UI128(Mathematics.Operations.NegateSigned(bitv, 4), true) :
                new UI128(bitv, true);
        }

        /// <summary>
        /// Float follows the double rules for infinity, NaN and negatives, but needs no upper check
        /// because float.MaxValue is below 2^128.
        /// </summary>
        public static explicit operator UI128(float value) {
            if(float.IsInfinity(value)) {
                throw new OverflowException("value");
            }
            if(float.IsNaN(value)) {
                throw new OverflowException("value");
            }
            if((Checked) && (value < 0)) {
                throw new Exceptions.ArgumentCheckedException("value");
            }

            // The modulo step wraps negative floats, so -1f becomes MaxValue; non-negative finite
            // floats are already below 2^128 and pass through unchanged.
            var b = BigInteger.One << 128;
            BigInteger i = new BigInteger(value);
            {
                i %= b;
                i = (i.Sign < 0) ? (i + b) % b : i;
            }
            return (UI128)i;
        }

        /// <summary>
        /// The I128's bytes are reused as they stand, so unchecked a negative value keeps its bit
        /// pattern; checked rejects any negative sign.
        /// </summary>
        public static implicit operator UI128(I128 value) {
            return !Checked ? 
                new UI128(value.ToArray(), true) : 
                value.Sign < 0 ? throw new Exceptions.ArgumentCheckedException("value") : 
                new UI128(value.ToArray(), true);
        }

        /// <summary>
        /// Keeps the first TypeSize bytes of the wider value's default byte export; checked throws
        /// for negatives or values of 2^128 and above instead of cutting bits off.
        /// </summary>
        public static implicit operator UI128(I256 value) {

            return !Checked ?
                new UI128(value.ToArray().Take(TypeSize).ToArray(), true) :
                (value.Sign < 0 || value >= (BigInteger.One << 128))
                    ? throw new Exceptions.ArgumentCheckedException("value") :
                    new UI128(value.ToArray().Take(TypeSize).ToArray(), true);
        }

        /// <summary>
        /// Unsigned wider types need only the upper-bound test in checked mode, with the same byte
        /// truncation otherwise.
        /// </summary>
        public static implicit operator UI128(UI256 value) {

            return !Checked ?
                new UI128(value.ToArray().Take(TypeSize).ToArray(), true) :
                (value >= (BigInteger.One << 128)) ? throw new Exceptions.ArgumentCheckedException("value") :
                    new UI128(value.ToArray().Take(TypeSize).ToArray(), true);
        }

        public static implicit operator UI128(I512 value) {
            return !Checked ?
                new UI128(value.ToArray().Take(TypeSize).ToArray(), true) :
                (value.Sign < 0 || value >= (BigInteger.One << 128))
                    ? throw new Exceptions.ArgumentCheckedException("value") :
                    new UI128(value.ToArray().Take(TypeSize).ToArray(), true);
        }

        public static implicit operator UI128(UI512 value) {
            return !Checked ?
                new UI128(value.ToArray().Take(TypeSize).ToArray(), true) :
                (value >= (BigInteger.One << 128))
                    ? throw new Exceptions.ArgumentCheckedException("value") :
                    new UI128(value.ToArray().Take(TypeSize).ToArray(), true);
        }



        /// <summary>
        /// Unchecked narrowing keeps the low bits of V0, so 0x1FF becomes 255; checked throws when
        /// any upper word is set or V0 exceeds the target's maximum.
        /// </summary>
        public static explicit operator byte(UI128 value) {

            return !Checked ? (byte)value.V0 : 
                ((value.V1 | value.V2 | value.V3) != 0 || value.V0 > byte.MaxValue)
                    ? throw new Exceptions.ArgumentCheckedException("value") :
                    checked((byte)value.V0);
        }

        public static explicit operator char(UI128 value) {

            return !Checked ? (char)value.V0 : 
                ((value.V1 | value.V2 | value.V3) != 0 || value.V0 > 0xFFFF)
                    ? throw new Exceptions.ArgumentCheckedException("value") :
                    checked((char)value.V0);
        }

        public static explicit operator short(UI128 value) {

            // Unchecked, a V0 of 0x8000 reinterprets as -32768; checked rejects anything above
            // short.MaxValue.
            return !Checked ? (short)value.V0 : 
                ((value.V1 | value.V2 | value.V3) != 0 || (short)value.V0 < 0 || value.V0 > (uint)short.MaxValue)
                    ? throw new Exceptions.ArgumentCheckedException("value") :
                    checked((short)value.V0);
        }

        public static explicit operator int(UI128 value) {

            return !Checked ? (int)value.V0 : 
                ((value.V1 | value.V2 | value.V3) != 0 || (int)value.V0 < 0 || value.V0 > int.MaxValue)
                    ? throw new Exceptions.ArgumentCheckedException("value") :
                    checked((int)value.V0);
        }

        public static explicit operator long(UI128 value) {

            // Joins V1 and V0 into 64 bits, so unchecked 2^63 becomes long.MinValue; checked
            // throws if V2 or V3 is set or the joined value is negative.
            long n = ((long)value.V1 << 32) | (long)value.V0;
            return !Checked ? n :
                ((value.V2 | value.V3) != 0 || n < 0 || n > long.MaxValue)
                    ? throw new Exceptions.ArgumentCheckedException("value") :
                    n;
        }

        public static explicit operator sbyte(UI128 value) {

            return !Checked ? (sbyte)value.V0 : 
                ((value.V1 | value.V2 | value.V3) != 0 || checked((sbyte)value.V0 < 0) || value.V0 > sbyte.MaxValue)
                    ? throw new Exceptions.ArgumentCheckedException("value") :
                    (sbyte)value.V0;
        }

        public static explicit operator ushort(UI128 value) {

            return !Checked ? (ushort)value.V0 : 
                ((value.V1 | value.V2 | value.V3) != 0 || value.V0 > ushort.MaxValue)
                    ? throw new Exceptions.ArgumentCheckedException("value") :
                    checked((ushort)value.V0);
        }

        /// <summary>
        /// Unchecked returns the low word alone; checked requires the three upper words to be zero.
        /// </summary>
        public static explicit operator uint(UI128 value) {
            return !Checked ? value.V0 :
                (value.V1 | value.V2 | value.V3) != 0
                    ? throw new Exceptions.ArgumentCheckedException("value") : value.V0;
        }

        public static explicit operator ulong(UI128 value) {

            // The low 64 bits are returned as they stand unchecked; checked requires V2 and V3 to
            // be zero.
            ulong n = ((ulong)value.V1 << 32) | value.V0;
            return !Checked ? n : (value.V2 | value.V3) != 0
                    ? throw new Exceptions.ArgumentCheckedException("value") :
                    n;
        }

        public static explicit operator double(UI128 value) {
            // Evaluates the words as base-2^32 digits in Horner form, so large values round to the
            // nearest double.
            const double b = (double)uint.MaxValue + 1.0;
            double d = (((value.V3 * b + value.V2) * b + value.V1) * b) + value.V0;
            return !Checked ? d : d < 0 || (BigInteger)d > (BigInteger)MaxValue
                    ? throw new Exceptions.ArgumentCheckedException("value") :
                    d;
        }

        public static explicit operator decimal(UI128 value) {

            // decimal.MaxValue is 2^96 - 1, so the mask keeps the low 96 bits; unchecked, 2^96 + 5
            // converts to 5.
            var d = (decimal)((BigInteger)value & (BigInteger)decimal.MaxValue);
            // Checked throws whenever the full value exceeds decimal.MaxValue, regardless of the
            // masked result.
            return !Checked ? d : (d < decimal.Zero || (BigInteger)value > (BigInteger)decimal.MaxValue)
                    ? throw new Exceptions.ArgumentCheckedException("value") : d;
        }

        public static explicit operator float(UI128 value) {

            // Checked throws for values above float.MaxValue; otherwise the result is the BigInteger
            // rounded to float.
            var f = (float)(BigInteger)value;
            return !Checked ? f :
                (f < 0 || (BigInteger)value > (BigInteger)float.MaxValue)
                    ? throw new Exceptions.ArgumentCheckedException("value") :
                    f;
        }

        public static explicit operator Pointers.UsIPtr<UI128>(UI128 value) {
            return new Pointers.UsIPtr<UI128>(new UI128[] { value });
        }

        public static explicit operator Pointers.GcIPtr<UI128>(UI128 value) {
            return new Pointers.GcIPtr<UI128>(new UI128[] { value });
        }

        public static explicit operator BigInteger(UI128 value) {
            // The zero byte appended by ToBigIntegerBytes keeps the result non-negative, so
            // MaxValue converts to 2^128 - 1 and not -1.
            return new BigInteger(ToBigIntegerBytes(value));
        }

        #endregion
        #region Convert

        /// <summary>
        /// Big-endian output reverses word order only; bytes inside each word are untouched.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public uint[] ToValues(in bool littleendian = true) {
            return littleendian ?
                this.V.ToArray() :
                this.V.Reverse().ToArray();
        }

        /// <summary>
        /// Serialises all four words to bytes through Converts.FromUI32, the flag choosing byte
        /// order.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public byte[] ToArray(in bool littleendian = true) {
            return Converts.Converts.FromUI32(this.V, 0, this.V.Length, littleendian);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public BigInteger ToBigInteger() {
            return new BigInteger(ToBigIntegerBytes(this));
        }

        /// <summary>
        /// Wraps a newly made byte array on each call; writes to the span do not reach this value.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public Span<byte> ToSpan(in bool littleendian = true) {
            return this.ToArray(littleendian);
        }

        /// <summary>
        /// BigInteger's byte constructor reads little-endian two's complement, so an extra zero
        /// high byte is appended to keep bit 127 from acting as a sign bit.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static byte[] ToBigIntegerBytes(UI128 value) {
            return value.ToArray().Concat(new byte[1]).ToArray();
        }

        /// <summary>
        /// Reduces the BigInteger into 0 through 2^128 - 1 with ToBigIntUI128, then builds the
        /// value from TypeSize bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static UI128 ToUI128(BigInteger value, bool calc_multiple = false) {
            return new UI128(Converts.Converts.FromBigInteger(ToBigIntUI128(value, calc_multiple), TypeSize), true);
        }

        /// <summary>
        /// Array versions delegate to Converts for splitting bytes into values and joining values
        /// into bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static UI128[] ToUI128(byte[] bytes, bool islittleendian = true) {
            return Converts.Converts.ToUI128(bytes, islittleendian);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static byte[] FromUI128(UI128[] ui128s, bool islittleendian = true) {
            return Converts.Converts.FromUI128(ui128s, islittleendian);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static BigInteger ToBigIntUI128(BigInteger value, bool calc_multiple = false) {
            // Modulus is 2^128; mod keeps the dividend's sign, so -1 gives -1 here.
            var b = BigInteger.One << 128;
            var mod = value % b;
            // With calc_multiple set, a zero remainder from a nonzero multiple is replaced by
            // walking the base-2^128 quotients; 2^129 yields quotient 2, so the result is 2 and
            // not 0.
            if(mod == 0 & calc_multiple) {
                BigInteger check = value;
                // The loop ends at a zero or negative quotient, so an input of zero or a negative
                // multiple keeps mod at 0.
                while((check = check / b) > 0) {
                    if((check % b) != 0) {
                        check %= b;
                    }
                    mod = check;
                }
            }
            // Adding b before the final modulo turns a negative remainder into its non-negative
            // residue, so -1 becomes 2^128 - 1.
            return (b + mod) % b;
        }

        /// <summary>
        /// Pairs words into 64-bit halves: little-endian gives {V1:V0, V3:V2}, while big-endian,
        /// with source reversed to {V3, V2, V1, V0}, gives {V3:V2, V1:V0}.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public ulong[] ToValuesUI64(in bool islittleendian = true) {
            var source = this.ToValues(islittleendian);
            return islittleendian ?
                new ulong[] {
                    ((ulong)source[1] << 32) | source[0],
                    ((ulong)source[3] << 32) | source[2],
                } :
                new ulong[] {
                    ((ulong)source[0] << 32) | source[1],
                    ((ulong)source[2] << 32) | source[3],
            };
        }

        /// <summary>
        /// Reports Object as its type code; the IConvertible members below delegate to the explicit
        /// casts, so the Checked switch applies to them as well.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public TypeCode GetTypeCode() => TypeCode.Object;

        /// <summary>
        /// Any nonzero bit makes the value true.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool ToBoolean(IFormatProvider provider) => !this.IsZero;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public byte ToByte(IFormatProvider provider) => (byte)this;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public char ToChar(IFormatProvider provider) => (char)this;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public DateTime ToDateTime(IFormatProvider provider) => Convert.ToDateTime(this.ToDecimal(provider), provider);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public decimal ToDecimal(IFormatProvider provider) => (decimal)this;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public double ToDouble(IFormatProvider provider) => (double)this;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public short ToInt16(IFormatProvider provider) => (short)this;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public int ToInt32(IFormatProvider provider) => (int)this;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public long ToInt64(IFormatProvider provider) => (long)this;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public sbyte ToSByte(IFormatProvider provider) => (sbyte)this;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public float ToSingle(IFormatProvider provider) => (float)this;

        /// <summary>
        /// BigInteger targets take the exact conversion; every other target goes through the
        /// decimal cast first and so gets its 96-bit limit and Checked rule.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public object ToType(Type conversionType, IFormatProvider provider) => conversionType == typeof(BigInteger) ?
            (BigInteger)this : Convert.ChangeType(this.ToDecimal(provider), conversionType, provider);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public ushort ToUInt16(IFormatProvider provider) => (ushort)this;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public uint ToUInt32(IFormatProvider provider) => (uint)this;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public ulong ToUInt64(IFormatProvider provider) => (ulong)this;

        /// <summary>
        /// Raising to a power is left entirely to Operations.Pow on the word array; PowUI32 exposes
        /// the same helper on raw words.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static UI128 Pow(UI128 value, int exp) {
            return new UI128(Mathematics.Operations.Pow(value.V, exp), true);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static uint[] PowUI32(uint[] value, int exp) {
            return Mathematics.Operations.Pow(value, exp);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static int PowerOfTwoI32(in int exp) {
            return Mathematics.Operations.PowerOfTwo(exp);
        }

        /// <summary>
        /// The helper reports through overflow whether 2 to the exp fits in 128 bits; the word
        /// array variant below returns the raw result.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static UI128 PowerOfTwo(in int exp, out bool overflow) {
            return new UI128(Mathematics.Operations.PowerOfTwoUI128(exp, out overflow), true);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static uint[] PowerOfTwoUI32(in int exp, out bool overflow) {
            return Mathematics.Operations.PowerOfTwoUI128(exp, out overflow);
        }

        /// <summary>
        /// Increments through the ++ operator on the caller's variable, so the Checked rule of ++
        /// applies; ITN mirrors it with --.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void ITP(ref UI128 value) {
            value++;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static void ITN(ref UI128 value) {
            value--;
        }

        /// <summary>
        /// Parse overloads fill in defaults and end in the four-argument version, which turns a
        /// false TryParse into ArgumentException.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static UI128 Parse(string value) {
            return Parse(value, NumberStyles.Integer, NumberFormatInfo.CurrentInfo);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static UI128 Parse(string value, NumberStyles style) {
            return Parse(value, style, NumberFormatInfo.CurrentInfo);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static UI128 Parse(string value, IFormatProvider provider) {
            return Parse(value, NumberStyles.Integer, NumberFormatInfo.GetInstance(provider));
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static UI128 Parse(string value, NumberStyles style, IFormatProvider provider) {
            // Exceptions thrown inside TryParse, such as OverflowException for over-long hex, pass
            // through unchanged.
            return !TryParse(value, style, provider, out var result) ?
                throw new ArgumentException(null, nameof(value)) : result;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static UI128 Parse(ReadOnlySpan<char> value, IFormatProvider provider) {
            return Parse(value, NumberStyles.Integer, NumberFormatInfo.GetInstance(provider));
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static UI128 Parse(ReadOnlySpan<char> value, NumberStyles style = NumberStyles.Integer, IFormatProvider provider = null) {
            // The span is joined into a string first; NumberFormatInfo.GetInstance(null) gives the
            // current culture's format info.
            return Parse(string.Join(string.Empty, value.ToArray()), style, NumberFormatInfo.GetInstance(provider));
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool TryParse([NotNullWhen(true)] string value, out UI128 result) {
            return TryParse(value, NumberStyles.Integer, NumberFormatInfo.CurrentInfo, out result);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool TryParse([NotNullWhen(true)] string value, NumberStyles style, IFormatProvider provider, out UI128 result) {
            // result is Zero on every failure path, and a null or empty input returns false.
            result = Zero;

            if(string.IsNullOrEmpty(value)) {
                return false;
            }

            // An x or 0x prefix, in any case, is stripped and forces hex parsing whatever style
            // was passed; x is tested first, so "0x" reaches the second branch.
            if(value.StartsWith("x", StringComparison.OrdinalIgnoreCase)) {
                style |= NumberStyles.AllowHexSpecifier;
                value = value[1..];
            }
            else if(value.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) {
                style |= NumberStyles.AllowHexSpecifier;
                value = value[2..];
            }

            // Only AllowHexSpecifier is read from style; the provider and other style flags have
            // no effect on parsing.
            return ((style & NumberStyles.AllowHexSpecifier) == NumberStyles.AllowHexSpecifier) ?
                TryParseHex(value, out result) : TryParseNum(value, out result);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool TryParse(ReadOnlySpan<char> value, out UI128 result) {
            return TryParse(string.Join(string.Empty, value.ToArray()), out result);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool TryParse(ReadOnlySpan<char> value, IFormatProvider provider, out UI128 result) {
            return TryParse(string.Join(string.Empty, value.ToArray()), NumberStyles.Integer, provider, out result);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool TryParse(ReadOnlySpan<char> value, NumberStyles style, IFormatProvider provider, out UI128 result) {
            return TryParse(string.Join(string.Empty, value.ToArray()), style, provider, out result);
        }

        /// <summary>
        /// Parses plain decimal digits; signs, spaces, separators and any other non-digit make it
        /// return false.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static bool TryParseNum(string _value, out UI128 result) {
            result = Zero;
            // Underscores act as digit separators and are removed first, so "1_000" parses as 1000
            // and an input of only underscores parses as Zero.
            var chars = _value.Replace("_", string.Empty);
            for(var i = 0; i < chars.Length; i++) {
                char c = chars[i];
                byte b;

                if(c >= '0' && c <= '9') {
                    b = (byte)(c - '0');
                }
                else {
                    return false;
                }
                // Uses the type's own * and + operators, so overflow handling follows Checked;
                // "123" steps 0 to 1, 12, 123.
                result *= 10;
                result += b;
            }
            return true;
        }

        /// <summary>
        /// Returns false when a character other than a hex digit or an underscore is found.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static bool TryParseHex(string _value, out UI128 result) {
            result = Zero;
            var chars = _value.Replace("_", string.Empty);
            if(!chars.All(char.IsAsciiHexDigit)) {
                return false;
            }
            // More than 32 hex digits cannot fit 16 bytes and throw OverflowException rather than
            // returning false.
            if(chars.Length > 32) {
                throw new OverflowException();
            }

            var b = GetBytesFromHexString(chars);
            // The decoded bytes come most significant first; reversed, they are copied to the front
            // of a zeroed 16-byte buffer, so "1FF" gives 511 and shorter input leaves the rest zero.
            Array.Reverse(b);
            byte[] newbytes = new byte[TypeSize];
            Array.Copy(b, newbytes, b.Length);

            result = new UI128(newbytes, true);
            return true;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static byte[] GetBytesFromHexString(string hex){

            // An odd number of digits gets a leading zero so each byte has two digits; "abc"
            // becomes "0abc", giving 0x0A then 0xBC.
            string s = (hex.Length & 1) == 0 ? hex : "0" + hex;
            int length = s.Length >> 1;
            byte[] bytes = new byte[length];
            for(int i = 0; i < length; i++) {
                // The first digit of each pair is the high nibble, so bytes come out in the same
                // order as the digit pairs of the text.
                bytes[i] = (byte)((FromHexChar(s[i << 1]) << 4) + FromHexChar(s[(i << 1) + 1]));
            }
            return bytes;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static int FromHexChar(char hex) {
            int num = hex;
            // Codes below 58 are digits, minus 48; below 97 are upper-case letters, minus 55; the
            // rest lower-case, minus 87, so 'B' (66) and 'b' (98) both give 11.
            return num - ((num < 58) ? 48 : ((num < 97) ? 55 : 87));
        }

        #endregion
    }
}

#pragma warning restore S907

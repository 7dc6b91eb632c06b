/*
 * Stores a 256-bit unsigned number as eight 32-bit limbs, least significant first, and defines
 * arithmetic, bitwise, shift, comparison, conversion, formatting and parsing over that layout.
 * Most operations take a fresh copy of the limbs through the private V property and pass it to the
 * shared Operations helpers with a limb count of 8. The helper's result array is then wrapped in a
 * new value. Operators whose right operand is another integer width or a BigInteger first convert
 * that operand to UI256 and reuse the UI256 overload. The static Checked flag is the one piece of
 * shared state; it decides whether these paths apply range tests and the checked helpers, or take
 * the unchecked route. Every Parse and TryParse overload ends in one TryParse, which hands the
 * string to a decimal reader or a hexadecimal reader.
 */
using velrotro.Converts;
using velrotro.Exceptions;
using velrotro.Mathematics;
using velrotro.Pointers;
using System;
using System.Buffers.Binary;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace velrotro.DataTypes;

#region Definitions
/// <summary>
/// Explicit layout puts the eight limbs at consecutive 4-byte offsets, so the struct is exactly 32
/// bytes, with V0 least significant and V7 most significant. The number equals V0 + V1·2^32 + … +
/// V7·2^224. Because the struct is readonly, every operator returns a new value and leaves its
/// operands unchanged.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
public readonly struct UI256: IIntX<UI256>, IComparable, IComparable<UI256>, IConvertible
{
    /// <summary>
    /// Lowest 32 bits of the number. The offsets must stay 4 apart and in ascending order, because
    /// V, CopyTo and the byte conversions all read the limbs in this order.
    /// </summary>
    [FieldOffset(0)]
    public readonly uint V0;
    [FieldOffset(4)]
    public readonly uint V1;
    [FieldOffset(8)]
    public readonly uint V2;
    [FieldOffset(12)]
    public readonly uint V3;
    [FieldOffset(16)]
    public readonly uint V4;
    [FieldOffset(20)]
    public readonly uint V5;
    [FieldOffset(24)]
    public readonly uint V6;
    /// <summary>
    /// Highest 32 bits of the number. Bit 31 of this limb is bit 255, which ToString inspects.
    /// </summary>
    [FieldOffset(28)]
    public readonly uint V7;


    /// <summary>
    /// Size in bytes. The same constant also serves as the 32-bit shift between a limb and the next
    /// one when limbs are joined into or split from ulongs. That double use works only because 32
    /// bytes and 32 bits happen to coincide.
    /// </summary>
    public const int TypeSize = 32;

    /// <summary>
    /// Static and process-wide: changing it alters every UI256 operator and conversion on every
    /// thread. When it is true, the BigInteger, signed and narrowing paths test their ranges and
    /// throw ArgumentCheckedException. Addition and subtraction then use the checked helpers, and
    /// multiplication acts on the helper's overflow flag.
    /// </summary>
    public static bool Checked { get; set; } = false;

    /// <summary>
    /// Built anew on each read from a uint local, which selects the single-uint constructor. One is
    /// also the step that ++ and -- add or subtract.
    /// </summary>
    public static UI256 One { [MethodImpl(MethodImplOptions.AggressiveInlining)] get { return new(1U); } }
    public static UI256 Zero { [MethodImpl(MethodImplOptions.AggressiveInlining)] get { return new(0U); } }

    /// <summary>
    /// Returns the limb at index 0 (V0) through 7 (V7) by building the whole limb array first. An
    /// index outside 0–7 raises IndexOutOfRangeException from that array.
    /// </summary>
    private uint this[in int index] { [MethodImpl(MethodImplOptions.AggressiveInlining)] get => V[index]; }

    /// <summary>
    /// The getter allocates a new eight-element array on every access, so a caller can change the
    /// array without touching this value. The init accessor can run only during construction; it
    /// needs at least eight elements and ignores any beyond the eighth.
    /// </summary>
    private uint[] V { [MethodImpl(MethodImplOptions.AggressiveInlining)] get => new[] { V0, V1, V2, V3, V4, V5, V6, V7, }; [MethodImpl(MethodImplOptions.AggressiveInlining)] init { V0 = value[0]; V1 = value[1]; V2 = value[2]; V3 = value[3]; V4 = value[4]; V5 = value[5]; V6 = value[6]; V7 = value[7]; } } 

    /// <summary>
    /// ORs all eight limbs together; the result is zero only when every one of the 256 bits is
    /// clear.
    /// </summary>
    public bool IsZero { [MethodImpl(MethodImplOptions.AggressiveInlining)] get => (V[0] | V[1] | V[2] | V[3] | V[4] | V[5] | V[6] | V[7]) == 0; }

    /// <summary>
    /// XOR with 1 clears V0 exactly when it equals 1, so the OR of all limbs is zero only for the
    /// value 1.
    /// </summary>
    public bool IsOne { [MethodImpl(MethodImplOptions.AggressiveInlining)] get => ((V0 ^ 1) | V1 | V2 | V3 | V4 | V5 | V6 | V7) == 0; }

    /// <summary>
    /// For an unsigned 256-bit type, minus one wraps to all bits set, which is why this property
    /// tests against MaxValue. IsMinusOne and IsMaxValue therefore always agree.
    /// </summary>
    public bool IsMinusOne { [MethodImpl(MethodImplOptions.AggressiveInlining)] get => Equals(MaxValue); }

    public bool IsMinValue { [MethodImpl(MethodImplOptions.AggressiveInlining)] get => Equals(MinValue); }

    public bool IsMaxValue { [MethodImpl(MethodImplOptions.AggressiveInlining)] get => Equals(MaxValue); }

    /// <summary>
    /// Sets all eight limbs to uint.MaxValue, giving 2^256 − 1. Limb order makes no difference here
    /// because every limb holds the same word.
    /// </summary>
    public static UI256 MaxValue { [MethodImpl(MethodImplOptions.AggressiveInlining)] get { return new(new uint[] { uint.MaxValue, uint.MaxValue, uint.MaxValue, uint.MaxValue, uint.MaxValue, uint.MaxValue, uint.MaxValue, uint.MaxValue, }); } }

    public static UI256 MinValue { [MethodImpl(MethodImplOptions.AggressiveInlining)] get { return UI256.Zero; } }

    /// <summary>
    /// Alias for MaxValue, matching the way −1 wraps to 2^256 − 1.
    /// </summary>
    public static UI256 MinusOne { [MethodImpl(MethodImplOptions.AggressiveInlining)] get { return  UI256.MaxValue; } }

    #endregion Definitions

    #region Constructors
    /// <summary>
    /// Puts the value in V0 and zeros the seven higher limbs.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public UI256(in uint value) { V0 = value; V1 = V2 = V3 = 0; V4 = V5 = V6 = V7 = 0; }

    /// <summary>
    /// Splits the ulong into its low 32 bits (V0) and high 32 bits (V1). For example, 0x1_0000_0002
    /// gives V0 = 2 and V1 = 1.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public UI256(in ulong value) { V0 = (uint)value; V1 = (uint)(value >> 32); V2 = V3 = 0; V4 = V5 = V6 = V7 = 0; }

    /// <summary>
    /// Requires exactly 32 bytes and throws ArgumentOutOfRangeException otherwise. Every field is
    /// zeroed first because a struct constructor must assign all its fields before it calls an
    /// instance member such as the V init accessor. That accessor then fills the limbs from
    /// Converts.ToUI32s, which reads eight words in the requested byte order.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public UI256(ReadOnlySpan<byte> values, bool islittleendian = true) { if(values == null || values.Length != TypeSize) throw new ArgumentOutOfRangeException(nameof(values), $"{nameof(values)} != {TypeSize}"); V0 = V1 = V2 = V3 = 0; V4 = V5 = V6 = V7 = 0; V = Converts.Converts.ToUI32s(values, 0, 8, islittleendian); }

    /// <summary>
    /// Requires exactly eight words. In little-endian order values[0] becomes V0. In big-endian
    /// order the array is mirrored, so values[0] becomes V7 and values[7] becomes V0.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public UI256(ReadOnlySpan<uint> values, bool islittleendian = true) { if(values == null || values.Length != 8) throw new ArgumentOutOfRangeException(nameof(values), $"{nameof(values)} != 8"); V0 = islittleendian ? values[0] : values[7]; V1 = islittleendian ? values[1] : values[6]; V2 = islittleendian ? values[2] : values[5]; V3 = islittleendian ? values[3] : values[4]; V4 = islittleendian ? values[4] : values[3]; V5 = islittleendian ? values[5] : values[2]; V6 = islittleendian ? values[6] : values[1]; V7 = islittleendian ? values[7] : values[0]; }

    /// <summary>
    /// Requires exactly four ulongs, and each is split into two limbs with its low half in the
    /// lower limb. Little-endian order maps values[0] to V0 and V1. Big-endian order maps values[3]
    /// to V0 and V1, so {0, 0, 0, 5} read big-endian yields V0 = 5.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public UI256(ReadOnlySpan<ulong> values, bool islittleendian = true) { if(values == null || values.Length != 4) throw new ArgumentOutOfRangeException(nameof(values), $"{nameof(values)} != 4"); V0 = islittleendian ? (uint)values[0] : (uint)values[3]; V1 = islittleendian ? (uint)(values[0] >> 32) : (uint)(values[3] >> 32); V2 = islittleendian ? (uint)values[1] : (uint)values[2]; V3 = islittleendian ? (uint)(values[1] >> 32) : (uint)(values[2] >> 32); V4 = islittleendian ? (uint)values[2] : (uint)values[1]; V5 = islittleendian ? (uint)(values[2] >> 32) : (uint)(values[1] >> 32); V6 = islittleendian ? (uint)values[3] : (uint)values[0]; V7 = islittleendian ? (uint)(values[3] >> 32) : (uint)(values[0] >> 32); }
    #endregion Constructors

    #region Operators
    /// <summary>
    /// Checked picks Operations.AdditionChecked or Operations.Addition over the two eight-limb
    /// copies. The uint span constructor wraps the result array, so the helper must return exactly
    /// eight words.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator +(UI256 left, UI256 right) => Checked ? new(Operations.AdditionChecked(left.V, right.V, 8)) : new(Operations.Addition(left.V, right.V, 8));
    /// <summary>
    /// Converts right through the implicit I128 conversion, which throws for a negative value when
    /// Checked is set, then reuses the UI256 addition.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator +(UI256 left, I128 right) => left + ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator +(UI256 left, UI128 right) => left + ((UI256)right);
    /// <summary>
    /// Converts right through the I256 conversion, which reinterprets its 32 bytes as unsigned;
    /// under Checked a negative value throws first.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator +(UI256 left, I256 right) => left + ((UI256)right);
    /// <summary>
    /// The I512 conversion keeps only the lowest 32 bytes of right before the addition.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator +(UI256 left, I512 right) => left + ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator +(UI256 left, UI512 right) => left + ((UI256)right);
    /// <summary>
    /// Widens the uint to a UI256 so that the helper always receives two eight-limb operands.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator +(UI256 left, uint right) => Checked ? new(Operations.AdditionChecked(left.V, ((UI256)right).V, 8)): new(Operations.Addition(left.V, ((UI256)right).V, 8));
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator +(UI256 left, ulong right) => Checked ? new(Operations.AdditionChecked(left.V, ((UI256)right).V, 8)): new(Operations.Addition(left.V, ((UI256)right).V, 8));
    /// <summary>
    /// Without Checked, the BigInteger conversion reduces right into the 256-bit range before the
    /// addition. With Checked, right must lie in 0..MaxValue, or ArgumentCheckedException names
    /// right. The cast inside this branch then passes its own Checked test.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator +(UI256 left, BigInteger right) { if(!Checked) return new(Operations.Addition(left.V, ((UI256)right).V, 8)); if(right.Sign >= 0 && right <= (BigInteger)MaxValue) return new(Operations.AdditionChecked(left.V, ((UI256)right).V, 8)); throw new ArgumentCheckedException(nameof(right)); }

    /// <summary>
    /// Same pattern as addition: Checked selects Operations.SubtractChecked, and otherwise
    /// Operations.Subtract is used, both over eight limbs.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator -(UI256 left, UI256 right) => Checked ? new(Operations.SubtractChecked(left.V, right.V, 8)) : new(Operations.Subtract(left.V, right.V, 8));
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator -(UI256 left, I128 right) => left - ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator -(UI256 left, UI128 right) => left - ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator -(UI256 left, I256 right) => left - ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator -(UI256 left, I512 right) => left - ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator -(UI256 left, UI512 right) => left - ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator -(UI256 left, uint right) => Checked ? new(Operations.SubtractChecked(left.V, ((UI256)right).V, 8)): new(Operations.Subtract(left.V, ((UI256)right).V, 8));
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator -(UI256 left, ulong right) => Checked ? new(Operations.SubtractChecked(left.V, ((UI256)right).V, 8)): new(Operations.Subtract(left.V, ((UI256)right).V, 8));
    /// <summary>
    /// Mirrors the BigInteger addition. With Checked set, right must be non-negative and within
    /// range; otherwise right is reduced into 256 bits before the subtraction.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator -(UI256 left, BigInteger right) { if(!Checked) return new(Operations.Subtract(left.V, ((UI256)right).V, 8)); if(right.Sign >= 0 && right <= (BigInteger)MaxValue) return new(Operations.SubtractChecked(left.V, ((UI256)right).V, 8)); throw new ArgumentCheckedException(nameof(right)); }

    /// <summary>
    /// Operations.Multiplication reports through overflow whether the product needed more than
    /// eight limbs. Without Checked the flag is discarded and the helper's limbs are returned as
    /// they are. With Checked, a set flag becomes ArgumentCheckedException.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator *(UI256 left, UI256 right) { if(!Checked) return new(Operations.Multiplication(left.V, right.V, 8, out _)); var result = new UI256(Operations.Multiplication(left.V, right.V, 8, out var overflow)); if(!overflow) return result; throw new ArgumentCheckedException(nameof(right)); }
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator *(UI256 left, I128 right) => left * ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator *(UI256 left, UI128 right) => left * ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator *(UI256 left, I256 right) => left * ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator *(UI256 left, I512 right) => left * ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator *(UI256 left, UI512 right) => left * ((UI256)right);
    /// <summary>
    /// Handles overflow the same way as the UI256 product, after widening the uint to eight limbs.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator *(UI256 left, uint right) { if(!Checked) return new(Operations.Multiplication(left.V, ((UI256)right).V, 8, out _)); var result = new UI256(Operations.Multiplication(left.V, ((UI256)right).V, 8, out var overflow)); if(!overflow) return result; throw new ArgumentCheckedException(nameof(right)); }
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator *(UI256 left, ulong right) { if(!Checked) return new(Operations.Multiplication(left.V, ((UI256)right).V, 8, out _)); var result = new UI256(Operations.Multiplication(left.V, ((UI256)right).V, 8, out var overflow)); if(!overflow) return result; throw new ArgumentCheckedException(nameof(right)); }
    /// <summary>
    /// Under Checked two tests apply: right must lie in 0..MaxValue, and the product must not
    /// overflow. Failing either test falls through to the single throw at the end.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator *(UI256 left, BigInteger right) { if(!Checked) return new(Operations.Multiplication(left.V, ((UI256)right).V, 8, out _)); if(right.Sign >= 0 && right <= (BigInteger)MaxValue) { var result = new UI256(Operations.Multiplication(left.V, ((UI256)right).V, 8, out var overflow)); if(!overflow) return result; } throw new ArgumentCheckedException(nameof(right)); }

    /// <summary>
    /// Keeps only the quotient and discards the remainder from the out parameter. The divisor is
    /// not tested against Checked here.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator /(UI256 left, UI256 right) => new(Operations.Division(left.V, right.V, 8, out _));
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator /(UI256 left, I128 right) => left / ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator /(UI256 left, UI128 right) => left / ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator /(UI256 left, I256 right) => left / ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator /(UI256 left, I512 right) => left / ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator /(UI256 left, UI512 right) => left / ((UI256)right);
    /// <summary>
    /// Calls the Operations.Division overload that takes a single uint divisor instead of widening
    /// it to eight limbs.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator /(UI256 left, uint right) => new(Operations.Division(left.V, right, 8, out _));
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator /(UI256 left, ulong right) => new(Operations.Division(left.V, ((UI256)right).V, 8, out _));
    /// <summary>
    /// Under Checked, right must be strictly positive and at most MaxValue. A zero BigInteger
    /// divisor is therefore rejected here with ArgumentCheckedException, while the other BigInteger
    /// overloads accept zero.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator /(UI256 left, BigInteger right) { if(Checked && (right.Sign <= 0 || !(right <= (BigInteger)MaxValue))) throw new ArgumentCheckedException(nameof(right)); return new(Operations.Division(left.V, ((UI256)right).V, 8, out _)); }

    /// <summary>
    /// Makes the same Division call as the quotient operator but keeps only the remainder.
    /// Computing both / and % on the same operands therefore runs two divisions.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator %(UI256 left, UI256 right) { Operations.Division(left.V, right.V, 8, out var remainder); return new(remainder); }
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator %(UI256 left, I128 right) => left % ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator %(UI256 left, UI128 right) => left % ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator %(UI256 left, I256 right) => left % ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator %(UI256 left, I512 right) => left % ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator %(UI256 left, UI512 right) => left % ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator %(UI256 left, uint right) { Operations.Division(left.V, right, 8, out var remainder); return new(remainder); }
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator %(UI256 left, ulong right) { Operations.Division(left.V, ((UI256)right).V, 8, out var remainder); return new(remainder); }
    /// <summary>
    /// Applies the same range rule as BigInteger addition: under Checked right must lie in
    /// 0..MaxValue, and otherwise it is reduced into 256 bits before the division.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator %(UI256 left, BigInteger right) { if(!Checked) { Operations.Division(left.V, ((UI256)right).V, 8, out var remainder); return new(remainder); } if(right.Sign >= 0 && right <= (BigInteger)MaxValue) { Operations.Division(left.V, ((UI256)right).V, 8, out var remainder); return new(remainder); } throw new ArgumentCheckedException(nameof(right)); }

    /// <summary>
    /// Inverts the bits through Operations.BitwiseNotUI, which receives the eight limbs without a
    /// separate length argument.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator ~(UI256 left) => new(Operations.BitwiseNotUI(left.V));

    /// <summary>
    /// ANDs the two eight-word copies limb by limb.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator &(UI256 left, UI256 right) => new(Operations.BitwiseAnd(left.V, right.V, 8));
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator &(UI256 left, I128 right) => left & ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator &(UI256 left, UI128 right) => left & ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator &(UI256 left, I256 right) => left & ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator &(UI256 left, I512 right) => left & ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator &(UI256 left, UI512 right) => left & ((UI256)right);
    /// <summary>
    /// Passes the uint right straight to the Operations.BitwiseAnd overload that takes a single
    /// word.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator &(UI256 left, uint right) => new(Operations.BitwiseAnd(left.V, right, 8));
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator &(UI256 left, ulong right) => new(Operations.BitwiseAnd(left.V, ((UI256)right).V, 8));
    /// <summary>
    /// Unary minus binds tighter than &lt;&lt;, so the bounds are −2^256 and 2^256, both exclusive.
    /// Under Checked, a right outside that open range throws before any conversion takes place.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator &(UI256 left, BigInteger right) { if(!Checked) return new(Operations.BitwiseAnd(left.V, ((UI256)right).V, 8)); if(right > -BigInteger.One << 256 && right < BigInteger.One << 256) return new(Operations.BitwiseAnd(left.V, ((UI256)right).V, 8)); throw new ArgumentCheckedException(nameof(right)); }

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator |(UI256 left, UI256 right) => new(Operations.BitwiseOr(left.V, right.V, 8));
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator |(UI256 left, I128 right) => left | ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator |(UI256 left, UI128 right) => left | ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator |(UI256 left, I256 right) => left | ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator |(UI256 left, I512 right) => left | ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator |(UI256 left, UI512 right) => left | ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator |(UI256 left, uint right) => new(Operations.BitwiseOr(left.V, right, 8));
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator |(UI256 left, ulong right) => new(Operations.BitwiseOr(left.V, ((UI256)right).V, 8));
    /// <summary>
    /// Uses the same open range as the AND overload, −2^256 &lt; right &lt; 2^256, when Checked is
    /// set.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator |(UI256 left, BigInteger right) { if(!Checked) return new(Operations.BitwiseOr(left.V, ((UI256)right).V, 8)); if(right > -BigInteger.One << 256 && right < BigInteger.One << 256) return new(Operations.BitwiseOr(left.V, ((UI256)right).V, 8)); throw new ArgumentCheckedException(nameof(right)); }

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator ^(UI256 left, UI256 right) => new(Operations.BitwiseXor(left.V, right.V, 8));
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator ^(UI256 left, I128 right) => left ^ ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator ^(UI256 left, UI128 right) => left ^ ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator ^(UI256 left, I256 right) => left ^ ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator ^(UI256 left, I512 right) => left ^ ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator ^(UI256 left, UI512 right) => left ^ ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator ^(UI256 left, uint right) => new(Operations.BitwiseXor(left.V, right, 8));
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator ^(UI256 left, ulong right) => new(Operations.BitwiseXor(left.V, ((UI256)right).V, 8));
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator ^(UI256 left, BigInteger right) { if(!Checked) return new(Operations.BitwiseXor(left.V, ((UI256)right).V, 8)); if(right > -BigInteger.One << 256 && right < BigInteger.One << 256) return new(Operations.BitwiseXor(left.V, ((UI256)right).V, 8)); throw new ArgumentCheckedException(nameof(right)); }

    /// <summary>
    /// A shift of zero returns the value unchanged, and a negative count becomes the opposite
    /// shift, so value &gt;&gt; -3 equals value &lt;&lt; 3. Positive counts go to
    /// Operations.RightShift over eight limbs.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator >>(UI256 value, int shiftr) { if(shiftr == 0) return value; if(shiftr < 0) return value << -shiftr; return new(Operations.RightShift(value.V, shiftr, 8)); }

    /// <summary>
    /// Mirrors &gt;&gt;: a negative count becomes a right shift. ToValues(true) supplies the same
    /// little-endian limb order as V.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator <<(UI256 value, int shiftl) { if(shiftl == 0) return value; if(shiftl < 0) return value >> -shiftl; return new(Operations.LeftShift(value.ToValues(true), shiftl, 8)); }

    /// <summary>
    /// Compares all eight limbs through Equals.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator ==(UI256 left, UI256 right) => left.Equals(right);
    /// <summary>
    /// Under Checked, a negative I128 throws during the conversion instead of comparing as unequal.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator ==(UI256 left, I128 right) => left == ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator ==(UI256 left, UI128 right) => left == ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator ==(UI256 left, I256 right) => left == ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator ==(UI256 left, I512 right) => left == ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator ==(UI256 left, UI512 right) => left == ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator !=(UI256 left, UI256 right) => !left.Equals(right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator !=(UI256 left, I128 right) => !(left == ((UI256)right));
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator !=(UI256 left, UI128 right) => !(left == ((UI256)right));
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator !=(UI256 left, I256 right) => !(left == ((UI256)right));
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator !=(UI256 left, I512 right) => !(left == ((UI256)right));
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator !=(UI256 left, UI512 right) => !(left == ((UI256)right));
    /// <summary>
    /// Equal only when limbs 1–7 are zero and V0 matches, so no value of 2^32 or more equals any
    /// uint.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator ==(UI256 left, uint right) { if(left.V[1] == 0 && left.V[2] == 0 && left.V[3] == 0 && left.V[4] == 0 && left.V[5] == 0 && left.V[6] == 0 && left.V[7] == 0 && left.V0 == right) return true; return false; }
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator !=(UI256 left, uint right) => !(left == right);
    /// <summary>
    /// Requires limbs 2–7 to be zero, then compares V0 and V1 with the two 32-bit words that
    /// Converts.ToUI32s produces from right.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator ==(UI256 left, ulong right) { if(left.V[2] == 0 && left.V[3] == 0 && left.V[4] == 0 && left.V[5] == 0 && left.V[6] == 0 && left.V[7] == 0) { var r = Converts.Converts.ToUI32s(new[] { right }, 0, 1); if(left.V[0] == r[0] && left.V[1] == r[1]) return true; } return false; }
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator !=(UI256 left, ulong right) => !(left == right);
    /// <summary>
    /// With Checked set, a BigInteger outside 0..MaxValue throws ArgumentCheckedException instead
    /// of returning false. Without it, right is first reduced into 256 bits, so a right of 2^256 +
    /// 5 compares equal to 5.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator ==(UI256 left, BigInteger right) { if(!Checked) return left == (UI256)right; if(right.Sign >= 0 && right <= (BigInteger)MaxValue) return left == (UI256)right; throw new ArgumentCheckedException(nameof(right)); }
    /// <summary>
    /// Validates right the same way, then delegates to ==, which repeats the check.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator !=(UI256 left, BigInteger right) { if(!Checked) return !(left == right); if(right.Sign >= 0 && right <= (BigInteger)MaxValue) return !(left == right); throw new ArgumentCheckedException(nameof(right)); }

    /// <summary>
    /// Operations.LessThenLE compares the two eight-limb copies, in which V7 is the most
    /// significant word.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator <(UI256 left, UI256 right) => Operations.LessThenLE(left.V, right.V, 8);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator <(UI256 left, I128 right) => left < ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator <(UI256 left, UI128 right) => left < ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator <(UI256 left, I256 right) => left < ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator <(UI256 left, I512 right) => left < ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator <(UI256 left, UI512 right) => left < ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator >(UI256 left, UI256 right) => Operations.GreaterThenLE(left.V, right.V, 8);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator >(UI256 left, I128 right) => left > ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator >(UI256 left, UI128 right) => left > ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator >(UI256 left, I256 right) => left > ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator >(UI256 left, I512 right) => left > ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator >(UI256 left, UI512 right) => left > ((UI256)right);
    /// <summary>
    /// Built from Equals and &lt;, so two limb comparisons run whenever the values differ.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator <=(UI256 left, UI256 right) => left.Equals(right) || left < right;
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator <=(UI256 left, I128 right) => left <= ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator <=(UI256 left, UI128 right) => left <= ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator <=(UI256 left, I256 right) => left <= ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator <=(UI256 left, I512 right) => left <= ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator <=(UI256 left, UI512 right) => left <= ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator >=(UI256 left, UI256 right) => left.Equals(right) || left > right;
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator >=(UI256 left, I128 right) => left >= ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator >=(UI256 left, UI128 right) => left >= ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator >=(UI256 left, I256 right) => left >= ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator >=(UI256 left, I512 right) => left >= ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator >=(UI256 left, UI512 right) => left >= ((UI256)right);
    /// <summary>
    /// True only when the value fits in V0 and V0 is below right. A value with any higher limb set
    /// is at least 2^32 and so cannot be less than a uint.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator <(UI256 left, uint right) => left.V[1] == 0 && left.V[2] == 0 && left.V[3] == 0 && left.V[4] == 0 && left.V[5] == 0 && left.V[6] == 0 && left.V[7] == 0 && left.V[0] < right;
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator >(UI256 left, uint right) => !(left <= right);
    /// <summary>
    /// False as soon as any higher limb is set, because such a value exceeds every uint; otherwise
    /// only V0 is compared. &gt; and &gt;= are the negations of &lt;= and &lt;.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator <=(UI256 left, uint right) => left.V[1] == 0 && left.V[2] == 0 && left.V[3] == 0 && left.V[4] == 0 && left.V[5] == 0 && left.V[6] == 0 && left.V[7] == 0 && left.V[0] <= right;
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator >=(UI256 left, uint right) => !(left < right);
    /// <summary>
    /// Widens the ulong to UI256 and compares with the full 256-bit operator.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator <(UI256 left, ulong right) => left < ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator >(UI256 left, ulong right) => left > ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator <=(UI256 left, ulong right) => left <= ((UI256)right);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator >=(UI256 left, ulong right) => left >= ((UI256)right);
    /// <summary>
    /// Under Checked, a right outside 0..MaxValue throws instead of being compared. Otherwise it is
    /// reduced into 256 bits before the comparison.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator <(UI256 left, BigInteger right) { if(!Checked) return left < (UI256)right; if(right.Sign >= 0 && right <= (BigInteger)MaxValue) return left < (UI256)right; throw new ArgumentCheckedException(nameof(right)); }
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator >(UI256 left, BigInteger right) { if(!Checked) return left > (UI256)right; if(right.Sign >= 0 && right <= (BigInteger)MaxValue) return left > (UI256)right; throw new ArgumentCheckedException(nameof(right)); }
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator <=(UI256 left, BigInteger right) { if(!Checked) return left <= (UI256)right; if(right.Sign >= 0 && right <= (BigInteger)MaxValue) return left <= (UI256)right; throw new ArgumentCheckedException(nameof(right)); }
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool operator >=(UI256 left, BigInteger right) { if(!Checked) return left >= (UI256)right; if(right.Sign >= 0 && right <= (BigInteger)MaxValue) return left >= (UI256)right; throw new ArgumentCheckedException(nameof(right)); }

    /// <summary>
    /// Adds One with the helper that Checked selects. ITP and ITN reach ++ and -- through a ref
    /// parameter.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator ++(UI256 value) { return Checked ? new(Operations.AdditionChecked(value.V, One.V, 8)) : new(Operations.Addition(value.V, One.V, 8)); }
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator --(UI256 value) { return Checked ? new(Operations.SubtractChecked(value.V, One.V, 8)) : new(Operations.Subtract(value.V, One.V, 8)); }

    /// <summary>
    /// Returns a new value built from the limb copy, equal to the operand.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator +(UI256 ui) => new(ui.V);
    /// <summary>
    /// Delegates to Operations.NegateUnsigned over eight limbs; the result is still an unsigned
    /// UI256.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 operator -(UI256 value) => new(Operations.NegateUnsigned(value.V, 8));

    /// <summary>
    /// byte and char are never negative, so they widen into V0 without any Checked test.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static implicit operator UI256(byte value) { return new((uint)value); }

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static implicit operator UI256(char value) { return new((uint)value); }

    /// <summary>
    /// Without Checked, a negative value goes through BigInteger so that it is reduced modulo
    /// 2^256. For example, −1 becomes (2^256 + (−1)) mod 2^256 = 2^256 − 1, which is MaxValue. With
    /// Checked, any negative value throws ArgumentCheckedException.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static implicit operator UI256(short value) { if(!Checked) { if(value < 0) { return (UI256)(BigInteger)value; } return new((uint)value); } if(value < 0) { throw new ArgumentCheckedException(nameof(value)); } return new((uint)value); }

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static implicit operator UI256(int value) { if(!Checked) { if(value < 0) { return (UI256)(BigInteger)value; } return new((uint)value); } if(value < 0) { throw new ArgumentCheckedException(nameof(value)); } return new((uint)value); }

    /// <summary>
    /// Follows the same rule as the int conversion, but a non-negative long fills V0 and V1 through
    /// the ulong constructor.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static implicit operator UI256(long value) { if(!Checked) { if(value < 0L) { return (UI256)(BigInteger)value; } return new((ulong)value); } if(value < 0L) { throw new ArgumentCheckedException(nameof(value)); } return new((ulong)value); }

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static implicit operator UI256(sbyte value) { if(!Checked) { if(value < 0) { return (UI256)(BigInteger)value; } return new((uint)value); } if(value < 0) { throw new ArgumentCheckedException(nameof(value)); } return new((uint)value); }

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static implicit operator UI256(ushort value) { return new((uint)value); }

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static implicit operator UI256(uint value) => new(value);

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static implicit operator UI256(ulong value) => new(value);

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static implicit operator UI256(UsIPtr<UI256> value) => new(value.ToArray());

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static implicit operator UI256(GcIPtr<UI256> value) => new(value.ToArray());

    /// <summary>
    /// Without Checked, ToUI256 reduces the value modulo 2^256 with calc_multiple unset. With
    /// Checked, only values with 0 ≤ value &lt; 2^256 are accepted and passed on unchanged;
    /// anything else throws ArgumentCheckedException.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static implicit operator UI256(BigInteger value) { if(!Checked) return ToUI256(value, false); if(value.Sign >= 0 && value < BigInteger.One << 256) return ToUI256(value, false); throw new ArgumentCheckedException(nameof(value)); }

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static explicit operator UI256(double value)
    {
        // Infinity and NaN have no integer value, so both throw OverflowException whatever Checked
        // is.
        if(double.IsInfinity(value)) throw new OverflowException(nameof(value)); if(double.IsNaN(value)) throw new OverflowException(nameof(value));
        // new BigInteger(double) drops the fraction toward zero, and under Checked the value must
        // be non-negative and below 2^256. The two remainder steps map any result into 0..2^256−1.
        // For −1.5, the integer is −1, −1 % 2^256 stays −1, and (−1 + 2^256) % 2^256 = 2^256 − 1.
        var pow = BigInteger.One << 256; var bigint = new BigInteger(value); if(Checked) { if(value < 0 || bigint >= pow) throw new ArgumentCheckedException(nameof(value)); } bigint %= pow; if(bigint.Sign < 0) bigint = (bigint + pow) % pow;
        // The BigInteger is already in range at this point, so the implicit conversion passes its
        // Checked test.
        return (UI256)bigint;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static explicit operator UI256(decimal value)
    {
        // Checked rejects negative values before any conversion work starts.
        if(Checked && value < decimal.Zero) throw new ArgumentCheckedException(nameof(value));
        // Truncate removes the fraction and leaves an integer whose 96-bit magnitude sits in the
        // first three words of GetBits (low, middle, high). The fourth word holds the sign and
        // scale and is not used.
        var bits = decimal.GetBits(decimal.Truncate(value));
        var val = new uint[] { (uint)bits[0], (uint)bits[1], (uint)bits[2], 0, 0, 0, 0, 0};
        // A negative decimal supplies only its magnitude in val, so Operations.NegateSigned
        // negates the limbs. This branch is reached only when Checked is off.
        if(value < 0) return new(Operations.NegateSigned(val, 8));
        return new(val);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static explicit operator UI256(float value)
    {
        // As with double, infinities and NaN throw OverflowException regardless of Checked.
        if(float.IsInfinity(value)) throw new OverflowException(nameof(value)); if(float.IsNaN(value)) throw new OverflowException(nameof(value));
        // float.MaxValue is about 3.4·10^38, far below 2^256 ≈ 1.16·10^77, so only the sign needs
        // checking and no upper-bound test follows.
        if(Checked && value < 0) throw new ArgumentCheckedException(nameof(value));
        // Truncates toward zero and maps a negative result into 0..2^256−1 exactly as the double
        // conversion does.
        var pow = BigInteger.One << 256; var bigint = new BigInteger(value) % pow; if(bigint.Sign < 0) bigint = (bigint + pow) % pow;
        return (UI256)bigint;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static implicit operator UI256(I128 value)
    {
        // Copies the I128's 16 little-endian bytes into the low half of a 32-byte buffer, fills
        // the upper 16 bytes with the sign (0xFF when negative, so unchecked wraps modulo 2^256),
        // and reads the buffer with the byte constructor.
        var bytes = new byte[TypeSize]; if(value.Sign < 0) Array.Fill(bytes, (byte)0xFF); Array.Copy(value.ToArray(true), bytes, I128.TypeSize);
        if(!Checked) return new(bytes);
        if(value.Sign < 0) throw new ArgumentCheckedException(nameof(value)); return new(bytes);
    }

    /// <summary>
    /// An unsigned 128-bit value always fits, so there is no Checked test; the upper 16 bytes stay
    /// zero.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static implicit operator UI256(UI128 value) { var bytes = new byte[TypeSize]; Array.Copy(value.ToArray(true), bytes, UI128.TypeSize); return new(bytes); }

    /// <summary>
    /// Both types are 32 bytes wide, so the I256 bytes are reinterpreted as unsigned. Checked adds
    /// only a rejection of negative values.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static implicit operator UI256(I256 value) { if(!Checked) return new(value.ToArray(true)); if(value.Sign < 0) throw new ArgumentCheckedException(nameof(value)); return new(value.ToArray(true)); }

    /// <summary>
    /// Take(TypeSize) keeps the lowest 32 little-endian bytes, which are the low 256 bits. Under
    /// Checked, negative values throw first.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static implicit operator UI256(I512 value) { if(!Checked) return new(value.ToArray(true).Take(TypeSize).ToArray()); if(value.Sign < 0) throw new ArgumentCheckedException(nameof(value)); return new(value.ToArray(true).Take(TypeSize).ToArray()); }

    /// <summary>
    /// The low 32 little-endian bytes form the result. With Checked, the value must first compare
    /// below 2^256, or ArgumentCheckedException is thrown.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static implicit operator UI256(UI512 value) { if(!Checked) return new(value.ToArray(true).Take(TypeSize).ToArray()); BigInteger bigMax = BigInteger.One << 256; if(!(value < bigMax)) throw new ArgumentCheckedException(nameof(value)); return new(value.ToArray(true).Take(TypeSize).ToArray()); }

    /// <summary>
    /// Without Checked, only V0 is cast and V1–V7 are ignored. With Checked, any nonzero higher
    /// limb or a V0 above 255 throws ArgumentCheckedException.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static explicit operator byte(UI256 value) { if(!Checked) return (byte)value.V0; if((value.V1 | value.V2 | value.V3 | value.V4 | value.V5 | value.V6 | value.V7) != 0) throw new ArgumentCheckedException(nameof(value)); if(value.V0 > byte.MaxValue) throw new ArgumentCheckedException(nameof(value)); return checked((byte)value.V0); }

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static explicit operator char(UI256 value) { if(!Checked) return (char)value.V0; if((value.V1 | value.V2 | value.V3 | value.V4 | value.V5 | value.V6 | value.V7) != 0) throw new ArgumentCheckedException(nameof(value)); if(value.V0 > char.MaxValue) throw new ArgumentCheckedException(nameof(value)); return checked((char)value.V0); }

    /// <summary>
    /// Under Checked, V0 must be at most 32767. The (short) cast test catches V0 values whose low
    /// 16 bits have the sign bit set.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static explicit operator short(UI256 value) { if(!Checked) return (short)value.V0; if((value.V1 | value.V2 | value.V3 | value.V4 | value.V5 | value.V6 | value.V7) != 0) throw new ArgumentCheckedException(nameof(value)); if((short)value.V0 < 0 || value.V0 > short.MaxValue) throw new ArgumentCheckedException(nameof(value)); return checked((short)value.V0); }

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static explicit operator int(UI256 value) { if(!Checked) return (int)value.V0; if((value.V1 | value.V2 | value.V3 | value.V4 | value.V5 | value.V6 | value.V7) != 0) throw new ArgumentCheckedException(nameof(value)); if((int)value.V0 < 0 || value.V0 > int.MaxValue) throw new ArgumentCheckedException(nameof(value)); return checked((int)value.V0); }

    /// <summary>
    /// val joins V1 and V0 into 64 bits. Under Checked, the higher limbs must be zero and val must
    /// not be negative, which rejects 2^63 and above because those values have bit 63 set.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static explicit operator long(UI256 value) { var val = ((long)value.V1 << 32) | value.V0; if(!Checked) return val; if((value.V2 | value.V3 | value.V4 | value.V5 | value.V6 | value.V7) != 0) throw new ArgumentCheckedException(nameof(value)); if(val < 0 || val > long.MaxValue) throw new ArgumentCheckedException(nameof(value)); return val; }

    /// <summary>
    /// Under Checked, the checked cast throws OverflowException for a V0 above 127, before the
    /// explicit test below it runs.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static explicit operator sbyte(UI256 value) { if(!Checked) return (sbyte)value.V0; if((value.V1 | value.V2 | value.V3 | value.V4 | value.V5 | value.V6 | value.V7) != 0) throw new ArgumentCheckedException(nameof(value)); var val = checked((sbyte)value.V0); if(val < 0 || value.V0 > sbyte.MaxValue) throw new ArgumentCheckedException(nameof(value)); return val; }

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static explicit operator ushort(UI256 value) { if(!Checked) return (ushort)value.V0; if((value.V1 | value.V2 | value.V3 | value.V4 | value.V5 | value.V6 | value.V7) != 0) throw new ArgumentCheckedException(nameof(value)); if(value.V0 > ushort.MaxValue) throw new ArgumentCheckedException(nameof(value)); return checked((ushort)value.V0); }

    /// <summary>
    /// Checked needs to test only the seven higher limbs, because V0 is already a uint.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static explicit operator uint(UI256 value) { if(!Checked) return value.V0; if((value.V1 | value.V2 | value.V3 | value.V4 | value.V5 | value.V6 | value.V7) != 0) throw new ArgumentCheckedException(nameof(value)); return value.V0; }

    /// <summary>
    /// Joins V1 and V0 into 64 bits; Checked requires limbs 2–7 to be zero.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static explicit operator ulong(UI256 value) { var result = ((ulong)value.V1 << 32) | value.V0; if(!Checked) return result; if((value.V2 | value.V3 | value.V4 | value.V5 | value.V6 | value.V7) != 0) throw new ArgumentCheckedException(nameof(value)); return result; }

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static explicit operator double(UI256 value)
    {
        // Evaluates the limbs by Horner's method in base 2^32, from V7 down to V0. With V1 = 1, V0
        // = 5 and the higher limbs zero, result becomes 1·2^32 + 5 = 4294967301. Each step rounds
        // to double precision, so large values lose their low bits.
        double baseValue = uint.MaxValue + 1.0; uint[] words = value.V; double result = value.V7; for(var i = 6; i >= 0; i--) { result *= baseValue; result += words[i]; }
        // Under Checked, a value whose rounded double exceeds MaxValue throws
        // ArgumentCheckedException. This happens, for instance, when a value near 2^256 rounds up
        // to 2^256.
        if(!Checked) return result; if(result < 0 || (BigInteger)result > (BigInteger)MaxValue) throw new ArgumentCheckedException(nameof(value));
        return result;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static explicit operator decimal(UI256 value)
    {
        var result = (decimal)((BigInteger)value & (BigInteger)decimal.MaxValue);
        if(!Checked) return result;
        // Under Checked, values above decimal.MaxValue (2^96 − 1) throw ArgumentCheckedException.
        if(result < decimal.Zero || (BigInteger)value > (BigInteger)decimal.MaxValue) throw new ArgumentCheckedException(nameof(value));
        return result;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static explicit operator float(UI256 value)
    {
        var result = (float)(BigInteger)value;
        if(!Checked) return result;
        // Under Checked, values above float.MaxValue throw ArgumentCheckedException.
        if(result < 0 || (BigInteger)value > (BigInteger)float.MaxValue) throw new ArgumentCheckedException(nameof(value));
        return result;
    }

    /// <summary>
    /// Wraps the value in a one-element array for the pointer type.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static explicit operator UsIPtr<UI256>(UI256 value) => new UsIPtr<UI256>(new UI256[] { value });

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static explicit operator GcIPtr<UI256>(UI256 value) => new GcIPtr<UI256>(new UI256[] { value });

    /// <summary>
    /// ToBigIntegerBytes appends a zero byte so that BigInteger, which reads little-endian two's
    /// complement, sees a positive number. Without that byte, MaxValue's 32 bytes of 0xFF would
    /// read as −1.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static explicit operator BigInteger(UI256 value) => new BigInteger(ToBigIntegerBytes(value));
    #endregion Operators

    #region Overrides
    /// <summary>
    /// Only a boxed UI256 can be compared; null or any other type throws InvalidOperationException.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public int CompareTo(object obj) { if(obj != null && obj is UI256) return CompareTo((UI256)obj); throw new InvalidOperationException(); }

    /// <summary>
    /// Returns 1, 0 or −1 from the &gt; and == operators, so both comparisons run when this value
    /// is the smaller one.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public int CompareTo(UI256 other) { if(this > other) return 1; if(this == other) return 0; return -1; }

    /// <summary>
    /// * binds tighter than ^, so the hash is V0 ^ 2·V1 ^ 3·V2 ^ … ^ 8·V7, using each limb's hash.
    /// The weights make equal limbs in different positions hash differently: V0 = 1 gives 1, while
    /// V1 = 1 gives 2.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public override int GetHashCode() => V[0].GetHashCode() ^ V[1].GetHashCode() * 2 ^ V[2].GetHashCode() * 3 ^ V[3].GetHashCode() * 4 ^ V[4].GetHashCode() * 5 ^ V[5].GetHashCode() * 6 ^ V[6].GetHashCode() * 7 ^ V[7].GetHashCode() * 8;

    /// <summary>
    /// Compares two freshly built limb arrays element by element, so equality is exact over all 256
    /// bits.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool Equals([NotNullWhen(true)] in UI256 obj) => Enumerable.SequenceEqual(V, obj.V);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public override bool Equals([NotNullWhen(true)] object obj)
    {
        // A boxed UI256 is unboxed and compared by value. Anything else falls back to
        // ValueType.Equals, which returns false for a different type.
        if(obj is UI256) { UI256 value = (UI256)obj; return Equals(value); }
        return base.Equals(obj);
    }

    /// <summary>
    /// Formats with the current culture and the general format.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public override string ToString() => ToString(CultureInfo.CurrentCulture);
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public string ToString(IFormatProvider provider) => ToString("G", provider);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public string ToString(in string format) => ToString(format, CultureInfo.CurrentCulture);
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public string ToString(string format, IFormatProvider formatprovider)
    {
        // format[0] is read first, so a null or empty format throws before any formatting. Any
        // format that begins with b or B goes to ToStringSpec.
        if(format[0].ToString().ToLower() == "b") return ToStringSpec(format);

        // Standard numeric formats go to BigInteger, which always receives a non-negative value
        // because of the extra zero byte in the conversion.
        var numString = ((BigInteger)this).ToString(format, formatprovider);
        // BigInteger's hexadecimal formatting adds a leading 0 digit when the top bit of the
        // highest digit is set, to keep the text positive. For X and x that extra 0 is removed when
        // the text is longer than one digit and than the requested precision, so 255 gives FF and
        // MaxValue 64 F digits rather than 0 followed by 64 F, while X4 still gives 00FF.
        int.TryParse(format.AsSpan(1), out var digits);
        if((format[0] == 'X' || format[0] == 'x') && numString[0] == '0' && numString.Length > Math.Max(1, digits))
        {
            return numString[1..];
        }

        return numString;
    }
    /// <summary>
    /// Only the four listed specifiers produce output, each from Converts.ToDual over the
    /// little-endian byte array; the :0 forms pass true instead of false. Any other specifier
    /// yields an empty string.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public string ToStringSpec(in string idx) => idx switch { "B" or "b" => Converts.Converts.ToDual(ToArray(), false), "B:0" or "b:0" => Converts.Converts.ToDual(ToArray(), true), _ => string.Empty, };

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void CopyTo(Span<byte> bytes, in bool littleendian = true)
    {
        // A span longer than 32 bytes throws ArgumentOutOfRangeException. Shorter spans receive
        // only the low bytes.Length bytes of the value.
        if(bytes.Length > TypeSize) throw new ArgumentOutOfRangeException(nameof(bytes), $"{nameof(bytes)} > {TypeSize} or Length < 0");
        // An empty span returns at once, since there is nothing to write and nothing to pin.
        if(bytes.Length == 0) return;
        // count is the number of limbs touched, rounded up. A 6-byte span gives count = 2, with
        // the second limb supplying only 2 bytes.
        var arr = new byte[4]; var count = bytes.Length % 4 == 0 ? bytes.Length / 4 : bytes.Length / 4 + 1;
        if(littleendian)
        {
            unsafe
            {
                // arr is a 4-byte scratch buffer that receives one limb at a time through an int
                // store, in the machine's byte order.
                fixed(byte* sptr = &bytes.GetPinnableReference(), larrptr = arr)
                {
                    for(var i = 0; i < count; i++)
                    {
                        *(int*)larrptr = (int)V[i];
                        // A full limb supplies 4 bytes, and the last, partial limb supplies
                        // bytes.Length % 4. For a 6-byte span, i = 1 gives (6 − 4) / 4 = 0, so len
                        // = 2.
                        var len = (bytes.Length - 4 * i) / 4 > 0 ? 4 : bytes.Length % 4;
                        // Byte j of limb i lands at index 4i + j, so the lowest byte of V0 comes
                        // first.
                        for(var j = 0; j < len; j++) *(sptr + (i * 4) + j) = larrptr[j];
                    }
                }
            } return;
        }
        // This branch writes from the end of the span backwards, so it holds the same low bytes of
        // the value in mirrored order.
        var l = bytes.Length;
        unsafe
        {
            fixed(byte* sptr = &bytes.GetPinnableReference(), larrptr = arr)
            {
                for(var i = 0; i < count; i++)
                {
                    *(int*)larrptr = (int)V[i];
                    var len = (bytes.Length - 4 * i) / 4 > 0 ? 4 : bytes.Length % 4;
                    // Byte j of limb i lands at l − 4i − j − 1. For a 32-byte span, the lowest
                    // byte of V0 ends at index 31 and the highest byte of V7 at index 0.
                    for(var j = 0; j < len; j++) *(sptr + l - (i * 4) - j - 1) = larrptr[j];
                }
            }
        } return;
    }

    /// <summary>
    /// Uses the current culture's format info; TryParse decides what text is accepted.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 Parse(string value) => Parse(value, NumberStyles.Integer, NumberFormatInfo.CurrentInfo);

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 Parse(string value, NumberStyles style) => Parse(value, style, NumberFormatInfo.CurrentInfo);

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 Parse(string value, IFormatProvider provider) => Parse(value, NumberStyles.Integer, NumberFormatInfo.GetInstance(provider));

    /// <summary>
    /// Turns a false result from TryParse into ArgumentException naming value. An over-long
    /// hexadecimal string instead surfaces as OverflowException from TryParseHex.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 Parse(string value, NumberStyles style, IFormatProvider provider) { if(TryParse(value, style, provider, out var result)) return result; throw new ArgumentException(null, nameof(value)); }

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 Parse(ReadOnlySpan<char> value, IFormatProvider provider) => Parse(value, NumberStyles.Integer, NumberFormatInfo.GetInstance(provider));

    /// <summary>
    /// Rebuilds the char span into a string. NumberFormatInfo.GetInstance(null) returns the current
    /// culture's info.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 Parse(ReadOnlySpan<char> value, NumberStyles style = NumberStyles.Integer, IFormatProvider provider = null) => Parse(string.Join(string.Empty, value.ToArray()), style, NumberFormatInfo.GetInstance(provider));

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool TryParse([NotNullWhen(true)] string value, out UI256 result) => TryParse(value, NumberStyles.Integer, NumberFormatInfo.CurrentInfo, out result);

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool TryParse([NotNullWhen(true)] string value, NumberStyles style, IFormatProvider provider, out UI256 result)
    {
        // result stays Zero on every path that returns false.
        result = Zero;

        // Null or empty input returns false without throwing.
        if(string.IsNullOrEmpty(value)) return false;

        // A leading x or 0x, in either case, forces hexadecimal and is stripped, so "0xFF" and
        // "xff" both parse as 255. The single-x test runs first, and a string starting with 0x
        // does not start with x, so it reaches the second branch.
        if(value.StartsWith("x", StringComparison.OrdinalIgnoreCase)) { style |= NumberStyles.AllowHexSpecifier; value = value[1..]; } else if(value.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) { style |= NumberStyles.AllowHexSpecifier; value = value[2..]; }

        // Any style that contains AllowHexSpecifier goes to the hex reader, and every other style
        // goes to the decimal reader. provider is not passed on, so culture-specific signs, spaces
        // and group separators play no part.
        if((style & NumberStyles.AllowHexSpecifier) == NumberStyles.AllowHexSpecifier) return TryParseHex(value, out result);
        return TryParseNum(value, out result);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool TryParse(ReadOnlySpan<char> value, out UI256 result) => TryParse(string.Join(string.Empty, value.ToArray()), NumberStyles.Integer, NumberFormatInfo.CurrentInfo, out result);

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool TryParse(ReadOnlySpan<char> value, IFormatProvider provider, out UI256 result) => TryParse(string.Join(string.Empty, value.ToArray()), NumberStyles.Integer, provider, out result);

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static bool TryParse(ReadOnlySpan<char> value, NumberStyles style, IFormatProvider provider, out UI256 result) => TryParse(string.Join(string.Empty, value.ToArray()), style, provider, out result);

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    private static bool TryParseNum(string _value, out UI256 result)
    {
        // Underscores are removed first, so "1_000" reads as 1000. Any other character that is not
        // a digit makes the parse return false.
        result = Zero;
        var value = _value.Replace("_", string.Empty);
        for(var i = 0; i < value.Length; i++)
        {
            char c = value[i];
            byte charval;
            if(c >= '0' && c <= '9') { charval = (byte)(c - '0'); } else { return false; }
            // Accumulates result = result·10 + digit: for "42", 0·10 + 4 = 4, then 4·10 + 2 = 42.
            // The Checked flag inside these operators decides what happens once the digits exceed
            // 256 bits.
            result *= 10; result += charval;
        } return true;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    private static bool TryParseHex(string _value, out UI256 result)
    {
        result = Zero;
        // Underscores are removed before the length test, so separators do not count toward the
        // limit. Any other character that is not a hex digit makes the parse return false.
        var value = _value.Replace("_", string.Empty);
        if(!value.All(char.IsAsciiHexDigit)) return false;
        // 64 hex digits make 32 bytes; a longer string throws OverflowException instead of
        // returning false.
        if(value.Length > 2 * TypeSize) throw new OverflowException();

        // FromHexString returns the bytes most significant first.
        ReadOnlySpan<byte> bytes = FromHexString(value);
        // Reversing puts the least significant byte first, and the copy leaves the rest of the 32
        // bytes zero. For "1FF", the bytes 01 FF reversed become FF 01, which gives 0x1FF = 511.
        var buffer = new byte[TypeSize]; Array.Copy(bytes.ToArray().Reverse().ToArray(), buffer, bytes.Length);
        result = new(buffer); return true;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    private static byte[] FromHexString(string hex)
    {
        // An odd-length string gets a leading 0 so that the digits pair into whole bytes; "1FF"
        // becomes "01FF".
        var hexstr = (hex.Length & 1) == 0 ? hex : "0" + hex;
        var hexstrlen = hexstr.Length >> 1;
        var bytearray = new byte[hexstr.Length >> 1];
        for(var i = 0; i < hexstrlen; i++)
        {
            // Each byte is the high nibble · 16 plus the low nibble, taken from two adjacent
            // characters.
            bytearray[i] = (byte)((FromHexChar(hexstr[i << 1]) << 4) + (FromHexChar(hexstr[(i << 1) + 1])));
        }
        return bytearray;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    private static int FromHexChar(char hex)
    {
        var res = (int)hex;
        // Codes below 58 are read as digits and lose 48 ('7' → 7). Codes below 97 are read as
        // uppercase letters and lose 55 ('B' = 66 → 11). The rest are read as lowercase letters
        // and lose 87 ('b' = 98 → 11).
        return res - (res < 58 ? 48 : res < 97 ? 55 : 87);
    }
    #endregion Overrides

    #region Non-Overrides
    /// <summary>
    /// Big-endian order reverses the limbs so that V7 comes first; both orders return a new array.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public uint[] ToValues(in bool littleendian = true) => !littleendian ? V.Reverse().ToArray() : V.ToArray();
    /// <summary>
    /// Builds the bytes with Converts.FromUI32 over all eight limbs in the requested order.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public byte[] ToArray(in bool littleendian = true) => velrotro.Converts.Converts.FromUI32(V, 0, V.Length, littleendian);
    /// <summary>
    /// Uses the same conversion as the explicit BigInteger operator, so the result is never
    /// negative.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public BigInteger ToBigInteger() => new BigInteger(ToBigIntegerBytes(this));
    /// <summary>
    /// The span wraps a newly allocated byte array.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public Span<byte> ToSpan(in bool littleendian = true) => ToArray(littleendian);
    #endregion Non-Overrides

    #region Statics
    /// <summary>
    /// Produces 33 bytes: the 32 little-endian bytes plus a zero sign byte.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static byte[] ToBigIntegerBytes(UI256 value) => value.ToArray(true).Concat(new byte[] { 0 }).ToArray();
    /// <summary>
    /// ToBigIntUI256 first reduces value into 0..2^256−1. Converts.FromBigInteger then turns it
    /// into 32 bytes for the byte constructor.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 ToUI256(BigInteger value, bool calc_multiple = false) => new(velrotro.Converts.Converts.FromBigInteger(ToBigIntUI256(value, calc_multiple), TypeSize));

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256[] ToUI256(byte[] bytes, bool islittleendian = true) => velrotro.Converts.Converts.ToUI256(bytes, islittleendian);
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static byte[] FromUI256(UI256[] ui256s, bool islittleendian = true) => velrotro.Converts.Converts.FromUI256(ui256s, islittleendian);

    /// <summary>
    /// Reduces value into 0..2^256−1. BigInteger % keeps the sign of the dividend, so the final
    /// (pow + v) % pow turns a negative remainder into its positive counterpart: −1 gives 2^256 −
    /// 1, and 5 stays 5.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static BigInteger ToBigIntUI256(BigInteger value, bool calc_multiple = false)
    {
        var pow = BigInteger.One << 256;
        var v = value % pow;
        // With calc_multiple set and value an exact multiple of 2^256, the loop replaces the zero
        // remainder with the quotient's digits. For 3·2^256, the first quotient 3 is nonzero mod
        // 2^256, so v becomes 3, and the next quotient 0 ends the loop, giving 3. Zero and
        // negative multiples leave v at 0, because their first quotient is not positive.
        if(v == 0 && calc_multiple)
        {
            var quotient = value;
            while((quotient = quotient / pow) > 0)
            {
                if((quotient % pow) != 0)
                {
                    quotient %= pow;
                }
                v = quotient;
            }
        }
        return (pow + v) % pow;
    }
    /// <summary>
    /// Pairs adjacent limbs into ulongs. In little-endian order each ulong is (higher limb &lt;&lt;
    /// 32) | lower limb, lowest pair first. In big-endian order ToValues already starts with V7, so
    /// the first ulong is V7:V6.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public ulong[] ToValuesUI64(in bool islittleendian = true)
    {
        uint[] words = ToValues(islittleendian);
        if(islittleendian)
            return new ulong[]
            {
                ((ulong)words[1] << 32) | words[0],
                ((ulong)words[3] << 32) | words[2],
                ((ulong)words[5] << 32) | words[4],
                ((ulong)words[7] << 32) | words[6],
            };

        return new ulong[]
        {
            ((ulong)words[0] << 32) | words[1],
            ((ulong)words[2] << 32) | words[3],
            ((ulong)words[4] << 32) | words[5],
            ((ulong)words[6] << 32) | words[7],
        };
    }
    #endregion Statics

    #region IConvertible
    /// <summary>
    /// Reports Object because UI256 has no TypeCode of its own.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public TypeCode GetTypeCode() => TypeCode.Object;
    /// <summary>
    /// Any nonzero value converts to true.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool ToBoolean(IFormatProvider provider) => !IsZero;
    /// <summary>
    /// The narrowing IConvertible members reuse the explicit operators, so Checked decides whether
    /// out-of-range values throw or are cut down.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public byte ToByte(IFormatProvider provider) => (byte)this;
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public char ToChar(IFormatProvider provider) => (char)this;
    /// <summary>
    /// The framework's decimal-to-DateTime conversion raises InvalidCastException, so this member
    /// cannot produce a date.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public DateTime ToDateTime(IFormatProvider provider) => Convert.ToDateTime(ToDecimal(provider), provider);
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
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public object ToType(Type conversionType, IFormatProvider provider)
    {
        // BigInteger is handled here because Convert.ChangeType does not produce it. Every other
        // target type is reached through the decimal conversion, so that conversion's rules apply
        // first.
        if(conversionType == typeof(BigInteger)) return (BigInteger)this;
        return Convert.ChangeType(ToDecimal(provider), conversionType, provider);
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public ushort ToUInt16(IFormatProvider provider) => (ushort)this;
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public uint ToUInt32(IFormatProvider provider) => (uint)this;
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public ulong ToUInt64(IFormatProvider provider) => (ulong)this;

    #endregion IConvertible

    #region Other
    /// <summary>
    /// Raises value to exp with Operations.Pow over eight limbs and wraps the result in a new
    /// UI256.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 Pow(UI256 value, int exp) => new(Operations.Pow(value.V, exp, 8));

    /// <summary>
    /// Runs the same helper on a caller-supplied limb array, with the limb count fixed at 8.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static uint[] PowUI32(uint[] value, int exp) => Operations.Pow(value, exp, 8);

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static int PowerOfTwoI32(in int exp) => Operations.PowerOfTwo(exp);

    /// <summary>
    /// Operations.PowerOfTwoUI256 sets overflow, and the uint span constructor wraps its limbs, so
    /// it must return exactly eight.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static UI256 PowerOfTwo(in int exp, out bool overflow) => new(Operations.PowerOfTwoUI256(exp, out overflow));

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static uint[] PowerOfTwoUI32(in int exp, out bool overflow) => Operations.PowerOfTwoUI256(exp, out overflow);

    /// <summary>
    /// Increments through the ++ operator, whose helper is chosen by Checked; ITN does the same
    /// with --.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static void ITP(ref UI256 value) => value++;

    [MethodImpl(MethodImplOptions.AggressiveInlining), SkipLocalsInit]
    public static void ITN(ref UI256 value) => value--;
    #endregion Other
}

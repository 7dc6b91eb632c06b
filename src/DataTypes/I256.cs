/*
 * Represents a signed 256-bit integer as one unsigned 256-bit field read in two's complement,
 * where the top bit of the highest 32-bit word is the sign. Arithmetic and bitwise operators
 * unpack that field into eight little-endian 32-bit words, pass them to the shared Operations
 * routines and build a new value from the words that come back. Each mixed-type arithmetic,
 * bitwise or comparison overload first converts its right operand to I256, so that conversion's
 * rules run before the operation. The static Checked switch is read by addition, subtraction,
 * multiplication, increment, decrement and many conversions to choose between wrapping results and
 * throwing ArgumentCheckedException. Division, remainder and comparison work from signs and
 * magnitudes, while parsing reads decimal digits or hexadecimal and formatting goes through
 * BigInteger or the Converts helpers.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System;
using velrotro.Mathematics;
using velrotro.Converts;
using velrotro.Pointers;
using velrotro.Extentions;
using velrotro.Exceptions;
using static System.Runtime.CompilerServices.MethodImplOptions;

namespace velrotro.DataTypes;

/// <summary>
/// Explicit layout with the only field at offset zero means the struct's storage is exactly the
/// unsigned field V. Every member reads those bits as two's complement, and none of them keeps a
/// separate sign.
/// </summary>
[StructLayout(LayoutKind.Explicit)] public readonly struct I256 : IIntX<I256>, IComparable, IComparable<I256>, IConvertible
{
    #region Fields
    /// <summary>
    /// Raw 256-bit pattern of the value. It is readonly, so every operator and conversion returns a
    /// new I256 instead of changing this one.
    /// </summary>
    [FieldOffset(0)] readonly UI256 V;
    /// <summary>
    /// Derived from V on every read and not cached, so comparisons and checked arithmetic pay for
    /// it each time they ask.
    /// </summary>
    public int Sign
    {
        get
        {
            // Joins the two highest 32-bit words into one 64-bit number and tests its top bit.
            // Example: MinValue has V7 = 0x8000_0000, so the joined word is 0x8000_0000_0000_0000
            // and Sign is -1, while MaxValue has V7 = 0x7FFF_FFFF and Sign is 1.
            if (V.IsZero) return 0;
            else return ((((ulong)V.V7 << 32) | V.V6) >= 0x8000_0000_0000_0000) ? -1 : 1;
        }
    }
    #endregion
    #region Properties
    /// <summary>
    /// Serves two roles: the byte length (32) that the byte constructor and widening conversions
    /// expect, and the 32-bit shift that joins two words into a ulong in Sign, the long and ulong
    /// conversions and ToValuesUI64. Changing it would change both meanings at once.
    /// </summary>
    public const int TypeSize = 32;
    /// <summary>
    /// Both constants are built fresh from the int constructor on every read.
    /// </summary>
    public static I256 One => new(1);
    public static I256 Zero => new(0);
    /// <summary>
    /// Static, so one setting governs every I256 on every thread, and each operation reads it at
    /// call time. Switching it mid-calculation changes how the following calls treat results that
    /// do not fit.
    /// </summary>
    public static bool Checked { get; set; }
    #endregion
    #region Redifinition
    public bool IsZero
    {
        // Compares the stored pattern with the unsigned value 0, which is the only pattern whose
        // Sign is 0.
        [MethodImpl(AggressiveInlining)] get => V == 0U;
    }
    public bool IsOne
    {
        [MethodImpl(AggressiveInlining)] get => V == 1U;
    }
    public bool IsMinusOne
    {
        // Builds -1 through the same int constructor as MinusOne, so the two agree by
        // construction.
        [MethodImpl(AggressiveInlining)] get => Equals(new I256(-1));
    }
    public static I256 MaxValue
    {
        // Words are listed least significant first and go to the span constructor with its default
        // little-endian flag. Only the top word has its high bit cleared, giving 2^255 - 1. A new
        // array is allocated on each read.
        [MethodImpl(AggressiveInlining)] get => new(new uint[] { 0xFFFF_FFFF, 0xFFFF_FFFF, 0xFFFF_FFFF, 0xFFFF_FFFF, 0xFFFF_FFFF, 0xFFFF_FFFF, 0xFFFF_FFFF, 0x7FFF_FFFF });
    }
    public bool IsMinValue
    {
        [MethodImpl(AggressiveInlining)] get => Equals(MinValue);
    }
    public bool IsMaxValue
    {
        [MethodImpl(AggressiveInlining)] get => Equals(MaxValue);
    }
    public static I256 MinValue
    {
        // Only the sign bit is set, so the value is -2^255. It has no positive counterpart in 256
        // bits, which is why negation, Abs, division and remainder treat it separately.
        [MethodImpl(AggressiveInlining)] get => new(new uint[] { 0x0000_0000, 0x0000_0000, 0x0000_0000, 0x0000_0000, 0x0000_0000, 0x0000_0000, 0x0000_0000, 0x8000_0000 });
    }
    public static I256 MinusOne
    {
        [MethodImpl(AggressiveInlining)] get => new(-1);
    }
    #endregion
    #region Constructors
    /// <summary>
    /// Integer type 1
    /// </summary>
    public I256(in int value)
        => V = (UI256)value;
    /// <summary>
    /// Integer type 2
    /// </summary>
    public I256(in long value)
        => V = (UI256)value;
    /// <summary>
    /// Requires exactly TypeSize (32) bytes. Any other length throws ArgumentOutOfRangeException;
    /// shorter input is not padded. The byte order is forwarded to the unsigned field's constructor
    /// as given.
    /// </summary>
    [MethodImpl(AggressiveInlining)] public I256(ReadOnlySpan<byte> values, bool islittleendian = true)
        => V = (values != null && values.Length == TypeSize) ? new(values, islittleendian) : throw new ArgumentOutOfRangeException(nameof(values), "values != 32");
    /// <summary>
    /// Same rule as the byte form, but with eight 32-bit words.
    /// </summary>
    [MethodImpl(AggressiveInlining)] public I256(ReadOnlySpan<uint> values, bool islittleendian = true)
        => V = (values != null && values.Length == 8) ? new(values, islittleendian) : throw new ArgumentOutOfRangeException(nameof(values), "values != 8");
    /// <summary>
    /// Same rule again, with four 64-bit words.
    /// </summary>
    [MethodImpl(AggressiveInlining)] public I256(ReadOnlySpan<ulong> values, bool islittleendian = true)
        => V = (values != null && values.Length == 4) ? new(values, islittleendian) : throw new ArgumentOutOfRangeException(nameof(values), "values != 4");
    [MethodImpl(AggressiveInlining)] public I256(ReadOnlySpan<int> values, bool islittleendian = true)
    {
        // Signed words need the same count as the unsigned word constructor: anything other than
        // eight throws before any copying.
        if (values == null || values.Length != 8) throw new ArgumentOutOfRangeException(nameof(values), "values != 8");
        uint[] results = new uint[8];
        // Copies the eight ints into a uint buffer so that the unsigned word constructor can take
        // them. The endianness flag is passed through unchanged.
        ExtentionsSpan.SpanCopy<int, uint>(values, 0, results, 0, results.Length);
        V = new(results, islittleendian);
    }
    [MethodImpl(AggressiveInlining)] public I256(ReadOnlySpan<long> values, bool islittleendian = true)
    {
        // Four longs are required, matching the ulong constructor.
        if (values == null || values.Length != 4) throw new ArgumentOutOfRangeException(nameof(values), "values != 4");
        ulong[] results = new ulong[4];
        // Copies into a ulong buffer for the same reason the int constructor does, keeping the
        // caller's endianness flag.
        ExtentionsSpan.SpanCopy<long, ulong>(values, 0, results, 0, results.Length);
        V = new(results, islittleendian);
    }
    #endregion
    #region Binary Operator
    /// <summary>
    /// Shared by every mixed-type addition overload below, which all convert their right operand
    /// and then call this one.
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator +(I256 left, I256 right)
    {
        // Wrapping mode: the eight-word sum is returned as-is, so it wraps around when the true
        // result does not fit.
        if (!Checked) return new(Operations.Addition(left.V.ToValues(), right.V.ToValues(), 8), true);
        // A sign code computed from the two operand signs decides how the result is judged. Code 0
        // returns zero without adding, codes 1 and -1 require the sum to have that sign, and -101
        // accepts any sum. Any other case throws. Example: if two positive signs give code 1, then
        // MaxValue + 1 wraps to the MinValue pattern, whose Sign is -1, and the mismatch throws
        // ArgumentCheckedException.
        int signResult = Operations.SignAddition(left.Sign, right.Sign);
        if (signResult == 0) return 0;
        // Same word addition as the wrapping path; only the acceptance test that follows differs.
        uint[] valueResult = Operations.Addition(left.V.ToValues(), right.V.ToValues(), 8);
        I256 result = new(valueResult, true);
        if (signResult == 1 && result.Sign == signResult) return result;
        if (signResult == -1 && result.Sign == signResult) return result;
        if (signResult == -101) return result;
        else throw new ArgumentCheckedException(nameof(right));
    }
    /// <summary>
    /// Each overload in this group converts right to I256 first, so the conversion's own rules
    /// apply before any addition. With Checked on, a UI256 at or above 2^255 throws inside the
    /// conversion. With it off, I512 and UI512 operands keep only their lowest 32 bytes.
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator +(I256 left, I128 right)
        => left + (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator +(I256 left, UI128 right)
        => left + (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator +(I256 left, UI256 right)
        => left + (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator +(I256 left, I512 right)
        => left + (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator +(I256 left, UI512 right)
        => left + (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator +(I256 left, uint right)
        => left + (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator +(I256 left, ulong right)
        => left + (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator +(I256 left, int right)
        => left + (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator +(I256 left, long right)
        => left + (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator +(I256 left, BigInteger right)
        => left + (I256)right;
    /// <summary>
    /// The mixed-type subtraction overloads below funnel into this one after converting their right
    /// operand.
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator -(I256 left, I256 right)
    {
        // Wrapping mode returns the eight-word difference directly.
        if (!Checked) return new(Operations.Subtract(left.V.ToValues(), right.V.ToValues(), 8), true);
        // Equal operands give zero before any sign reasoning, so MinValue - MinValue yields 0
        // whatever the sign code for two negatives is.
        if (left == right) return 0;
        // Acceptance follows the same sign-code rules as addition: 0 returns zero, 1 and -1 must
        // match the result's sign, -101 accepts anything, and all else throws.
        int signResult = Operations.SignSubtraction(left.Sign, right.Sign);
        if (signResult == 0) return 0;
        uint[] valueResult = Operations.Subtract(left.V.ToValues(), right.V.ToValues(), 8);
        I256 result = new(valueResult, true);
        if (signResult == 1 && result.Sign == signResult) return result;
        if (signResult == -1 && result.Sign == signResult) return result;
        if (signResult == -101) return result;
        else throw new ArgumentCheckedException(nameof(right));
    }
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator -(I256 left, I128 right)
        => left - (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator -(I256 left, UI128 right)
        => left - (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator -(I256 left, UI256 right)
        => left - (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator -(I256 left, I512 right)
        => left - (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator -(I256 left, UI512 right)
        => left - (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator -(I256 left, uint right)
        => left - (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator -(I256 left, ulong right)
        => left - (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator -(I256 left, int right)
        => left - (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator -(I256 left, long right)
        => left - (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator -(I256 left, BigInteger right)
        => left - (I256)right;
    /// <summary>
    /// The mixed-type multiplication overloads below convert their right operand and then land
    /// here.
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator *(I256 left, I256 right)
    {
        // Wrapping mode keeps the low 256 bits of the product as returned.
        if (!Checked) return new(Operations.Multiplication(left.V.ToValues(), right.V.ToValues(), 8, out _), true);
        // Code 0 returns zero without multiplying. Otherwise the truncated product is accepted
        // only when it equals the exact product and its Sign equals the code 1 or -1. There is no -101 case here, so any other
        // code throws.
        int signResult = Operations.SignMultiplication(left.Sign, right.Sign);
        if (signResult == 0) return 0;
        uint[] valueResult = Operations.Multiplication(left.V.ToValues(), right.V.ToValues(), 8, out _);
        I256 result = new(valueResult, true);
        if ((BigInteger)left * (BigInteger)right != (BigInteger)result) throw new ArgumentCheckedException(nameof(right));
        if (signResult == 1 && result.Sign == signResult) return result;
        if (signResult == -1 && result.Sign == signResult) return result;
        else throw new ArgumentCheckedException(nameof(right));
    }
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator *(I256 left, I128 right)
        => left * (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator *(I256 left, UI128 right)
        => left * (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator *(I256 left, UI256 right)
        => left * (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator *(I256 left, I512 right)
        => left * (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator *(I256 left, UI512 right)
        => left * (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator *(I256 left, uint right)
        => left * (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator *(I256 left, ulong right)
        => left * (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator *(I256 left, int right)
        => left * (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator *(I256 left, long right)
        => left * (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator *(I256 left, BigInteger right)
        => left * (I256)right;
    /// <summary>
    /// Works on magnitudes and restores the sign at the end, so the quotient truncates toward zero.
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator /(I256 left, I256 right)
    {
        // A zero divisor throws DivideByZeroException, whose message is the parameter name.
        if (right.Sign == 0) throw new DivideByZeroException(nameof(right));
        // Equal operands give 1. This also covers MinValue / MinValue before any call to Abs.
        if (left == right) return 1;
        // Every other dividend has a magnitude below 2^255, so dividing by MinValue truncates to
        // 0. It also keeps MinValue away from right.Abs(), which throws for it.
        if (right == MinValue) return 0;
        // MinValue has no I256 magnitude for Abs, so that dividend is divided as a BigInteger.
        if (left == MinValue) return (I256)((BigInteger)left / (BigInteger)right);
        // The expected quotient sign comes from Operations.SignDivision; code 0 short-circuits to
        // zero.
        int signResult = Operations.SignDivision(left.Sign, right.Sign);
        if (signResult == 0) return 0;
        // Magnitudes are divided below; left and right keep their signs for the shortcuts that
        // follow.
        I256 leftabs = left.Abs();
        I256 rightabs = right.Abs();
        // Equal magnitudes return the sign code itself through the int conversion, i.e. 1 or -1
        // when the code is one of those.
        if (leftabs == rightabs) return signResult;
        // A divisor of magnitude one returns the dividend, negated when its sign differs from the
        // expected one. Example: 5 / -1 gives -5.
        if (rightabs.IsOne) return left.Sign == signResult ? left : -left;
        // Reached only when the divisor's magnitude exceeds one, so a unit dividend truncates to
        // 0.
        if (leftabs.IsOne) return 0;
        // A larger divisor magnitude truncates to 0, e.g. 3 / -7 gives 0.
        if (rightabs > leftabs) return 0;
        // Division on the magnitude words returns the quotient; the remainder output is discarded
        // here and used by % instead.
        I256 result = new(Operations.Division(leftabs.V.ToValues(), rightabs.V.ToValues(), 8, out uint[] _), true);
        // Example: -7 / 2 divides 7 by 2 to get 3. With expected sign -1 the positive 3 is
        // negated, giving -3.
        return result.Sign == signResult ? result : -result;
    }
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator /(I256 left, I128 right)
        => left / (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator /(I256 left, UI128 right)
        => left / (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator /(I256 left, UI256 right)
        => left / (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator /(I256 left, I512 right)
        => left / (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator /(I256 left, UI512 right)
        => left / (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator /(I256 left, uint right)
        => left / (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator /(I256 left, ulong right)
        => left / (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator /(I256 left, int right)
        => left / (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator /(I256 left, long right)
        => left / (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator /(I256 left, BigInteger right)
        => left / (I256)right;
    /// <summary>
    /// Gives the remainder of the magnitudes with a sign taken from Operations.SignModulo, after
    /// shortcuts for the cases where Abs or Division are not needed.
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator %(I256 left, I256 right)
    {
        // A zero divisor throws DivideByZeroException, the same as division.
        if (right.Sign == 0) throw new DivideByZeroException(nameof(right));
        if (left.Sign == 0) return 0;
        // Divisors of 1 and -1 divide everything exactly, so the remainder is zero.
        if (right.IsOne) return 0;
        if (right.IsMinusOne) return 0;
        // Operands of equal magnitude, with either sign, also divide exactly.
        if (left == right) return 0;
        if (left == -right) return 0;
        // Every other dividend is smaller in magnitude than 2^255, so the remainder is the
        // dividend itself. MinValue % MinValue was already caught as equal operands.
        if (right == MinValue) return left;
        // MinValue has no I256 magnitude for Abs, so that dividend is reduced as a BigInteger.
        if (left == MinValue) return (I256)((BigInteger)left % (BigInteger)right);
        // The expected remainder sign comes from Operations.SignModulo; code 0 returns zero.
        int signResult = Operations.SignModulo(left.Sign, right.Sign);
        if (signResult == 0) return 0;
        I256 leftabs = left.Abs();
        I256 rightabs = right.Abs();
        // When the divisor's magnitude is larger, the remainder is the untouched dividend, e.g. -3
        // % 7 gives -3.
        if (rightabs > leftabs) return left;
        // Only the remainder output of Division is used; the quotient is dropped.
        Operations.Division(leftabs.V.ToValues(), rightabs.V.ToValues(), 8, out uint[] remainder);
        I256 result = new(remainder, true);
        // Example: -7 % 3 leaves 1 from the magnitudes 7 and 3, and with code -1 the result
        // becomes -1.
        return result.Sign == signResult ? result : -result;
    }
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator %(I256 left, I128 right)
        => left % (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator %(I256 left, UI128 right)
        => left % (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator %(I256 left, UI256 right)
        => left % (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator %(I256 left, I512 right)
        => left % (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator %(I256 left, UI512 right)
        => left % (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator %(I256 left, uint right)
        => left % (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator %(I256 left, ulong right)
        => left % (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator %(I256 left, int right)
        => left % (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator %(I256 left, long right)
        => left % (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator %(I256 left, BigInteger right)
        => left % (I256)right;
    /// <summary>
    /// Bitwise operators act word by word on all 256 bits. They never consult Checked, since any
    /// pattern is a valid value.
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator ~(I256 value)
        => new(Operations.BitwiseNot(value.V.ToValues()), true);
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator &(I256 left, I256 right)
        => new(Operations.BitwiseAnd(left.V.ToValues(), right.V.ToValues(), 8), true);
    /// <summary>
    /// The mixed-type bitwise overloads convert right first, so a negative int such as -1 enters as
    /// its full 256-bit two's complement pattern. The conversion's Checked rules still apply.
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator &(I256 left, I128 right)
        => left & (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator &(I256 left, UI128 right)
        => left & (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator &(I256 left, UI256 right)
        => left & (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator &(I256 left, I512 right)
        => left & (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator &(I256 left, UI512 right)
        => left & (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator &(I256 left, uint right)
        => left & (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator &(I256 left, ulong right)
        => left & (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator &(I256 left, int right)
        => left & (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator &(I256 left, long right)
        => left & (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator &(I256 left, BigInteger right)
        => left & (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator |(I256 left, I256 right)
        => new(Operations.BitwiseOr(left.V.ToValues(), right.V.ToValues(), 8), true);
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator |(I256 left, I128 right)
        => left | (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator |(I256 left, UI128 right)
        => left | (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator |(I256 left, UI256 right)
        => left | (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator |(I256 left, I512 right)
        => left | (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator |(I256 left, UI512 right)
        => left | (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator |(I256 left, uint right)
        => left | (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator |(I256 left, ulong right)
        => left | (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator |(I256 left, int right)
        => left | (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator |(I256 left, long right)
        => left | (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator |(I256 left, BigInteger right)
        => left | (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator ^(I256 left, I256 right)
        => new(Operations.BitwiseXor(left.V.ToValues(), right.V.ToValues(), 8), true);
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator ^(I256 left, I128 right)
        => left ^ (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator ^(I256 left, UI128 right)
        => left ^ (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator ^(I256 left, UI256 right)
        => left ^ (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator ^(I256 left, I512 right)
        => left ^ (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator ^(I256 left, UI512 right)
        => left ^ (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator ^(I256 left, uint right)
        => left ^ (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator ^(I256 left, ulong right)
        => left ^ (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator ^(I256 left, int right)
        => left ^ (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator ^(I256 left, long right)
        => left ^ (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator ^(I256 left, BigInteger right)
        => left ^ (I256)right;
    /// <summary>
    /// Right Shift
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator >>(I256 value, int shiftr)
    {
        // Zero shifts and zero values are returned unchanged.
        if (shiftr == 0) return value;
        if (value.Sign == 0) return value;
        // A negative count reverses direction, so x >> -3 is computed as x << 3.
        if (shiftr < 0) return value << -shiftr;
        // Shifting -1 right arithmetically gives -1 again, so it is returned as-is.
        if (value.IsMinusOne) return value;
        // Only the low eight bits of the count are kept: >> 257 shifts by 1 and >> 256 by 0. No
        // single call moves bits by more than 255 places.
        shiftr &= 255;
        uint[] result;
        int sign = value.Sign;
        // Negative values other than MinValue are shifted with a fill word, then run through a
        // two's complement and a negation.
        if (value.IsMinValue is false && sign == -1)
        {
            // Inside this branch sign is -1, so highBits is always 0xFFFF_FFFF. It is passed to
            // RightShift as the fill for the vacated top bits.
            uint highBits = (uint)(sign < 0 ? -1 : 0);
            result = Operations.RightShift(value.V.ToValues(), shiftr, highBits, 8);
            result = Operations.TwosComplement(result);
            return -new I256(result, true);
        }
        // Non-negative values and MinValue take the plain shift. For MinValue the shifted pattern
        // is negated. Example: if zeros enter at the top, 0x8000… shifted by one is 2^254, and
        // negation gives -2^254, which is -2^255 / 2.
        result = Operations.RightShift(value.V.ToValues(), shiftr, 8);
        return sign >= 0 ? new(result, true) : -new I256(result, true);
    }
    /// <summary>
    /// Left Shift
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator <<(I256 value, int shiftl)
    {
        // Zero counts and zero values come back unchanged, the same as the right shift.
        if (shiftl == 0) return value;
        if (value.Sign == 0) return value;
        // A negative count delegates to the right shift with the count negated.
        if (shiftl < 0) return value >> -shiftl;
        // Counts are reduced modulo 256 here as well, so << 260 shifts by 4.
        shiftl &= 255;
        // Checked is not consulted. The result is whatever LeftShift returns for eight words, even
        // if the sign bit changes.
        return new(Operations.LeftShift(value.V.ToValues(), shiftl, 8), true);
    }
    /// <summary>
    /// Equal
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator ==(I256 left, I256 right)
        => left.Equals(right);
    /// <summary>
    /// Converts right before comparing bits. With Checked on, a UI256, I512 or UI512 outside the
    /// I256 range throws ArgumentCheckedException instead of returning false.
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator ==(I256 left, I128 right)
        => left == (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator ==(I256 left, UI128 right)
        => left == (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator ==(I256 left, UI256 right)
        => left == (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator ==(I256 left, I512 right)
        => left == (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator ==(I256 left, UI512 right)
        => left == (I256)right;
    /// <summary>
    /// The int goes through the implicit int conversion, and the two 256-bit patterns are then
    /// compared.
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator ==(I256 left, int right)
    {
        I256 value = right;
        return left.Equals(value);
    }
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator ==(I256 left, long right)
    {
        I256 value = right;
        return left.Equals(value);
    }
    /// <summary>
    /// The BigInteger conversion applies its range test when Checked is on, so comparing with a
    /// value outside [-2^255, 2^255) throws rather than returning false.
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator ==(I256 left, BigInteger right)
    {
        I256 value = right;
        return left.Equals(value);
    }
    /// <summary>
    /// Not Equal
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator !=(I256 left, I256 right)
        => !(left == right);
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator !=(I256 left, I128 right)
        => left != (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator !=(I256 left, UI128 right)
        => left != (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator !=(I256 left, UI256 right)
        => left != (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator !=(I256 left, I512 right)
        => left != (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator !=(I256 left, UI512 right)
        => left != (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator !=(I256 left, int right)
        => !(left == right);
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator !=(I256 left, long right)
        => !(left == right);
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator !=(I256 left, BigInteger right)
        => !(left == right);
    /// <summary>
    /// Less Than
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator <(I256 left, I256 right)
         => left.CompareTo(right) < 0;
    /// <summary>
    /// Ordering against other types converts right first and then uses CompareTo, so the same
    /// conversion exceptions can occur.
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator <(I256 left, I128 right)
        => left < (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator <(I256 left, UI128 right)
        => left < (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator <(I256 left, UI256 right)
        => left < (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator <(I256 left, I512 right)
        => left < (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator <(I256 left, UI512 right)
        => left < (I256)right;
    /// <summary>
    /// int and long operands are widened through the constructors directly, which never throw.
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator <(I256 left, int right)
        => left.CompareTo(new I256(right)) < 0;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator <(I256 left, long right)
        => left.CompareTo(new I256(right)) < 0;
    /// <summary>
    /// BigInteger operands use the checked-aware conversion, so out-of-range values throw under
    /// Checked.
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator <(I256 left, BigInteger right)
        => left.CompareTo((I256)right) < 0;
    /// <summary>
    /// Less Than Or Equal
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator <=(I256 left, I256 right)
        => left.CompareTo(right) <= 0;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator <=(I256 left, I128 right)
        => left <= (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator <=(I256 left, UI128 right)
        => left <= (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator <=(I256 left, UI256 right)
        => left <= (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator <=(I256 left, I512 right)
        => left <= (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator <=(I256 left, UI512 right)
        => left <= (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator <=(I256 left, int right)
        => left.CompareTo(new I256(right)) <= 0;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator <=(I256 left, long right)
        => left.CompareTo(new I256(right)) <= 0;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator <=(I256 left, BigInteger right)
        => left.CompareTo((I256)right) <= 0;
    /// <summary>
    /// Greater Than
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator >(I256 left, I256 right)
        => left.CompareTo(right) > 0;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator >(I256 left, I128 right)
        => left > (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator >(I256 left, UI128 right)
        => left > (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator >(I256 left, UI256 right)
        => left > (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator >(I256 left, I512 right)
        => left > (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator >(I256 left, UI512 right)
        => left > (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator >(I256 left, int right)
        => left.CompareTo(new I256(right)) > 0;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator >(I256 left, long right)
        => left.CompareTo(new I256(right)) > 0;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator >(I256 left, BigInteger right)
        => left.CompareTo((I256)right) > 0;
    /// <summary>
    /// Greater Than Or Equal
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator >=(I256 left, I256 right)
        => left.CompareTo(right) >= 0;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator >=(I256 left, I128 right)
        => left >= (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator >=(I256 left, UI128 right)
        => left >= (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator >=(I256 left, UI256 right)
        => left >= (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator >=(I256 left, I512 right)
        => left >= (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator >=(I256 left, UI512 right)
        => left >= (I256)right;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator >=(I256 left, int right)
        => left.CompareTo(new I256(right)) >= 0;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator >=(I256 left, long right)
        => left.CompareTo(new I256(right)) >= 0;
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool operator >=(I256 left, BigInteger right)
        => left.CompareTo((I256)right) >= 0;
    /// <summary>
    /// Increment
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator ++(I256 value)
    {
        // Under Checked, MaxValue is refused before adding, so the exception names value rather
        // than coming from the addition.
        if (Checked)
        {
            if (!(value < MaxValue)) throw new ArgumentCheckedException(nameof(value));
            return value + 1;
        }
        // With Checked off the wrapping addition applies, taking MaxValue to MinValue.
        return value + 1;
    }
    /// <summary>
    /// Decrement
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator --(I256 value)
    {
        // Mirror of increment: under Checked, MinValue is refused before subtracting.
        if (Checked)
        {
            if (!(value > MinValue)) throw new ArgumentCheckedException(nameof(value));
            return value - 1;
        }
        // With Checked off, MinValue - 1 wraps to MaxValue through the wrapping subtraction.
        return value - 1;
    }
    /// <summary>
    /// UnaryPlus
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator +(I256 value)
        => new(value.V.ToValues(), true);
    #endregion
    #region Unary Operator
    /// <summary>
    /// Negate
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 operator -(I256 value)
    {
        // Zero short-circuits, so no subtraction is run.
        if (value.Sign == 0) return 0;
        // MinValue is returned unchanged even with Checked on, because 2^255 cannot be held in
        // this type.
        if (value == MinValue) return value;
        // Negation runs as 0 - value through the subtraction operator, so subtraction's Checked
        // acceptance rules govern negation too.
        return Zero - value;
    }
    #endregion
    #region Implicit and Explicit Operators
    /// <summary>
    /// byte, char, short, sbyte and ushort widen to int and use the int constructor; uint widens to
    /// long and uses the long one.
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static implicit operator I256(byte value)
        => new(value);
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static implicit operator I256(char value)
        => new(value);
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static implicit operator I256(short value)
        => new(value);
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static implicit operator I256(int value)
        => new(value);
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static implicit operator I256(long value)
        => new(value);
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static implicit operator I256(sbyte value)
        => new(value);
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static implicit operator I256(ushort value)
        => new(value);
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static implicit operator I256(uint value)
        => new(value);
    /// <summary>
    /// ulong goes through BigInteger and so through that conversion's Checked test. Every ulong is
    /// below 2^64 and passes it.
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static implicit operator I256(ulong value)
        => (I256)new BigInteger(value);
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static implicit operator I256(UsIPtr<I256> value)
        => new(value.ToArray(), true);
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static implicit operator I256(GcIPtr<I256> value)
        => new(value.ToArray(), true);
    /// <summary>
    /// The single path by which BigInteger values, and the double, float and checked decimal
    /// conversions that build on it, become I256.
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static implicit operator I256(BigInteger value)
    {
        // With Checked off, ToI256 maps the value into 256 bits with its second argument set to
        // false, so the value wraps modulo 2^256.
        if (!Checked) return ToI256(value, false);
        // These locals shadow the static MaxValue and MinValue properties. Here MaxValue is the
        // exclusive bound 2^255 and MinValue the inclusive bound -2^255, both as BigInteger.
        BigInteger MaxValue = BigInteger.One << 255;
        BigInteger MinValue = -(BigInteger.One << 255);
        // Accepts [-2^255, 2^255): 2^255 throws, while -2^255 converts to MinValue.
        if (!(value >= MinValue && value < MaxValue)) throw new ArgumentCheckedException(nameof(value));
        return ToI256(value, false);
    }
    /// <summary>
    /// Infinity and NaN throw OverflowException whatever Checked says.
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static explicit operator I256(double value)
    {
        if (double.IsInfinity(value)) throw new OverflowException(nameof(value));
        if (double.IsNaN(value)) throw new OverflowException(nameof(value));
        // BigInteger's double constructor drops the fraction toward zero, so 3.9 becomes 3 and
        // -2.5 becomes -2. The BigInteger conversion then applies the Checked range test.
        return (I256)new BigInteger(value);
    }
    /// <summary>
    /// With Checked off the value goes through the explicit UI256 conversion and its words are
    /// reused unchanged. With Checked on it goes through BigInteger.
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static explicit operator I256(decimal value)
    {
        if (!Checked)
        {
            UI256 V = (UI256)value;
            return new(V.ToValues(), true);
        }
        // A decimal's magnitude stays below 2^96, so the range test in the BigInteger conversion
        // never rejects it.
        return (I256)new BigInteger(value);
    }
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static explicit operator I256(float value)
    {
        if (float.IsInfinity(value)) throw new OverflowException(nameof(value));
        if (float.IsNaN(value)) throw new OverflowException(nameof(value));
        // The float conversion follows the double rules: the fraction is truncated, then the
        // BigInteger range test applies.
        return (I256)new BigInteger(value);
    }
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static implicit operator I256(I128 value)
    {
        // The 16 source bytes fill the low half of a 32-byte buffer, and the upper 16 bytes carry
        // the sign: zero for a non-negative value, 0xFF for a negative one.
        byte[] results = new byte[TypeSize];
        if (value.Sign < 0) Array.Fill(results, (byte)0xFF);
        Array.Copy(value.ToArray(), results, I128.TypeSize);
        return new(results, true);
    }
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static implicit operator I256(UI128 value)
    {
        // Unsigned 128-bit values are below 2^255, so zero-filling the upper half holds every one
        // of them unchanged.
        byte[] results = new byte[TypeSize];
        Array.Copy(value.ToArray(), results, UI128.TypeSize);
        return new(results, true);
    }
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static implicit operator I256(UI256 value)
    {
        // With Checked off the 256 bits are reinterpreted, so a pattern at or above 2^255 reads as
        // negative; the all-ones UI256 becomes -1.
        if (!Checked) return new(value.ToArray(), true);
        BigInteger MaxValue = BigInteger.One << 255;
        // Under Checked, only unsigned values below 2^255 are accepted.
        if (!(value < MaxValue)) throw new ArgumentCheckedException(nameof(value));
        return new(value.ToArray(), true);
    }
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static implicit operator I256(I512 value)
    {
        // Keeps the first TypeSize bytes of ToArray(), which is the low end when the default byte
        // order is little-endian. Higher bytes are dropped.
        if (!Checked) return new(value.ToArray().Take(TypeSize).ToArray(), true);
        BigInteger MaxValue = BigInteger.One << 255;
        BigInteger MinValue = -(BigInteger.One << 255);
        // Under Checked the full value must lie in [-2^255, 2^255) before it is truncated.
        if (!(value >= MinValue && value < MaxValue)) throw new ArgumentCheckedException(nameof(value));
        return new(value.ToArray().Take(TypeSize).ToArray(), true);
    }
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static implicit operator I256(UI512 value)
    {
        // Same truncation and range rule as the I512 conversion, applied to the unsigned 512-bit
        // type.
        if (!Checked) return new(value.ToArray().Take(TypeSize).ToArray(), true);
        BigInteger MaxValue = BigInteger.One << 255;
        BigInteger MinValue = -(BigInteger.One << 255);
        if (!(value >= MinValue && value < MaxValue)) throw new ArgumentCheckedException(nameof(value));
        return new(value.ToArray().Take(TypeSize).ToArray(), true);
    }
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static explicit operator byte(I256 value)
    {
        // Keeps the low 8 bits of the lowest word, so 300 gives 44 and -1 gives 255.
        if (!Checked) return (byte)value.V.V0;
        // Under Checked, any nonzero upper word throws ArgumentCheckedException, which rejects
        // negatives and values of 2^32 or more.
        if ((value.V.V1 | value.V.V2 | value.V.V3 | value.V.V4 | value.V.V5 | value.V.V6 | value.V.V7) != 0) throw new ArgumentCheckedException(nameof(value));
        // Values from 256 to 2^32 - 1 reach this checked cast and throw OverflowException, a
        // different exception type from the line above.
        return checked((byte)value.V.V0);
    }
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static explicit operator char(I256 value)
    {
        if (!Checked) return (char)value.V.V0;
        if ((value.V.V1 | value.V.V2 | value.V.V3 | value.V.V4 | value.V.V5 | value.V.V6 | value.V.V7) != 0) throw new ArgumentCheckedException(nameof(value));
        // An explicit 16-bit bound is tested here, so out-of-range lowest words throw
        // ArgumentCheckedException before the checked cast.
        if (value.V.V0 > 0xFFFF) throw new ArgumentCheckedException(nameof(value));
        return checked((char)value.V.V0);
    }
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static explicit operator short(I256 value)
    {
        if (!Checked) return (short)value.V.V0;
        // The range test uses the signed I256 comparisons against short's limits; the result is
        // then taken from the lowest word, whose low bits hold a negative value in range too.
        if (value < short.MinValue || value > short.MaxValue) throw new ArgumentCheckedException(nameof(value));
        return (short)value.V.V0;
    }
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static explicit operator int(I256 value)
    {
        if (!Checked) return (int)value.V.V0;
        if (value < int.MinValue || value > int.MaxValue) throw new ArgumentCheckedException(nameof(value));
        return (int)value.V.V0;
    }
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static explicit operator long(I256 value)
    {
        // Joins the two low words: V1 shifted up 32 bits, V0 zero-extended. Example: V1 = 1 and V0
        // = 2 give 4294967298. With Checked off this keeps the low 64 bits.
        long result = (long)value.V.V1 << 32 | value.V.V0;
        if (!Checked) return result;
        // Under Checked the signed comparison with long's limits decides, and the precomputed bits
        // are returned.
        if (value < long.MinValue || value > long.MaxValue) throw new ArgumentCheckedException(nameof(value));
        return result;
    }
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static explicit operator sbyte(I256 value)
    {
        if (!Checked) return (sbyte)value.V.V0;
        if (value < sbyte.MinValue || value > sbyte.MaxValue) throw new ArgumentCheckedException(nameof(value));
        return (sbyte)value.V.V0;
    }
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static explicit operator ushort(I256 value)
    {
        if (!Checked) return (ushort)value.V.V0;
        if (value < ushort.MinValue || value > ushort.MaxValue) throw new ArgumentCheckedException(nameof(value));
        return checked((ushort)value.V.V0);
    }
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static explicit operator uint(I256 value)
    {
        if (!Checked) return value.V.V0;
        // Under Checked only the seven upper words must be zero. No further test is needed because
        // V0 is already a uint.
        if ((value.V.V1 | value.V.V2 | value.V.V3 | value.V.V4 | value.V.V5 | value.V.V6 | value.V.V7) != 0) throw new ArgumentCheckedException(nameof(value));
        return value.V.V0;
    }
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static explicit operator ulong(I256 value)
    {
        // Low two words joined as in the long conversion, but unsigned.
        ulong result = (ulong)value.V.V1 << 32 | value.V.V0;
        if (!Checked) return result;
        // Under Checked, words 2 to 7 must be zero, which also rejects every negative value.
        if ((value.V.V2 | value.V.V3 | value.V.V4 | value.V.V5 | value.V.V6 | value.V.V7) != 0) throw new ArgumentCheckedException(nameof(value));
        return result;
    }
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static explicit operator double(I256 value)
    {
        // Goes through BigInteger and its double conversion with no Checked test. Values above
        // 2^53 may round to the nearest representable double.
        double result = (double)(BigInteger)value;
        return result;
    }
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static explicit operator decimal(I256 value)
    {
        // decimal.MaxValue is 2^96 - 1, so the AND keeps the low 96 bits of the magnitude, and the
        // sign is put back. Example: 2^96 + 7 gives 7 with Checked off.
        decimal result = (decimal)BigInteger.CopySign(BigInteger.Abs((BigInteger)value) & (BigInteger)decimal.MaxValue, (BigInteger)value);
        if (!Checked) return result;
        // Under Checked, values outside decimal's range throw ArgumentCheckedException; 2^96 + 7
        // is rejected here.
        if ((BigInteger)value < (BigInteger)decimal.MinValue || (BigInteger)value > (BigInteger)decimal.MaxValue) throw new ArgumentCheckedException(nameof(value));
        return result;
    }
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static explicit operator float(I256 value)
    {
        float result = (float)(BigInteger)value;
        if (!Checked) return result;
        if ((BigInteger)value < (BigInteger)float.MinValue || (BigInteger)value > (BigInteger)float.MaxValue) throw new ArgumentCheckedException(nameof(value));
        return result;
    }
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static explicit operator UsIPtr<I256>(I256 value)
    {
        return new UsIPtr<I256>(new I256[]{ value });
    }
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static explicit operator GcIPtr<I256>(I256 value)
    {
        return new GcIPtr<I256>(new I256[]{ value });
    }
    /// <summary>
    /// Serializes ToBigInteger's signed result to two's complement bytes and rebuilds a BigInteger
    /// from them. ToString, and the double, decimal and float conversions, rely on this path, so
    /// the all-ones pattern prints as "-1".
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static explicit operator BigInteger(I256 value)
        => new(ToBigIntegerBytes(value));
    #endregion
    #region General Comparations
    /// <summary>
    /// CompareTo
    /// </summary>
    [MethodImpl(AggressiveInlining)] public int CompareTo(object? obj)
    {
        // Any argument that is not a boxed I256, null included, throws InvalidOperationException.
        if (obj is I256 other) return CompareTo(other);
        else throw new InvalidOperationException();
    }
    /// <summary>
    /// CompareTo
    /// </summary>
    [MethodImpl(AggressiveInlining)] public int CompareTo(I256 other)
    {
        // Sign order settles mixed-sign cases first: negative < zero < positive.
        if (Sign > other.Sign) return 1;
        if (Sign < other.Sign) return -1;
        // Two zero values are equal with no further work.
        if (Sign == 0 && other.Sign == 0) return 0;
        if (V == other.V) return 0;
        // When the signs agree and are nonzero, two's complement bit order matches signed order.
        // Example: -1 (all ones) is the larger pattern next to -2 (…FFFE) and is the larger
        // number.
        return V.CompareTo(other.V);
    }
    /// <summary>
    /// CompareTo
    /// </summary>
    [MethodImpl(AggressiveInlining)] public static int CompareTo(I256 left, I256 right)
    {
        // Same logic as the instance CompareTo; the two should be changed together.
        if (left.Sign > right.Sign) return 1;
        if (left.Sign < right.Sign) return -1;
        if (left.Sign == 0 && right.Sign == 0) return 0;
        if (left.V == right.V) return 0;
        return left.V.CompareTo(right.V);
    }
    /// <summary>
    /// GetHashCode
    /// </summary>
    [MethodImpl(AggressiveInlining)] public override int GetHashCode()
        => V.GetHashCode();
    /// <summary>
    /// Equals
    /// </summary>
    [MethodImpl(AggressiveInlining)] public bool Equals([NotNullWhen(true)] in I256 obj)
        => V.Equals(obj.V);
    /// <summary>
    /// Equals
    /// </summary>
    [MethodImpl(AggressiveInlining)] public override bool Equals([NotNullWhen(true)] object? obj)
    {
        // Boxed I256 values compare by stored bits.
        if (obj is I256 other) return V.Equals(other.V);
        // ValueType.Equals returns false for null or any other type, so every non-I256 argument is
        // unequal.
        return base.Equals(obj);
    }
    /// <summary>
    /// Copy
    /// </summary>
    [MethodImpl(AggressiveInlining)] public I256 Copy()
        => new(V.ToArray(), true);
    /// <summary>
    /// CopyTo
    /// </summary>
    /// <param name="bytes"></param>
    /// <param name="islittleendian"></param>
    [MethodImpl(AggressiveInlining)] public void CopyTo(Span<byte> bytes, in bool islittleendian = true)
        => V.CopyTo(bytes, islittleendian);
    #endregion
    #region Parse Methods
    /// <summary>
    /// Parse string
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 Parse(string value)
        => Parse(value, NumberStyles.Integer, NumberFormatInfo.CurrentInfo);
    /// <summary>
    /// Parse string
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 Parse(string value, NumberStyles style)
        => Parse(value, style, NumberFormatInfo.CurrentInfo);
    /// <summary>
    /// Parse string
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 Parse(string value, IFormatProvider provider)
        => Parse(value, NumberStyles.Integer, NumberFormatInfo.GetInstance(provider));
    /// <summary>
    /// Parse string
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 Parse(string value, NumberStyles style, IFormatProvider provider)
    {
        // Every string and span Parse overload ends here. A false result from TryParse becomes
        // ArgumentException, but hex text longer than 64 digits throws OverflowException from
        // TryParseHex instead.
        if (TryParse(value, style, provider, out I256 result)) return result;
        else throw new ArgumentException(null, nameof(value));
    }
    
    /// <summary>
    /// Parse ReadOnlySpan<char>
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 Parse(ReadOnlySpan<char> value, IFormatProvider provider)
        => Parse(value, NumberStyles.Integer, NumberFormatInfo.GetInstance(provider));
    /// <summary>
    /// Rebuilds a string from the span's characters and parses that. A null provider resolves to
    /// the current culture's NumberFormatInfo.
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 Parse(ReadOnlySpan<char> value, NumberStyles style = NumberStyles.Integer, IFormatProvider? provider = null)
        => Parse(string.Join(string.Empty, value.ToArray()), style, NumberFormatInfo.GetInstance(provider));
    /// <summary>
    /// TryParse
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool TryParse([NotNullWhen(true)] string? value, out I256 result)
        => TryParse(value, NumberStyles.Integer, NumberFormatInfo.CurrentInfo, out result);
    /// <summary>
    /// TryParse
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool TryParse([NotNullWhen(true)] string? value, NumberStyles style, IFormatProvider? provider, out I256 result)
    {
        // Zero is stored first so that every false return leaves result at zero.
        result = Zero;
        // Null and empty text fail without throwing.
        if (string.IsNullOrEmpty(value)) return false;
        // A bare "x" prefix, in either case, switches to hex. "0x1F" does not start with "x", so
        // it falls to the next test.
        if (value.StartsWith("x", StringComparison.OrdinalIgnoreCase))
        {
            style |= NumberStyles.AllowHexSpecifier;
            value = value[1..];
        }
        else if (value.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
        {
            style |= NumberStyles.AllowHexSpecifier;
            // Strips "0x" or "0X"; both "xFF" and "0xff" parse as 255.
            value = value[2..];
        }
        // Only the AllowHexSpecifier bit of style is tested, and provider is never read. Passing
        // NumberStyles.HexNumber with "FF" therefore also yields 255.
        if ((style & NumberStyles.AllowHexSpecifier) == NumberStyles.AllowHexSpecifier)
            return TryParseHex(value, out result);
        else return TryParseNum(value, out result);
    }
    /// <summary>
    /// TryParse
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool TryParse(ReadOnlySpan<char> value, out I256 result)
        => TryParse(string.Join(string.Empty, value.ToArray()), NumberStyles.Integer, NumberFormatInfo.CurrentInfo, out result);
    /// <summary>
    /// TryParse
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool TryParse(ReadOnlySpan<char> value, IFormatProvider provider, out I256 result)
        => TryParse(string.Join(string.Empty, value.ToArray()), NumberStyles.Integer, provider, out result);
    /// <summary>
    /// TryParse
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static bool TryParse(ReadOnlySpan<char> value, NumberStyles style, IFormatProvider provider, out I256 result)
        => TryParse(string.Join(string.Empty, value.ToArray()), style, provider, out result);
    /// <summary>
    /// TryParseNum
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] static bool TryParseNum(string _value, out I256 result)
    {
        // Reads an optional leading minus and then ASCII digits only. Signs such as '+', spaces
        // and culture group separators make it return false.
        result = Zero;
        // Underscores are removed anywhere, so "1_000" parses as 1000.
        string value = _value.Replace("_", string.Empty);
        if (value.Length == 0 || value == "-") return false;
        bool isNegative = value[0] == '-';
        if (value[0] == '-') value = value[1..];
        foreach (uint code in value)
        {
            uint digit;
            // Codes 48 to 57 are the characters '0' to '9'; any other character ends the parse
            // with false.
            if (code >= 48 && code <= 57) digit = code - 48;
            else return false;
            // Accumulates through the I256 operators, so Checked decides whether overflow wraps or
            // throws. Example: "1_234" runs 0*10+1 = 1, 12, 123, 1234.
            result *= 10;
            result += digit;
        }
        // The magnitude is built as positive and negated at the end. With Checked off, MinValue's
        // digits accumulate to 2^255, which wraps to the MinValue pattern, and negation leaves it
        // unchanged.
        if (isNegative) result = -result;
        return true;
    }
    /// <summary>
    /// TryParseHex
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] static bool TryParseHex(string _value, out I256 result)
    {
        result = Zero;
        // Underscores are stripped here as in the decimal path; any other non-hex character,
        // a sign included, returns false.
        string value = _value.Replace("_", string.Empty);
        if (!value.All(char.IsAsciiHexDigit)) return false;
        // 64 hex digits fill 32 bytes. Longer text throws OverflowException rather than returning
        // false, even if the extra digits are leading zeros.
        if (value.Length > 64) throw new OverflowException();
        // FromHexString yields bytes most significant first, in the order written.
        byte[] bytes = FromHexString(value);
        // Reversed to least significant first to match the little-endian flag used below.
        Array.Reverse(bytes);
        byte[] buffer = new byte[TypeSize];
        // Shorter input lands in the low bytes of a zeroed buffer and is zero-extended: "FF" gives
        // 255, not -1. A negative result needs all 64 digits with the first one 8 or higher; 64
        // 'F's give -1.
        Array.Copy(bytes, buffer, bytes.Length);
        result = new(buffer, true);
        return true;
    }
    /// <summary>
    /// FromHexString
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] static byte[] FromHexString(string hex)
    {
        // Odd-length text gets a leading '0', so "ABC" becomes "0ABC" and yields bytes 0x0A and
        // 0xBC.
        string s = (hex.Length & 1) == 0 ? hex : "0" + hex;
        // Each output byte uses two characters, so length is the byte count.
        int length = s.Length >> 1;
        byte[] bytes = new byte[length];
        // Character 2i supplies the high nibble and 2i+1 the low one. FromHexChar subtracts 48
        // below code 58 ('0' to '9'), 55 below 97 ('A' becomes 10) and 87 otherwise ('a' becomes
        // 10). "1F" gives 1 << 4 | 15 = 31.
        for (int i = 0; i < length; ++i)
            bytes[i] = (byte)(FromHexChar(s[i << 1]) << 4 | FromHexChar(s[i << 1 | 1]));
        return bytes;
    }
    /// <summary>
    /// FromHexChar
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] static int FromHexChar(char hex)
        => hex - (hex < 58 ? 48 : hex < 97 ? 55 : 87);
    #endregion
    #region General Transforms
    /// <summary>
    /// ToValues
    /// </summary>
    [MethodImpl(AggressiveInlining)] public uint[] ToValues(in bool islittleendian = true)
        => V.ToValues(islittleendian);
    /// <summary>
    /// Packs the eight 32-bit words into four 64-bit ones in the requested order.
    /// </summary>
    [MethodImpl(AggressiveInlining)] public ulong[] ToValuesUI64(in bool islittleendian = true)
    {
        uint[] results = V.ToValues(islittleendian);
        // In little-endian order, entry k is word 2k+1 shifted up 32 bits joined with word 2k. The
        // other branch takes the first word of each pair as the high half.
        return islittleendian ? new ulong[4]
        {
            (ulong)results[1] << 32 | results[0],
            (ulong)results[3] << 32 | results[2],
            (ulong)results[5] << 32 | results[4],
            (ulong)results[7] << 32 | results[6]
        } : new ulong[4]
        {
            (ulong)results[0] << 32 | results[1],
            (ulong)results[2] << 32 | results[3],
            (ulong)results[4] << 32 | results[5],
            (ulong)results[6] << 32 | results[7]
        };
    }
    /// <summary>
    /// ToArray
    /// </summary>
    [MethodImpl(AggressiveInlining)] public byte[] ToArray(in bool islittleendian = true)
        => V.ToArray(islittleendian);
    /// <summary>
    /// ToBigInteger
    /// </summary>
    [MethodImpl(AggressiveInlining)] public BigInteger ToBigInteger()
    {
        // V.ToBigInteger gives the unsigned reading, 0 to 2^256 - 1.
        BigInteger value = V.ToBigInteger();
        // MaxValue's pattern read unsigned is 2^255 - 1, the largest non-negative value.
        BigInteger boundary = (BigInteger)MaxValue.V;
        if (value <= boundary) return value;
        // Patterns above the boundary have the sign bit set, so 2^256 is subtracted: all ones
        // becomes -1, and 2^255 becomes -2^255.
        return value - (BigInteger.One << 256);
    }
    /// <summary>
    /// ToSpan
    /// </summary>
    [MethodImpl(AggressiveInlining)] public Span<byte> ToSpan(in bool littleendian = true)
        => V.ToArray(littleendian);
    #endregion
    #region Structure Convertions
    /// <summary>
    /// Convert I256 to Big-Integer Bytes
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static byte[] ToBigIntegerBytes(I256 value)
        => value.ToBigInteger().ToByteArray();
    /// <summary>
    /// Convert BigInteger to I256
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 ToI256(BigInteger value, bool calc_multiple = false)
        => new(Converts.Converts.FromBigInteger(UI256.ToBigIntUI256(value, calc_multiple), TypeSize), true);
    /// <summary>
    /// Convert Byte Array to I256 array
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256[] ToI256(byte[] bytes, bool islittleendian = true)
        => Converts.Converts.ToUI256(bytes, islittleendian).Select(ui =>
            new I256(ui.ToValues(true), true)).ToArray();
    /// <summary>
    /// Convert I256 array to Byte Array
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static byte[] FromI256(I256[] I256s, bool islittleendian = true)
        => Converts.Converts.FromUI256(I256s.Select(ui => ui.V).ToArray(), islittleendian);
    /// <summary>
    /// Convert BigInteger to Big-Integer I256 Representation
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static BigInteger ToBigIntI256(BigInteger value, bool calc_multiple = false)
        => ToI256(value, calc_multiple).ToBigInteger();
    /// <summary>
    /// Convert Integer32 to ConstructorBytes
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static byte[] ToConstructorBytes(in int value)
        => ToConstructorBytes((long)value);
    /// <summary>
    /// Convert Integer64 to ConstructorBytes
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static byte[] ToConstructorBytes(in long value)
        => Converts.Converts.FromBigInteger(UI256.ToBigIntUI256(value, false), TypeSize);
    /// <summary>
    /// Convert Int32 Array to ConstructorBytes
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static byte[] ToConstructorBytes(int[] value, bool islittleendian = true)
        => new I256(value, islittleendian).ToArray(true);
    /// <summary>
    /// Convert Int64 Array to ConstructorBytes
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static byte[] ToConstructorBytes(in long[] value, bool islittleendian = true)
        => new I256(value, islittleendian).ToArray(true);
    /// <summary>
    /// GetTypeCode
    /// </summary>
    [MethodImpl(AggressiveInlining)] public TypeCode GetTypeCode()
        => TypeCode.Object;
    /// <summary>
    /// ToBoolean
    /// </summary>
    [MethodImpl(AggressiveInlining)] public bool ToBoolean(IFormatProvider? provider)
        => !IsZero;
    /// <summary>
    /// ToByte
    /// </summary>
    [MethodImpl(AggressiveInlining)] public byte ToByte(IFormatProvider? provider)
        => (byte)this;
    /// <summary>
    /// ToChar
    /// </summary>
    [MethodImpl(AggressiveInlining)] public char ToChar(IFormatProvider? provider)
        => (char)this;
    /// <summary>
    /// ToDateTime
    /// </summary>
    [MethodImpl(AggressiveInlining)] public DateTime ToDateTime(IFormatProvider? provider)
        => throw new InvalidCastException();
    /// <summary>
    /// ToDecimal
    /// </summary>
    [MethodImpl(AggressiveInlining)] public decimal ToDecimal(IFormatProvider? provider)
        => (decimal)this;
    /// <summary>
    /// ToDouble
    /// </summary>
    [MethodImpl(AggressiveInlining)] public double ToDouble(IFormatProvider? provider)
        => (double)this;
    /// <summary>
    /// ToInt16
    /// </summary>
    [MethodImpl(AggressiveInlining)] public short ToInt16(IFormatProvider? provider)
        => (short)this;
    /// <summary>
    /// ToInt32
    /// </summary>
    [MethodImpl(AggressiveInlining)] public int ToInt32(IFormatProvider? provider)
        => (int)this;
    /// <summary>
    /// ToInt64
    /// </summary>
    [MethodImpl(AggressiveInlining)] public long ToInt64(IFormatProvider? provider)
        => (long)this;
    /// <summary>
    /// ToSByte
    /// </summary>
    [MethodImpl(AggressiveInlining)] public sbyte ToSByte(IFormatProvider? provider)
        => (sbyte)this;
    /// <summary>
    /// ToSingle
    /// </summary>
    [MethodImpl(AggressiveInlining)] public float ToSingle(IFormatProvider? provider)
        => (float)this;
    /// <summary>
    /// ToString
    /// </summary>
    [MethodImpl(AggressiveInlining)] public string ToString(IFormatProvider? provider)
        => ToString();
    /// <summary>
    /// The format switch accepts "D"/"d" for decimal via BigInteger, and "X"/"x" for upper- or
    /// lower-case hex built from the bytes reversed so the most significant byte comes first.
    /// "X:0"/"x:0" pass true as the third argument to ToHex. "B"/"b" and their ":0" forms produce
    /// binary from the little-endian bytes without reversal. Any other code returns an empty string
    /// instead of throwing.
    /// </summary>
    string IIntX<I256>.ToString(in string idx)
        => ToString(in idx);
    /// <summary>
    /// ToString
    /// </summary>
    [MethodImpl(AggressiveInlining)] public string ToString(in string idx)
        => idx switch
        {
            "D" or "d" => ToString(),
            "X" => Converts.Converts.ToHex(this.ToArray().Reverse().ToArray(), false, false),
            "x" => Converts.Converts.ToHex(this.ToArray().Reverse().ToArray(), true, false),
            "X:0" => Converts.Converts.ToHex(this.ToArray().Reverse().ToArray(), false, true),
            "x:0" => Converts.Converts.ToHex(this.ToArray().Reverse().ToArray(), true, true),
            "B" or "b" => Converts.Converts.ToDual(this.ToArray(), false),
            "B:0" or "b:0" => Converts.Converts.ToDual(this.ToArray(), true),
            _ => string.Empty
        };
    /// <summary>
    /// ToString
    /// </summary>
    [MethodImpl(AggressiveInlining)] public override string ToString()
        => ((BigInteger)this).ToString();
    /// <summary>
    /// ToType
    /// </summary>
    [MethodImpl(AggressiveInlining)] public object ToType(Type conversionType, IFormatProvider? provider)
    {
        // BigInteger is returned directly. Every other target goes through ToDecimal first, so
        // decimal's 96-bit mask and Checked test apply before Convert.ChangeType; a request for
        // int runs I256 to decimal to int.
        if (conversionType == typeof(BigInteger)) return (BigInteger)this;
        else return Convert.ChangeType(ToDecimal(provider), conversionType, provider);
    }
    /// <summary>
    /// ToUInt16
    /// </summary>
    [MethodImpl(AggressiveInlining)] public ushort ToUInt16(IFormatProvider? provider)
        => (ushort)this;
    /// <summary>
    /// ToUInt32
    /// </summary>
    [MethodImpl(AggressiveInlining)] public uint ToUInt32(IFormatProvider? provider)
        => (uint)this;
    /// <summary>
    /// ToUInt64
    /// </summary>
    [MethodImpl(AggressiveInlining)] public ulong ToUInt64(IFormatProvider? provider)
        => (ulong)this;
    #endregion
    #region Additional Functions
    /// <summary>
    /// Pow
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 Pow(I256 value, int exp)
        => new(Operations.Pow(value.V.ToValues(), exp, 8), true);
    /// <summary>
    /// PowUI32
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static uint[] PowUI32(uint[] value, int exp)
        => Operations.Pow(value, exp, 8);
    /// <summary>
    /// PowerOfTwo
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static int PowerOfTwoI32(in int exp)
        => Operations.PowerOfTwo(in exp);
    /// <summary>
    /// PowerOfTwo
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 PowerOfTwo(in int exp, out bool overflow)
        => new(Operations.PowerOfTwoUI256(exp, out overflow), true);
    /// <summary>
    /// PowerOfTwo
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static uint[] PowerOfTwoUI32(in int exp, out bool overflow)
        => Operations.PowerOfTwoUI256(exp, out overflow);
    /// <summary>
    /// Abs
    /// </summary>
    [MethodImpl(AggressiveInlining)] public I256 Abs()
        => Abs(this);
    /// <summary>
    /// Abs
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static I256 Abs(I256 value)
    {
        // MinValue has no positive counterpart and throws OverflowException. Division and
        // remainder call Abs only after excluding a MinValue divisor.
        if (value.Equals(MinValue))
            throw new OverflowException("Negating the minimum value of a twos complement number is invalid.");
        // Negative values are negated word-wise by NegateSigned; zero and positive values are
        // returned unchanged.
        if (value.Sign < 0)
            return new(Operations.NegateSigned(value.V.ToValues(), 8), true);
        else return value;
    }
    /// <summary>
    /// ITP
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static void ITP(ref I256 value)
    {
        // Under Checked, MaxValue throws here with ITP as the name, before the increment
        // operator's own test is reached.
        if (Checked && value == MaxValue) throw new ArgumentCheckedException(nameof(ITP));
        // With Checked off this is the wrapping increment, so MaxValue becomes MinValue.
        value++;
    }
    /// <summary>
    /// ITN
    /// </summary>
    [MethodImpl(AggressiveInlining)][SkipLocalsInit] public static void ITN(ref I256 value)
    {
        // Mirror of ITP: under Checked, MinValue throws with ITN as the name.
        if (Checked && value == MinValue) throw new ArgumentCheckedException(nameof(ITN));
        // With Checked off, MinValue wraps to MaxValue through the decrement operator.
        value--;
    }
    /// <summary>
    /// ToSpan
    /// </summary>
    Span<byte> IIntX<I256>.ToSpan(in bool littleendian)
        => ToSpan(in littleendian);
    /// <summary>
    /// ToArray
    /// </summary>
    byte[] IIntX<I256>.ToArray(in bool littleendian)
        => ToArray(in littleendian);
    /// <summary>
    /// ToValues
    /// </summary>
    uint[] IIntX<I256>.ToValues(in bool littleendian)
        => ToValues(in littleendian);
    /// <summary>
    /// CopyTo
    /// </summary>
    /// <param name="bytes"></param>
    /// <param name="littleendian"></param>
    void IIntX<I256>.CopyTo(Span<byte> bytes, in bool littleendian)
        => CopyTo(bytes, in littleendian);
    #endregion
}

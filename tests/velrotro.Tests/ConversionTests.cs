/*
 * Checks conversions of the six large integer types to and from text, bytes, 32-bit words, float,
 * decimal, other integer types and the pointer wrappers, with BigInteger as the reference. Most
 * tests run once per Kind name and reach members by reflection. Parameters declared with in look
 * like by-ref types to reflection, so lookups use MakeByRefType. Tests that switch Checked mode
 * reset it in finally blocks.
 */
using System.Globalization;
using System.Numerics;
using velrotro.DataTypes;
using velrotro.Exceptions;
using velrotro.Extentions;
using velrotro.Pointers;
using Xunit;

namespace velrotro.Tests;

[Collection("Checked")]
public class ConversionTests
{
    /// <summary>
    /// A negative value is moved up by 2^Bits to its two's complement pattern, and the short
    /// unsigned form is padded with zeros to Bits/8 bytes. For a 128-bit kind, -1 becomes sixteen
    /// 0xFF bytes and 0 becomes sixteen zeros.
    /// </summary>
    private static byte[] LittleEndianBytes(Kind kind, BigInteger value)
    {
        if (value < 0) value += BigInteger.One << kind.Bits;
        byte[] bytes = value.ToByteArray(isUnsigned: true);
        Array.Resize(ref bytes, kind.Bits / 8);
        return bytes;
    }

    private static BigInteger BigIntegerOf(Kind kind, byte[] bytes, bool littleendian) => kind.Name switch
    {
        "UI128" => (BigInteger)new UI128(bytes, littleendian),
        "I128" => (BigInteger)new I128(bytes, littleendian),
        "UI256" => (BigInteger)new UI256(bytes, littleendian),
        "I256" => (BigInteger)new I256(bytes, littleendian),
        "UI512" => (BigInteger)new UI512(bytes, littleendian),
        _ => (BigInteger)new I512(bytes, littleendian),
    };

    /// <summary>
    /// The span overloads are called directly because a ReadOnlySpan is a ref struct and cannot be
    /// boxed into the object array that Invoke takes.
    /// </summary>
    private static object ParseSpan(string name, ReadOnlySpan<char> text, NumberStyles style) => name switch
    {
        "UI128" => UI128.Parse(text, style),
        "I128" => I128.Parse(text, style),
        "UI256" => UI256.Parse(text, style),
        "I256" => I256.Parse(text, style),
        "UI512" => UI512.Parse(text, style),
        _ => I512.Parse(text, style),
    };

    [Theory]
    [MemberData(nameof(Kind.Names), MemberType = typeof(Kind))]
    public void TextRoundTripsThroughToStringAndParse(string name)
    {
        var kind = Kind.Of(name);
        var parse = kind.Type.GetMethod("Parse", new[] { typeof(string) });
        // After Invoke, TryParse's out value would sit in args[1].
        var tryParse = kind.Type.GetMethod("TryParse", new[] { typeof(string), kind.Type.MakeByRefType() });
        foreach (var x in kind.Samples())
        {
            object value = kind.From(x);
            // Default ToString must give BigInteger's decimal text, minus sign included.
            Assert.Equal(x.ToString(), value.ToString());
            Assert.Equal(x, kind.To(parse.Invoke(null, new object[] { x.ToString() })));
        }
        // A trailing letter must make TryParse return false rather than throw.
        var args = new object[] { "12a", null };
        Assert.False((bool)tryParse.Invoke(null, args));
    }

    [Theory]
    [MemberData(nameof(Kind.Names), MemberType = typeof(Kind))]
    public void HexTextParsesBackMostSignificantDigitFirst(string name)
    {
        var kind = Kind.Of(name);
        var parse = kind.Type.GetMethod("Parse", new[] { typeof(string), typeof(NumberStyles) });
        var toString = kind.Type.GetMethod("ToString", new[] { typeof(string).MakeByRefType() });
        // A 0x prefix is expected to select hex even under NumberStyles.None, so 0x1FF reads as
        // 511. The bare FF needs HexNumber.
        Assert.Equal((BigInteger)511, kind.To(parse.Invoke(null, new object[] { "0x1FF", NumberStyles.None })));
        Assert.Equal((BigInteger)255, kind.To(ParseSpan(name, "FF", NumberStyles.HexNumber)));
        var tryParse = kind.Type.GetMethod("TryParse", new[] { typeof(string), kind.Type.MakeByRefType() });
        Assert.False((bool)tryParse.Invoke(null, new object[] { "0x1G", null }));
        // The unsigned types print no sign digit: 255 is FF, not 0FF.
        if (!kind.Signed) Assert.Equal("FF", toString.Invoke(kind.From(255), new object[] { "X" }));
        foreach (var x in kind.Samples())
        {
            // Each sample's X text, including signed negatives, must parse back to the same value.
            var hex = toString.Invoke(kind.From(x), new object[] { "X" });
            Assert.Equal(x, kind.To(parse.Invoke(null, new object[] { hex, NumberStyles.HexNumber })));
        }
    }

    [Theory]
    [MemberData(nameof(Kind.Names), MemberType = typeof(Kind))]
    public void FloatAndDecimalKeepTheValueAndItsSign(string name)
    {
        var kind = Kind.Of(name);
        var values = kind.Signed ? new BigInteger[] { 300, -5, BigInteger.One << 100 } : new BigInteger[] { 300, BigInteger.One << 100 };
        foreach (var x in values)
            Assert.Equal((float)x, (float)kind.From(x));
        // 2^96 + 5 has bits beyond decimal's 96-bit integer part. The test expects them dropped,
        // giving 5, and -5 for the negated value.
        var beyondDecimal = (BigInteger.One << 96) + 5;
        Assert.Equal(5m, (decimal)kind.From(beyondDecimal));
        if (!kind.Signed) return;
        Assert.Equal(-5m, (decimal)kind.From(-beyondDecimal));
        // In checked mode, -5 must still convert to -5m without throwing.
        kind.SetChecked(true);
        try { Assert.Equal(-5m, (decimal)kind.From(-5)); }
        finally { kind.SetChecked(false); }
    }

    [Theory]
    [MemberData(nameof(Kind.Names), MemberType = typeof(Kind))]
    public void BytesAndWordsExportAndImportInBothOrders(string name)
    {
        var kind = Kind.Of(name);
        var toArray = kind.Type.GetMethod("ToArray", new[] { typeof(bool).MakeByRefType() });
        var toValues = kind.Type.GetMethod("ToValues", new[] { typeof(bool).MakeByRefType() });
        foreach (var x in kind.Samples())
        {
            object intx = kind.From(x);
            byte[] little = LittleEndianBytes(kind, x);
            byte[] big = little.Reverse().ToArray();
            Assert.Equal(little, (byte[])toArray.Invoke(intx, new object[] { true }));
            Assert.Equal(big, (byte[])toArray.Invoke(intx, new object[] { false }));
            // Word i comes from bytes 4i to 4i + 3 of the little-endian array, so word 0 is the
            // least significant. ToValues(false) must return the same words in reverse order.
            uint[] words = Enumerable.Range(0, kind.Bits / 32).Select(i => BitConverter.ToUInt32(little, 4 * i)).ToArray();
            Assert.Equal(words, (uint[])toValues.Invoke(intx, new object[] { true }));
            Assert.Equal(words.Reverse(), (uint[])toValues.Invoke(intx, new object[] { false }));
            // Both byte orders must rebuild the sample through the byte-array constructors.
            Assert.Equal(x, BigIntegerOf(kind, little, true));
            Assert.Equal(x, BigIntegerOf(kind, big, false));
        }
    }

    [Fact]
    public void WideningKeepsTheValueAndNarrowingWraps()
    {
        // x needs 201 bits. Narrowing to UI128 leaves 2^100 + 12345, and the path through I256 and
        // UI256 keeps all of x because it stays below 2^255.
        var x = (BigInteger.One << 200) + (BigInteger.One << 100) + 12345;
        UI512 wide = x;
        Assert.Equal(x & ((BigInteger.One << 128) - 1), (BigInteger)(UI128)wide);
        Assert.Equal(x, (BigInteger)(I512)(UI256)(I256)wide);
        Assert.Equal((BigInteger)12345, (BigInteger)(I128)(UI128)12345u);
        // The ulong conversion keeps the low 64 bits, which hold only 12345 here.
        Assert.Equal((ulong)(x & ulong.MaxValue), (ulong)wide);
        Assert.Equal(1e60, (double)(UI256)(BigInteger)1e60);
        // Widening a signed value must keep -7 negative in I256 and I512.
        Assert.Equal((BigInteger)(-7), (BigInteger)(I256)(I128)(-7));
        Assert.Equal((BigInteger)(-7), (BigInteger)(I512)(I128)(-7));
        Assert.Equal((BigInteger)(-7), (BigInteger)(I512)(I256)(-7));
        // Mixed-type addition must treat the I128 -1 as minus one, so 10 - 1 = 9.
        Assert.Equal((BigInteger)9, (BigInteger)((UI256)10u + (I128)(-1)));
        // Converting -1 to UI512 must fill every bit.
        Assert.Equal(UI512.MaxValue, (UI512)(I128)(-1));
    }

    [Fact]
    public void CheckedNarrowingKeepsNegativesInRangeAndThrowsOutside()
    {
        // For the signed kinds in checked mode, -5 must narrow to int, short and sbyte unchanged.
        // -2^40, below int.MinValue, must throw ArgumentCheckedException.
        foreach (var kind in Kind.All.Where(k => k.Signed))
        {
            kind.SetChecked(true);
            try
            {
                dynamic minusFive = kind.From(-5);
                Assert.Equal(-5, (int)minusFive);
                Assert.Equal((short)-5, (short)minusFive);
                Assert.Equal((sbyte)-5, (sbyte)minusFive);
                Assert.Throws<ArgumentCheckedException>(() => (object)(int)kind.From(-(BigInteger.One << 40)));
            }
            finally { kind.SetChecked(false); }
        }
    }

    [Fact]
    public void EqualityWithUlongComparesTheLowTwoWords()
    {
        // The value's low word is 2 and its next word is 1, so equality depends on both words. The
        // last assertion expects a set bit at 2^100 to make the values unequal.
        ulong value = 0x0000_0001_0000_0002UL;
        Assert.True(new UI128(value) == value);
        Assert.False(new UI128(value) == value + 1);
        Assert.True(new UI256(value) == value);
        Assert.False((new UI256(value) | (UI256)(BigInteger.One << 100)) == value);
    }

    [Fact]
    public void PointersHandTheValuesBackThroughTheirBytes()
    {
        var value = I256.MinValue + 12345;
        // The using block disposes the GcIPtr after it has handed back the value and the same
        // bytes as the value's own ToArray.
        using (var pinned = (GcIPtr<I256>)value)
        {
            I256 back = pinned;
            Assert.Equal(value, back);
            Assert.Equal(value.ToArray(), pinned.ToArray());
        }
        // The UsIPtr is disposed by hand so that ToArray can be called afterwards, where it must
        // throw ObjectDisposedException.
        var unmanaged = (UsIPtr<UI512>)UI512.MaxValue;
        UI512 copy = unmanaged;
        Assert.Equal(UI512.MaxValue, copy);
        unmanaged.Dispose();
        Assert.Throws<ObjectDisposedException>(() => unmanaged.ToArray());
    }

    [Fact]
    public void ConcatLaysArraysOutInArgumentOrder()
    {
        Assert.Equal(new[] { 1, 2, 3 }, ExtentionMethodes.ConcatUnmanaged(new[] { 1, 2 }, new[] { 3 }));
        Assert.Equal(new[] { UI128.One, UI128.Zero }, ExtentionMethodes.ConcatsStruct(new[] { UI128.One }, new[] { UI128.Zero }));
    }

    [Fact]
    public void SpanCopyTakesLargeCountsAndToUnmanagedCopiesTheManagedSize()
    {
        // 2^22 ints give SpanCopy a large count. The last int, -1, must arrive as uint.MaxValue,
        // the same 32 bits.
        var ints = new int[1 << 22];
        ints[^1] = -1;
        var words = new uint[ints.Length];
        ExtentionsSpan.SpanCopy<int, uint>(ints, 0, words, 0, ints.Length);
        Assert.Equal(uint.MaxValue, words[^1]);
        // true must become 1, and the two-byte char 0x0101 must become 0x101 with the upper bytes
        // zero.
        Assert.Equal(1, ExtentionConvert.ToUnmanaged<bool, int>(true));
        Assert.Equal(0x101u, ExtentionConvert.ToUnmanaged<char, uint>('\u0101'));
    }

    [Fact]
    public void InterfaceMembersForwardToTheType()
    {
        // Through the interface, 0x0102 exports little-endian as 2, 1. CopyTo in big-endian order
        // puts 1 at index 30 of 32 bytes. The hex text may carry leading zeros, so they are
        // trimmed before comparing with 102.
        IIntX<UI256> value = (UI256)0x0102u;
        Assert.Equal(new byte[] { 2, 1 }, value.ToArray(true)[..2]);
        Assert.Equal("102", value.ToString("X").TrimStart('0'));
        Span<byte> target = new byte[32];
        value.CopyTo(target, false);
        Assert.Equal(1, target[30]);
    }
}

using System.Numerics;
using velrotro.DataTypes;
using Xunit;

namespace velrotro.Tests;

/// <summary>
/// Each of the six types with its width, its signedness and its BigInteger conversions, so one
/// test body checks every type against BigInteger arithmetic wrapped to the width.
/// </summary>
public sealed record Kind(string Name, Type Type, int Bits, bool Signed, Func<BigInteger, dynamic> From, Func<dynamic, BigInteger> To)
{
    public static readonly Kind[] All =
    {
        new("UI128", typeof(UI128), 128, false, v => (UI128)v, d => (BigInteger)d),
        new("I128", typeof(I128), 128, true, v => (I128)v, d => (BigInteger)d),
        new("UI256", typeof(UI256), 256, false, v => (UI256)v, d => (BigInteger)d),
        new("I256", typeof(I256), 256, true, v => (I256)v, d => (BigInteger)d),
        new("UI512", typeof(UI512), 512, false, v => (UI512)v, d => (BigInteger)d),
        new("I512", typeof(I512), 512, true, v => (I512)v, d => (BigInteger)d),
    };

    public static TheoryData<string> Names()
    {
        var data = new TheoryData<string>();
        foreach (var kind in All) data.Add(kind.Name);
        return data;
    }

    public static Kind Of(string name) => All.Single(k => k.Name == name);

    public BigInteger Min => Signed ? -(BigInteger.One << (Bits - 1)) : 0;
    public BigInteger Max => (BigInteger.One << (Signed ? Bits - 1 : Bits)) - 1;

    public BigInteger Wrap(BigInteger value)
    {
        BigInteger modulus = BigInteger.One << Bits;
        value %= modulus;
        if (value < 0) value += modulus;
        return Signed && value > Max ? value - modulus : value;
    }

    /// <summary>
    /// Zero, one, the bounds, values that span several words and, for the signed types, negatives.
    /// </summary>
    public BigInteger[] Samples()
    {
        var samples = new List<BigInteger> { 0, 1, 2, 7, Max, Max - 1, Max / 3, (BigInteger.One << 64) + 5, (BigInteger.One << (Bits / 2)) - 1, BigInteger.Parse("123456789012345678901234567890") };
        if (Signed) samples.AddRange(new[] { Min, Min + 1, BigInteger.MinusOne, -7, -(BigInteger.One << 70) - 3, Min / 5 });
        return samples.ToArray();
    }

    public void SetChecked(bool on) => Type.GetProperty("Checked").SetValue(null, on);
}

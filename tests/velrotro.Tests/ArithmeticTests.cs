/*
 * Checks the six large integer types against BigInteger. Each theory takes a Kind by name, turns
 * its BigInteger samples into values of that type, and applies operators through dynamic, so one
 * test body serves all six types. Expected values come from BigInteger, passed through kind.Wrap
 * where a result can leave the range.
 */
using System.Numerics;
using velrotro.Exceptions;
using Xunit;

namespace velrotro.Tests;

/// <summary>
/// Every Checked test switches a static flag, so the tests that read it run one at a time.
/// </summary>
[Collection("Checked")]
public class ArithmeticTests
{
    /// <summary>
    /// Exceptions on either side become their type names, so an expected throw passes only when the
    /// type throws the same kind. For x / 0, both strings must read DivideByZeroException.
    /// </summary>
    private static void Same(Kind kind, string what, Func<BigInteger> expected, Func<dynamic> actual)
    {
        string want, got;
        try { want = expected().ToString(); } catch (Exception e) { want = e.GetType().Name; }
        try { got = kind.To(actual()).ToString(); } catch (Exception e) { got = e.GetType().Name; }
        Assert.True(want == got, $"{kind.Name} {what}: expected {want}, got {got}");
    }

    [Theory]
    [MemberData(nameof(Kind.Names), MemberType = typeof(Kind))]
    public void OperatorsMatchBigIntegerWrappedToTheWidth(string name)
    {
        var kind = Kind.Of(name);
        foreach (var x in kind.Samples())
        {
            // Because a is dynamic, the operators below bind at run time to the type behind kind.
            dynamic a = kind.From(x);
            Same(kind, $"~{x}", () => kind.Wrap(~x), () => ~a);
            Same(kind, $"-{x}", () => kind.Wrap(-x), () => -a);
            foreach (var y in kind.Samples())
            {
                dynamic b = kind.From(y);
                Same(kind, $"{x} + {y}", () => kind.Wrap(x + y), () => a + b);
                Same(kind, $"{x} - {y}", () => kind.Wrap(x - y), () => a - b);
                Same(kind, $"{x} * {y}", () => kind.Wrap(x * y), () => a * b);
                Same(kind, $"{x} / {y}", () => kind.Wrap(x / y), () => a / b);
                Same(kind, $"{x} % {y}", () => kind.Wrap(x % y), () => a % b);
                Same(kind, $"{x} & {y}", () => kind.Wrap(x & y), () => a & b);
                Same(kind, $"{x} | {y}", () => kind.Wrap(x | y), () => a | b);
                Same(kind, $"{x} ^ {y}", () => kind.Wrap(x ^ y), () => a ^ b);
                Assert.Equal(x < y, (bool)(a < b));
                Assert.Equal(x > y, (bool)(a > b));
                Assert.Equal(x == y, (bool)(a == b));
                // Only the sign of CompareTo is compared, not its size.
                Assert.Equal(x.CompareTo(y), Math.Sign(((IComparable)a).CompareTo((object)b)));
                // The uint overloads are tried only where the cast to uint leaves y unchanged.
                if (y >= 0 && y <= uint.MaxValue)
                {
                    Assert.Equal(x > y, (bool)(a > (uint)y));
                    Assert.Equal(x >= y, (bool)(a >= (uint)y));
                }
            }
        }
    }

    [Theory]
    [MemberData(nameof(Kind.Names), MemberType = typeof(Kind))]
    public void ShiftsMatchBigInteger(string name)
    {
        var kind = Kind.Of(name);
        // The signed types reduce the count modulo their width, so the counts stay below it; the
        // unsigned ones also shift past the whole width.
        int[] counts = kind.Signed ? new[] { 1, 31, 32, 33, 100, kind.Bits - 1 } : new[] { 1, 31, 32, 33, 100, kind.Bits - 1, kind.Bits + 3 };
        foreach (var x in kind.Samples())
            foreach (int s in counts)
            {
                dynamic a = kind.From(x);
                Same(kind, $"{x} >> {s}", () => kind.Wrap(x >> s), () => a >> s);
                Same(kind, $"{x} << {s}", () => kind.Wrap(x << s), () => a << s);
                // A negative right-shift count must act as a left shift by its magnitude.
                Same(kind, $"{x} >> -{s}", () => kind.Wrap(x << s), () => a >> -s);
            }
    }

    [Theory]
    [MemberData(nameof(Kind.Names), MemberType = typeof(Kind))]
    public void CheckedArithmeticThrowsOutsideTheRange(string name)
    {
        var kind = Kind.Of(name);
        // Checked mode is a static switch, so it is turned back off in finally for the later
        // tests.
        kind.SetChecked(true);
        try
        {
            foreach (var x in kind.Samples())
                foreach (var y in kind.Samples())
                {
                    dynamic a = kind.From(x), b = kind.From(y);
                    foreach (var (op, exact, act) in new (string, BigInteger, Func<dynamic>)[] { ("+", x + y, () => a + b), ("-", x - y, () => a - b), ("*", x * y, () => a * b) })
                    {
                        // An exact result outside Min to Max must throw ArgumentCheckedException,
                        // and one inside must come back unwrapped. The cast to object gives
                        // Assert.Throws a lambda with a static return type.
                        if (exact < kind.Min || exact > kind.Max)
                            Assert.Throws<ArgumentCheckedException>(() => (object)act());
                        else
                            Assert.True(exact == kind.To(act()), $"{kind.Name} {x} {op} {y}");
                    }
                }
        }
        finally { kind.SetChecked(false); }
    }

    [Theory]
    [MemberData(nameof(Kind.Names), MemberType = typeof(Kind))]
    public void DivisionByZeroThrows(string name)
    {
        var kind = Kind.Of(name);
        dynamic a = kind.From(kind.Max), zero = kind.From(0);
        Assert.Throws<DivideByZeroException>(() => (object)(a / zero));
        Assert.Throws<DivideByZeroException>(() => (object)(a % zero));
    }

    [Theory]
    [MemberData(nameof(Kind.Names), MemberType = typeof(Kind))]
    public void PowAndPowerOfTwo(string name)
    {
        var kind = Kind.Of(name);
        foreach (var x in kind.Samples())
            foreach (int e in new[] { 0, 1, 2, 3, 7 })
                Same(kind, $"{x} ^^ {e}", () => kind.Wrap(BigInteger.Pow(x, e)), () => kind.Type.GetMethod("Pow").Invoke(null, new object[] { kind.From(x), e }));

        // This overload's second parameter is the out overflow flag, which Invoke writes back into
        // args[1].
        var powerOfTwo = kind.Type.GetMethods().Single(m => m.Name == "PowerOfTwo" && m.GetParameters().Length == 2);
        // Bits - 2 fits even the signed kinds: 2^126 is below 2^127 for a 128-bit kind. The width
        // itself, 128 there, must set the flag.
        var args = new object[] { kind.Bits - 2, null };
        Assert.Equal(BigInteger.One << (kind.Bits - 2), kind.To(powerOfTwo.Invoke(null, args)));
        Assert.False((bool)args[1]);
        args = new object[] { kind.Bits, null };
        powerOfTwo.Invoke(null, args);
        Assert.True((bool)args[1]);
    }

    [Fact]
    public void AbsOfMinValueThrowsAndNegativesTurnPositive()
    {
        Assert.Equal(new BigInteger(5), (BigInteger)velrotro.DataTypes.I256.Abs(-5));
        // The magnitude of I128.MinValue, 2^127, is one past MaxValue, so Abs throws
        // OverflowException.
        Assert.Throws<OverflowException>(() => velrotro.DataTypes.I128.Abs(velrotro.DataTypes.I128.MinValue));
    }
}

/// <summary>
/// DisableParallelization keeps tests in other collections from running while Checked mode is on.
/// </summary>
[CollectionDefinition("Checked", DisableParallelization = true)]
public class CheckedCollection { }

/*
 * The members that all six large integer types share for formatting and byte or word export.
 * Each type implements them explicitly and forwards to its public methods of the same name.
 */
using System;

namespace velrotro.DataTypes
{
    /// <summary>
    /// Common surface of UI128, I128, UI256, I256, UI512 and I512.
    /// </summary>
    public interface IIntX<T>
        where T : struct
    {
        /// <summary>
        /// Formats the value with a format code such as "X" or "b".
        /// </summary>
        string ToString(in string idx);

        /// <summary>
        /// The value's bytes in the requested order.
        /// </summary>
        Span<byte> ToSpan(in bool littleendian);

        /// <summary>
        /// The value's bytes in the requested order, as an array.
        /// </summary>
        byte[] ToArray(in bool littleendian);

        /// <summary>
        /// The value's 32-bit words, least significant first when littleendian is true.
        /// </summary>
        uint[] ToValues(in bool littleendian);

        /// <summary>
        /// Writes the value's bytes in the requested order into bytes.
        /// </summary>
        void CopyTo(Span<byte> bytes, in bool littleendian);
    }
}

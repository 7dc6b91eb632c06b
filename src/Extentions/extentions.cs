/*
 * Joins arrays and reinterprets the raw bits of one value type as another. The concat methods sum
 * the input lengths and then copy each array in turn. The public SpanCopy overloads return early
 * on empty input and otherwise pick the little- or big-endian helper, which reads each element
 * through FromBytes. ExtentionConvert passes values through single-element arrays with
 * Buffer.BlockCopy, or through a pinned byte array.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using static velrotro.Converts.Converts;

namespace velrotro.Extentions
{
    public static class ExtentionMethodes
    {
        /// <summary>
        /// Inputs are laid out in argument order, so {1,2} and {3} give {1,2,3}; no arguments give
        /// an empty array.
        /// </summary>
        public static T[] ConcatUnmanaged<T>(params T[][] values)
            where T : unmanaged
        {
            T[] ret = new T[values.Sum(x => x.Length)];
            int offset = 0;
            for (int i = 0; i < values.Length; i++)
            {
                Array.Copy(values[i], 0, ret, offset, values[i].Length);
                // The offset moves past each copied array, so the next one lands right after it.
                offset += values[i].Length;
            }
            return ret;
        }

        /// <summary>
        /// Same algorithm as ConcatUnmanaged, but the struct constraint also admits structs that
        /// hold references.
        /// </summary>
        public static T[] ConcatsStruct<T>(params T[][] values)
            where T : struct
        {
            T[] ret = new T[values.Sum(x => x.Length)];
            int offset = 0;
            for (int i = 0; i < values.Length; i++)
            {
                Array.Copy(values[i], 0, ret, offset, values[i].Length);
                offset += values[i].Length;
            }
            return ret;
        }
    }

    internal static partial class ExtentionsSpan
    {
        /// <summary>
        /// Stages countsrc TSrc values as raw bytes, then reads TDest values back out. The
        /// destination count is truncated: three 4-byte ints give 12 bytes, which fill one 8-byte
        /// long and leave 4 bytes uncopied.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static unsafe void SpanCopy<TSrc, TDest>(this in ReadOnlySpan<TSrc> src, in int startsrc, in Span<TDest> dst, in int startdst, in int countsrc)
            where TSrc : unmanaged
            where TDest : unmanaged
        {
            int srcsize = sizeof(TSrc);
            int destsize = sizeof(TDest);

            int bytetotlen = countsrc * srcsize;
            int destcount = bytetotlen / destsize;

            // The buffer covers the whole byte range, so its size grows with countsrc. Up to 1024
            // bytes it lives on the stack; a larger range goes to the heap so it cannot overflow
            // the thread's stack.
            Span<byte> buffer = bytetotlen <= 1024 ? stackalloc byte[bytetotlen] : new byte[bytetotlen];

            SpanCopyLE<TSrc>(src, startsrc, buffer, 0, countsrc);
            ReadOnlySpan<byte> readonlyBuffer = buffer;
            SpanCopyLE<TDest>(readonlyBuffer, 0, dst, startdst, destcount);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static void SpanCopy<T>(this in ReadOnlySpan<T> src, in int startsrc, in Span<byte> dst, in int startdst, in int countsrc, in bool littleendian = true)
         where T : unmanaged
        {
            // Empty spans or a zero count return without copying anything or checking the start
            // offsets.
            if (src.Length == 0 || dst.Length == 0 || countsrc == 0)
            {
                return;
            }

            if (littleendian)
            {
                SpanCopyLE<T>(src, startsrc, dst, startdst, countsrc);
            }
            else
            {
                SpanCopyBE<T>(src, startsrc, dst, startdst, countsrc);
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static void SpanCopy<T>(this in ReadOnlySpan<byte> src, in int startsrc, in Span<T> dst, in int startdst, in int countdst, in bool littleendian = true)
         where T : unmanaged
        {
            if (src.Length == 0 || dst.Length == 0 || countdst == 0)
            {
                return;
            }

            if (littleendian)
            {
                SpanCopyLE<T>(src, startsrc, dst, startdst, countdst);
            }
            else
            {
                SpanCopyBE<T>(src, startsrc, dst, startdst, countdst);
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        private static unsafe void SpanCopyLE<T>(in ReadOnlySpan<byte> src, in int startsrc, in Span<T> dst, in int startdst, in int countdst)
         where T : unmanaged
        {
            int size = sizeof(T);
            // Element i starts at byte startsrc + i * sizeof(T); for a 4-byte T and startsrc 2,
            // element 1 starts at byte 6.
            for (int i = 0; i < countdst; i++)
            {
                dst[i + startdst] = FromBytes<T>(src, startsrc + i * size);
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        private static unsafe void SpanCopyBE<T>(in ReadOnlySpan<byte> src, in int startsrc, in Span<T> dst, in int startdst, in int countdst)
         where T : unmanaged
        {
            int size = sizeof(T);
            for (int i = 0; i < countdst; i++)
            {
                // Each element's bytes are reversed and the elements are stored in reverse order,
                // so the whole byte range ends up reversed. For two 4-byte elements over b0..b7,
                // dst gets b7 b6 b5 b4 and then b3 b2 b1 b0.
                dst[startdst + countdst - i - 1] = FromBytes<T>(src, startsrc + i * size, false);
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        private static unsafe void SpanCopyLE<T>(in ReadOnlySpan<T> src, in int startsrc, in Span<byte> dst, in int startdst, in int countsrc)
         where T : unmanaged
        {
            int size = sizeof(T);
            // Element i lands at byte startdst + i * sizeof(T) in the machine's byte order.
            for (int i = 0; i < countsrc; i++)
            {
                ToBytesLE<T>(src[startsrc + i]).CopyTo(dst.Slice(startdst + i * size, size));
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        private static unsafe void SpanCopyBE<T>(in ReadOnlySpan<T> src, in int startsrc, in Span<byte> dst, in int startdst, in int countsrc)
         where T : unmanaged
        {
            int size = sizeof(T);
            for (int i = 0; i < countsrc; i++)
            {
                // The last element comes first and each element's bytes are reversed, so the
                // whole byte range is reversed, the inverse of the byte-to-T SpanCopyBE above.
                ToBytesBE<T>(src[startsrc + countsrc - i - 1]).CopyTo(dst.Slice(startdst + i * size, size));
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        private static byte[] ToBytesBE<T>(in T @struct)
            where T : unmanaged
        {
            // Reverses the array returned by ToBytesLE in place.
            byte[] data = ToBytesLE<T>(@struct);
            Array.Reverse(data);
            return data;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        private static unsafe T FromBytes<T>(in ReadOnlySpan<byte> data, in int start, in bool littleendian = true) where T : unmanaged
        {
            // The stack copy lets big-endian input be reversed without touching the caller's span.
            byte* ptr = stackalloc byte[sizeof(T)];
            Span<byte> buffer = new(ptr, sizeof(T));
            // Slice throws if fewer than sizeof(T) bytes remain after start.
            data.Slice(start, sizeof(T)).CopyTo(buffer);
            if (!littleendian)
                buffer.Reverse();
            return *(T*)ptr;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        private static unsafe T FromBytes<T>(in byte[] data) where T : unmanaged
        {
            // Pinning holds the array in place while its first sizeof(T) bytes are read as a T.
            fixed (byte* d = data)
            {
                return *(T*)d;
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        private static unsafe T FromBytes<T>(in byte* ptr, in int offset) where T : unmanaged
        {
            // Reads a T at ptr plus offset bytes, with no bounds check.
            return *(T*)(ptr + offset);
        }
    }

    internal static class ExtentionConvert
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static TOUT ToUnmanaged<TIN, TOUT>(this TIN src)
            where TIN : struct
            where TOUT : unmanaged
        {
            // Buffer.BlockCopy accepts only arrays of primitive element types, so TIN must be
            // primitive. Its managed size is copied, so a bool is one byte and a char two, into an
            // array at least as long as a TOUT; the bytes are then read as a TOUT from its front,
            // and a wider TOUT gets zeros above them.
            byte[] data = new byte[Math.Max(Unsafe.SizeOf<TIN>(), Unsafe.SizeOf<TOUT>())];
            TIN[] buffer = new TIN[1];
            buffer[0] = src;
            Buffer.BlockCopy(buffer, 0, data, 0, Unsafe.SizeOf<TIN>());
            return FromBytes<TOUT>(data);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static TOUT[] ToUnmanaged<TIN, TOUT>(this TIN[] src)
            where TIN : struct
            where TOUT : unmanaged
        {
            // Converts element by element, so the output is as long as the input.
            TOUT[] target = new TOUT[src.Length];
            for (int i = 0; i < src.Length; i++)
            {
                target[i] = src[i].ToUnmanaged<TIN, TOUT>();
            }
            return target;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static unsafe TOUT ToManaged<TIN, TOUT>(this TIN src)
            where TIN : unmanaged
            where TOUT : struct
        {
            // Copies sizeof(TIN) bytes from a one-element TIN array into a one-element TOUT array,
            // so an int becomes the float with the same bit pattern.
            int size = sizeof(TIN);
            TOUT[] target = new TOUT[1];
            Buffer.BlockCopy(new TIN[] { src }, 0, target, 0, size);
            return target[0];
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static TOUT[] ToManaged<TIN, TOUT>(this TIN[] src)
            where TIN : unmanaged
            where TOUT : struct
        {
            // Converts element by element, so the output is as long as the input.
            TOUT[] target = new TOUT[src.Length];
            for (int i = 0; i < src.Length; i++)
            {
                target[i] = src[i].ToManaged<TIN, TOUT>();
            }
            return target;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        private static unsafe T FromBytes<T>(in byte[] data) where T : unmanaged
        {
            // Pins the array and reads its first bytes as a T, like the helper of the same name in
            // ExtentionsSpan.
            fixed (byte* d = data)
            {
                return *(T*)d;
            }
        }
    }
}

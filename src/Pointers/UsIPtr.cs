/*
 * Copies an array of primitive values or of the six large integer types into unmanaged memory,
 * the counterpart of GcIPtr, which pins the managed array instead. ToArray gives the raw bytes
 * held there in the machine's layout, which the types' byte-span constructors read back, and
 * Dispose frees the memory once; ToArray throws ObjectDisposedException after that.
 */
using System;
using System.Runtime.InteropServices;

namespace velrotro.Pointers
{
    public sealed unsafe class UsIPtr<T> : IDisposable
        where T : unmanaged
    {
        public bool IsDisposed { get; private set; }
        private readonly byte* pointer;
        private readonly int length;

        /// <summary>
        /// Allocates unmanaged memory for all the values and copies their bytes into it.
        /// </summary>
        public UsIPtr(T[] values)
        {
            length = values.Length * sizeof(T);
            pointer = (byte*)NativeMemory.Alloc((nuint)length);
            MemoryMarshal.AsBytes(values.AsSpan()).CopyTo(new Span<byte>(pointer, length));
        }

        /// <summary>
        /// A copy of the unmanaged bytes, sizeof(T) for each value in array order.
        /// </summary>
        public byte[] ToArray()
        {
            if (IsDisposed) throw new ObjectDisposedException(nameof(UsIPtr<T>));
            return new ReadOnlySpan<byte>(pointer, length).ToArray();
        }

        public void Dispose()
        {
            // The flag makes repeated calls return here, so the memory is freed at most once.
            if (IsDisposed) return;
            IsDisposed = true;
            NativeMemory.Free(pointer);
        }
    }
}

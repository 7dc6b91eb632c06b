/*
 * Pins an array of primitive values or of the six large integer types, hands out its unmanaged
 * address and unpins it on disposal. The constructor checks the element type and records its
 * marshalled size. NewInit pins an array and releases any earlier pin first. Ptr and the implicit
 * nint conversion give the address, ToValues gives a copy, ToArray its raw bytes, and all four
 * throw ObjectDisposedException once disposed.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace velrotro.Pointers
{
    public sealed class GcIPtr<T> : IDisposable
        where T : struct
    {
        public nint Ptr => this;
        public int TypeSize { get; private set; }

        public bool IsDisposed { get; private set; }
        internal GCHandle PinnedArray { get; private set; }
        public T[] Target => PinnedArray.Target switch
        {
            null => throw new ArgumentNullException(nameof(PinnedArray)),
            _ => (T[])PinnedArray.Target
        };

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public GcIPtr()
        {
            // The large integer types pass although they are not primitive, while any other
            // non-primitive struct, such as decimal, throws NotImplementedException; for int the
            // size is 4.
            if (typeof(T) == typeof(DataTypes.UI128)) TypeSize = Marshal.SizeOf(typeof(T));
            else if (typeof(T) == typeof(DataTypes.I128)) TypeSize = Marshal.SizeOf(typeof(T));

            else if (typeof(T) == typeof(DataTypes.UI256)) TypeSize = Marshal.SizeOf(typeof(T));
            else if (typeof(T) == typeof(DataTypes.I256)) TypeSize = Marshal.SizeOf(typeof(T));

            else if (typeof(T) == typeof(DataTypes.UI512)) TypeSize = Marshal.SizeOf(typeof(T));
            else if (typeof(T) == typeof(DataTypes.I512)) TypeSize = Marshal.SizeOf(typeof(T));

            else if (!typeof(T).IsPrimitive) throw new NotImplementedException(nameof(GcIPtr<T>));

            TypeSize = Marshal.SizeOf(typeof(T));
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public GcIPtr(T[] pinned_array) : this() => NewInit(pinned_array);

        /// <summary>
        /// Initialize a GC pointer to a fixed array
        /// </summary>
        public void NewInit(T[] pinned_array)
        {
            // Passing true skips the null Target check, because nothing is pinned yet.
            AssertGcIPtr(true);
            // Frees any earlier pin so that re-initialising does not leave it pinned; on a new
            // instance only the flag changes, and the next line resets it.
            Dispose();
            IsDisposed = false;
            PinnedArray = GCHandle.Alloc(pinned_array, GCHandleType.Pinned);
        }

        public T[] ToValues()
        {
            AssertGcIPtr(false);
            // LINQ ToArray copies, so edits to the result leave the pinned array unchanged.
            return PinnedArray.Target is null ? Array.Empty<T>() : ((T[])PinnedArray.Target).ToArray();
        }

        /// <summary>
        /// A copy of the pinned array's raw bytes, TypeSize for each element in array order.
        /// </summary>
        public byte[] ToArray()
        {
            AssertGcIPtr(false);
            byte[] bytes = new byte[Target.Length * TypeSize];
            Marshal.Copy(Ptr, bytes, 0, bytes.Length);
            return bytes;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static implicit operator nint(GcIPtr<T> value) => value.IsDisposed
                ? throw new ObjectDisposedException(nameof(GcIPtr<T>))
                : value.PinnedArray.AddrOfPinnedObject();

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void Dispose()
        {
            // The flag makes repeated calls return here, so the handle is freed at most once.
            if (IsDisposed) return;
            IsDisposed = true;

            if (PinnedArray.IsAllocated) PinnedArray.Free();
        }

        //PRIVATE
        private void AssertGcIPtr(bool onlyDisposal)
        {
            if (IsDisposed) throw new ObjectDisposedException(nameof(GcIPtr<T>));
            if (onlyDisposal) return;

            if (PinnedArray.Target is null) throw new ArgumentNullException(null, nameof(PinnedArray));
        }
    }
}

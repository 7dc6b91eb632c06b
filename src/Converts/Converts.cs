/*
 * Converts raw byte arrays into hexadecimal, binary and decimal text, and moves values between
 * byte arrays and the UI128, UI256 and UI512 types, uint words and other unmanaged structs in a
 * chosen byte order. The text forms can drop leading zeros. Hex reads bytes in array order, binary
 * treats the last byte as most significant, and decimal treats the first byte as most significant,
 * using repeated long division by 10 in ChangeBase. The array converters size each element with
 * Marshal.SizeOf and walk the buffer in fixed-size chunks, reversing bytes inside a chunk for
 * big-endian input. The pointer helpers at the end reinterpret memory directly in the machine's
 * byte order and do no bounds checks, so callers must supply enough bytes.
 */
using velrotro.DataTypes;
using System.Buffers.Binary;
using System.Collections;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

using velrotro.Extentions;


namespace velrotro.Converts
{
    internal partial class Converts
    {
        /******************************** API PUBLIC DATA TO HEX ************************************/


        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static string ToHex(byte[] data, bool lower, bool withzeros = false)
        {
            // Builds the text from Convert.ToHexString, two characters per byte in array order,
            // and when zeros are not wanted trims them in whole bytes: for "000A1B" the scan stops
            // with index 4, one past the 'A', stepping back gives 3, rounding down to even gives
            // 2, and the result is "0A1B".
            string buff;

            if (lower) buff = Convert.ToHexString(data).ToLower();

            else buff = Convert.ToHexString(data).ToUpper();

            // Full-width output keeps every byte, leading zero bytes included.
            if (withzeros) return buff;


            // The post-increment also moves index past the first non-'0' character, so the loop
            // leaves index one beyond it; an all-zero string leaves it at Length.
            int index = 0;

            while (index < buff.Length && buff[index++].Equals('0')) ;

            // Steps back onto the first non-zero character; for "0000" index becomes 3.
            index--;

            // Rounds down to an even position so a byte's leading zero nibble is kept; "0000"
            // yields "00", and empty input gives -2, which Skip treats as zero, returning an empty
            // string.
            if (index % 2 != 0) index--;


            // Skip over a string yields chars, which Join concatenates back into a string.
            return String.Join(String.Empty, buff.Skip(index));
        }



        /********************************** API PUBLIC DATA TO DUAL **************************************/

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static string ToDual(byte[] data,bool withzeros = false)
        {

            // BitArray numbers bits from the least significant bit of data[0] upward; ToBitString
            // reverses them, so the text reads data as a little-endian number, most significant
            // bit first.
            BitArray bit = new BitArray(data);

            if (bit != null) return ToBitString(bit,withzeros);

            return string.Empty;

        }





        /************************************** API PUBLIC LE-BE to DECIMAL ************************************/


        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static string ToDecimalString(byte[] data, bool withzeros = false)
        {

            // ChangeBase returns one digit value (0 to 9) per element, most significant first,
            // with data[0] as the most significant base-256 digit; e.g. {0x01, 0x00} gives
            // {2, 5, 6}.
            byte[] digits = ChangeBase(data, 256, 10);

            // The post-increment leaves offset one past the first non-zero digit, hence
            // Skip(offset - 1) below; ChangeBase yields a leading zero only for a zero value, and
            // then its single 0 becomes "0".
            int offset = 0;

            while (offset < digits.Length && digits[offset++] == 0) ;

            // Joining the byte values writes each digit through its ToString, giving the decimal
            // text.
            if (!withzeros) return String.Join(String.Empty, digits.Skip(offset-1));

            // 39 is the digit count of 2^128 - 1, so values up to 128 bits come out at a fixed
            // width; PadLeft never truncates, so longer results keep all their digits.
            return String.Join(String.Empty, digits).PadLeft(39, '0');
        }





        /******************************** API PRIVATE HELPER TO CHANGE BASE*******************************/


        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        private static byte[] ChangeBase(in byte[] data, in int startbase, in int targetbase)
        {
            // Converts a big-endian digit array in startbase to targetbase digits by repeated long
            // division: each pass divides the whole number in place on a copy, pushes the
            // remainder, and stops after a pass whose quotient is all zero. The capacity only
            // estimates the digit count (about 2.41 digits per byte for 256 to 10); the stack
            // grows if needed.
            Stack<byte> digits = new Stack<byte>(Convert.ToInt32(data.Length * Math.Log(startbase) / Math.Log(targetbase)) + 1);

            byte remainder;

            // quotientNonZero records whether any quotient digit is still non-zero; at least one
            // pass always runs, so zero or empty input yields the single digit 0.
            bool quotientNonZero = true;

            // The copy keeps the caller's array unchanged while each pass overwrites it with the
            // quotient.
            byte[] dataDst = data.ToArray();

            while(quotientNonZero)
            {

                // The remainder carries from one digit to the next within a pass.
                remainder = 0;

                quotientNonZero = false;

                for(int i = 0; i < dataDst.Length; ++i)
                {
                    // Since remainder < targetbase, the quotient of startbase * remainder + digit by
                    // targetbase stays below startbase, so with startbase 256 it fits a byte and
                    // Convert.ToByte does not throw; the largest case, 256 * 9 + 255 = 2559, gives
                    // 255.
                    byte nextRemainder = (byte)((startbase * remainder + dataDst[i]) % targetbase);

                    dataDst[i] = Convert.ToByte((startbase * remainder + dataDst[i]) / targetbase);

                    remainder = nextRemainder;

                    if (dataDst[i] > 0) quotientNonZero = true;
                }


                // The last remainder of a pass is the next digit, least significant first; for {1,
                // 0} (256), pass one leaves {0, 25} and pushes 6, pass two leaves {0, 2} and
                // pushes 5, and pass three leaves {0, 0} and pushes 2.
                digits.Push(remainder);

            }

            // Stack.ToArray lists items in pop order, so digits come out most significant first,
            // {2, 5, 6} in that trace.
            return digits.ToArray();

        }




        /******************************** API PRIVATE HELPER TO CHANGE BASE END*******************************/




        /******************************** PRIVATE HELPER TO FORMAT DATA *******************************/

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        private static string ToBitString(in BitArray bits, bool withzeros = false)
        {

            // Writes bit 0 first and then reverses, so the highest-index bit leads the string; the
            // bits of {0x05} produce "00000101", and trimming gives "101".
            var sb = new StringBuilder();


            for (var i = 0; i < bits.Count; i++) sb.Append(bits[i] ? '1' : '0');


            if (withzeros) return String.Join(String.Empty, sb.ToString().Reverse());




            // The scan stops one past the first '1', so Skip(offset - 1) keeps that '1'; an
            // all-zero input keeps only its last '0', and an empty one returns an empty string.
            int offset = 0;

            char[] charBuff = sb.ToString().Reverse().ToArray();

            while (offset < charBuff.Length && charBuff[offset++] == '0') ;

            return String.Join(String.Empty, charBuff.Skip(offset-1));//Attention -1 required !!!

        }





        /// <summary>
        /// Returns exactly typesize bytes in BigInteger's little-endian layout: shorter results are
        /// zero-padded at the high end, and longer ones lose their high bytes. For 255, ToByteArray
        /// gives {0xFF, 0x00} including the sign byte, and with typesize 16 the result is 0xFF
        /// followed by 15 zeros.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        internal static byte[] FromBigInteger(BigInteger value, int typesize)
        {
            byte[] result = new byte[typesize];

            byte[] data = value.ToByteArray();

            int min = (data.Length > typesize) ? typesize : data.Length;

            Array.Copy(data, result, min);

            return result;
        }


        /******************************** PRIVATE HELPER TO FORMAT DATA END *******************************/



        /******************************** ENDIAN FUNCS ************************************/

        /********************* API PUBLIC BYTES TO TYPE *******************/

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI128[] ToUI128(in byte[] bytes, bool islittleendian = true)
        {
            // Picks the chunk reader by byte order; the length must be a whole multiple of the
            // UI128 size, and elements keep their array order either way.
            return islittleendian ? ToUI128ToLE(in bytes) : ToUI128ToBE(in bytes);
        }

        /// <summary>
        /// Inverse of ToUI128: each element is written in the chosen byte order, and the chunks are
        /// laid out in array order.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static byte[] FromUI128(in UI128[] ui128s, bool islittleendian = true)
        {
            return islittleendian ? FromUI128ToLE(in ui128s) : FromUI128ToBE(in ui128s);
        }



        /// <summary>
        /// Fills one buffer sized for all elements, copying size bytes from each element's
        /// little-endian ToArray result into consecutive slots; empty input yields an empty array.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        static byte[] FromUI128ToLE(in UI128[] ui128s)
        {
            int size = Marshal.SizeOf(typeof(UI128));

            byte[] buff = new byte[size * ui128s.Length];   

            int i = 0;

            int offset = 0;


            while(i < ui128s.Length)
            {
                // The ref local aliases the array element, so the struct is not copied into a
                // local before ToArray runs.
                ref UI128 ui128 = ref ui128s[i];

                Array.Copy(ui128.ToArray(true), 0, buff, offset, size);

                i++;

                offset += size;
            }

            return buff;
        }


        /// <summary>
        /// Splits the input into size-byte chunks and builds one UI128 per chunk; if size were 16,
        /// 32 bytes would give two elements and 20 bytes would throw before anything is built.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        static UI128[] ToUI128ToLE(in byte[] bytes)
        {
            int size = Marshal.SizeOf(typeof(UI128));

            // Empty input passes this check, since 0 % size is 0, and returns an empty array.
            if (bytes.Length % size != 0)
                throw new ArgumentOutOfRangeException("bytes");


            UI128[] ui128s = new UI128[bytes.Length / size];

            int i = 0;

            int offset = 0;

            while(i < ui128s.Length)
            {
                // Skip and Take enumerate again from the array start for each chunk; the copied
                // chunk goes to the constructor with the little-endian flag.
                ui128s[i] = new UI128(bytes.Skip(offset).Take(size).ToArray(), true);

                i++;

                offset += size;
            }


            return ui128s;
        }




        /// <summary>
        /// Same layout as FromUI128ToLE, but each element gives its big-endian bytes; only the
        /// bytes inside each element flip, not the element order.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        static byte[] FromUI128ToBE(in UI128[] ui128s)
        {
            int size = Marshal.SizeOf(typeof(UI128));

            byte[] buff = new byte[size * ui128s.Length];

            int i = 0;

            int offset = 0;


            while (i < ui128s.Length)
            {
                ref UI128 ui128 = ref ui128s[i];

                Array.Copy(ui128.ToArray(false), 0, buff, offset, size);

                i++;

                offset += size;
            }

            return buff;
        }


        /// <summary>
        /// Reverses each big-endian chunk into little-endian order and then calls the same
        /// little-endian constructor that ToUI128ToLE uses.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        static UI128[] ToUI128ToBE(in byte[] bytes)
        {
            int size = Marshal.SizeOf(typeof(UI128));

            if (bytes.Length % size != 0)
                throw new ArgumentOutOfRangeException("bytes");


            UI128[] ui128s = new UI128[bytes.Length / size];

            int i = 0;

            int offset = 0;

            while (i < ui128s.Length)
            {
                ui128s[i] = new UI128(bytes.Skip(offset).Take(size).Reverse().ToArray(),true);

                i++;

                offset += size;
            }


            return ui128s;
        }






        //UI256
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI256[] ToUI256(in byte[] bytes, bool islittleendian = true)
        {
            // Same dispatch as ToUI128, with chunks sized by Marshal.SizeOf of UI256.
            return islittleendian ? ToUI256ToLE(in bytes) : ToUI256ToBE(in bytes);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static byte[] FromUI256(in UI256[] ui256s, bool islittleendian = true)
        {
            return islittleendian ? FromUI256ToLE(in ui256s) : FromUI256ToBE(in ui256s);
        }



        /// <summary>
        /// Mirrors FromUI128ToLE for UI256 elements.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        static byte[] FromUI256ToLE(in UI256[] ui256s)
        {
            int size = Marshal.SizeOf(typeof(UI256));

            byte[] buff = new byte[size * ui256s.Length];

            int i = 0;

            int offset = 0;


            while (i < ui256s.Length)
            {
                ref UI256 ui256 = ref ui256s[i];

                Array.Copy(ui256.ToArray(true), 0, buff, offset, size);

                i++;

                offset += size;
            }

            return buff;
        }


        /// <summary>
        /// Mirrors ToUI128ToLE, including the multiple-of-size check.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        static UI256[] ToUI256ToLE(in byte[] bytes)
        {
            int size = Marshal.SizeOf(typeof(UI256));

            if (bytes.Length % size != 0)
                throw new ArgumentOutOfRangeException("bytes");


            UI256[] ui256s = new UI256[bytes.Length / size];

            int i = 0;

            int offset = 0;

            while (i < ui256s.Length)
            {
                ui256s[i] = new UI256(bytes.Skip(offset).Take(size).ToArray(), true);

                i++;

                offset += size;
            }


            return ui256s;
        }




        /// <summary>
        /// Mirrors FromUI128ToBE: the bytes flip per element, and elements keep array order.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        static byte[] FromUI256ToBE(in UI256[] ui256s)
        {
            int size = Marshal.SizeOf(typeof(UI256));

            byte[] buff = new byte[size * ui256s.Length];

            int i = 0;

            int offset = 0;


            while (i < ui256s.Length)
            {
                ref UI256 ui256 = ref ui256s[i];

                Array.Copy(ui256.ToArray(false), 0, buff, offset, size);

                i++;

                offset += size;
            }

            return buff;
        }


        /// <summary>
        /// Reverses each chunk and builds it with the little-endian flag, as ToUI128ToBE does.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        static UI256[] ToUI256ToBE(in byte[] bytes)
        {
            int size = Marshal.SizeOf(typeof(UI256));

            if (bytes.Length % size != 0)
                throw new ArgumentOutOfRangeException("bytes");


            UI256[] ui256s = new UI256[bytes.Length / size];

            int i = 0;

            int offset = 0;

            while (i < ui256s.Length)
            {
                ui256s[i] = new UI256(bytes.Skip(offset).Take(size).Reverse().ToArray(), true);

                i++;

                offset += size;
            }


            return ui256s;
        }




        /// <summary>
        /// Allocates exactly countdst words and lets the SpanCopy extension fill them from byte
        /// start of src in the requested order; countdst, not the length of src, fixes the result
        /// length.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static uint[] ToUI32s(in ReadOnlySpan<byte> src,in int start,in int countdst,in bool littleendian = true)
        {
            uint[] dst = new uint[countdst];

            src.SpanCopy(in start, dst.AsSpan(), 0, in countdst, in littleendian);

            return dst;
        }

        /// <summary>
        /// Each ulong is 8 bytes, or two 4-byte words, so countsrc ulongs need countsrc * 8 / 4
        /// words; 3 ulongs give a 6-word array.
        /// </summary>
        public static uint[] ToUI32s(in ReadOnlySpan<ulong> src, in int start, in int countsrc)
        {
            uint[] dst = new uint[countsrc * 8 / 4];

            src.SpanCopy(in start, dst.AsSpan(), 0, in countsrc);

            return dst;
        }




        /// <summary>
        /// Reads one word from the four bytes at offset; Slice passes the rest of the span, and
        /// BinaryPrimitives throws ArgumentOutOfRangeException if fewer than four bytes remain.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static uint ToUI32(in ReadOnlySpan<byte> values, in int offset, in bool littleendian = true)
        {
            return littleendian ? ToUI32_LE(in values, in offset) : ToUI32_BE(in values, in offset);
        }



        /// <summary>
        /// Allocates four bytes per source word and lets SpanCopy write countsrc words from index
        /// start in the chosen byte order.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static byte[] FromUI32(in ReadOnlySpan<uint> src, in int start, in int countsrc, in bool littleendian = true)
        {
            byte[] dst = new byte[4 * countsrc];

            src.SpanCopy(in start,dst.AsSpan(),0, countsrc, in littleendian);

            return dst;

        }




        /// <summary>
        /// Single-word form giving the four bytes of number in the chosen order.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static byte[] FromUI32(in uint number,in bool littleendian = true)
        {
            return littleendian ? ToBytesLE(in number) : ToBytesBE(in number);
        }


        /// <summary>
        /// Turns the two words at offset into eight bytes through FromUI32 with the little-endian
        /// flag, then reads them back as one ulong in the machine's byte order through FromBytes.
        /// </summary>
        public static ulong FromUI32ToUI64(in ReadOnlySpan<uint> src,in int offset)
        {
            byte[] buff = FromUI32(src, offset, 2, true);

            return FromBytes<ulong>(in buff);
        }


        /// <summary>
        /// The word count comes from the whole span length, not from what follows offset, and
        /// trailing bytes beyond a multiple of four are dropped; 10 bytes at offset 0 give words
        /// from bytes 0-3 and 4-7.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        static uint[] ToUI32s_LE(in ReadOnlySpan<byte> values,in int offset)
        {
            const int size = 4;

            int count = values.Length / size;

            uint[] uints = new uint[count];

            int i = 0;

            int _offset = 0;

            while (i < count)
            {
                uints[i] = BinaryPrimitives.ReadUInt32LittleEndian(values.Slice(offset + _offset, values.Length - offset - _offset));

                i++;

                _offset += size;
            }

            return uints;
        }
        /// <summary>
        /// Walks the four-byte groups from the last back to the first, reading each as big-endian,
        /// so word 0 comes from the end; bytes 00 00 00 01 00 00 00 02 give {2, 1}. For an empty
        /// span the loop never runs and an empty array returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        static uint[] ToUI32s_BE(in ReadOnlySpan<byte> values, in int offset)
        {
            const int size = 4;

            int count = values.Length / size;

            uint[] uints = new uint[count];

            int i = 0;

            int _offset = (count - 1) * 4;

            while (i < count)
            {
                uints[i] = BinaryPrimitives.ReadUInt32BigEndian(values.Slice(offset + _offset, values.Length - offset - _offset));

                i++;

                _offset -= 4;
            }

            return uints;
        }


        /// <summary>
        /// The slice only moves the start; BinaryPrimitives uses its first four bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        static uint ToUI32_LE(in ReadOnlySpan<byte> values,in int offset)
        {
            return BinaryPrimitives.ReadUInt32LittleEndian(values.Slice(offset, values.Length - offset));
        }
        /// <summary>
        /// Big-endian counterpart of the reader above.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        static uint ToUI32_BE(in ReadOnlySpan<byte> values, in int offset)
        {
            return BinaryPrimitives.ReadUInt32BigEndian(values.Slice(offset, values.Length - offset));
        }
        /// <summary>
        /// Reads the first four bytes; a shorter span makes BinaryPrimitives throw.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        static uint ToUI32_LE(in ReadOnlySpan<byte> values)
        {
            return BinaryPrimitives.ReadUInt32LittleEndian(values);
        }
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        static uint ToUI32_BE(in ReadOnlySpan<byte> values)
        {
            return BinaryPrimitives.ReadUInt32BigEndian(values);
        }




        /// <summary>
        /// Forwards a single word to ToBytesLE.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        static byte[] FromUI32ToLE(in uint number)
        {
            return ToBytesLE(in number);
        }
        /// <summary>
        /// Forwards a single word to ToBytesBE.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        static byte[] FromUI32ToBE(in uint number)
        {
            return ToBytesBE(in number);
        }
        /// <summary>
        /// Writes count words from numbers[start] onward, each as its four ToBytesLE bytes, into
        /// consecutive slots in word order.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        static byte[] FromUI32ToLE(in uint[] numbers,in int start,in int count)
        {
            const int size = 4;

            byte[] buffer = new byte[count * size];

            int i = 0;

            int offset = 0;

            while (i < count)
            {
                Array.Copy(ToBytesLE(in numbers[start + i]), 0, buffer, offset, size);

                ++i;

                offset += size;
            }
            

            return buffer;
        }

        /// <summary>
        /// Fills the buffer from its last slot backward while each word is written big-endian, so
        /// the buffer is the big-endian form of a multi-word value whose first word is least
        /// significant; {1, 2} gives 00 00 00 02 00 00 00 01, the input ToUI32s_BE maps back to {1,
        /// 2}.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        static byte[] FromUI32ToBE(in uint[] numbers,in int start,in int count)
        {
            const int size = 4;

            byte[] buffer = new byte[count * size];

            int i = 0;

            // Starts at the last four-byte slot; with count 0 this is -4, but the loop does not
            // run and an empty array returns.
            int offset = (size * (count - 1));

            while (i < count)
            {
                Array.Copy(ToBytesBE(in numbers[start + i]), 0, buffer, offset, size);

                ++i;

                offset -= size;
            }


            return buffer;
        }



        /// <summary>
        /// Span form of the array version, writing each word with BinaryPrimitives straight into a
        /// slice of the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        static byte[] FromUI32ToLE(in ReadOnlySpan<uint> numbers, in int start,in int count)
        {
            const int size = 4;

            byte[] buffer = new byte[count * size];

            int i = 0;

            int offset = 0;


            while (i < count)
            {
                BinaryPrimitives.WriteUInt32LittleEndian(buffer.AsSpan().Slice(offset, size), numbers[start + i]);

                ++i;

                offset += size;
            }


            return buffer;
        }

        /// <summary>
        /// Gives the same layout as the array-based FromUI32ToBE but walks forward through the
        /// buffer and backward through the words, taking numbers[start + count - 1] first.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        static byte[] FromUI32ToBE(in ReadOnlySpan<uint> numbers, in int start, in int count)
        {
            const int size = 4;

            byte[] buffer = new byte[count * size];

            int i = 0;

            int offset = 0;

            while (i < count)
            {
                BinaryPrimitives.WriteUInt32BigEndian(buffer.AsSpan().Slice(offset, size), numbers[start + count - i - 1]);

                ++i;

                offset += size;
            }


            return buffer;
        }














        //UI512
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static UI512[] ToUI512(in byte[] bytes, bool islittleendian = true)
        {
            // Same dispatch as ToUI128, with chunks sized by Marshal.SizeOf of UI512.
            return islittleendian ? ToUI512ToLE(in bytes) : ToUI512ToBE(in bytes);
        }

        /// <summary>
        /// Writes each UI512 in the chosen order into one contiguous array.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static byte[] FromUI512(in UI512[] ui512s, bool islittleendian = true)
        {
            return islittleendian ? FromUI512ToLE(in ui512s) : FromUI512ToBE(in ui512s);
        }



        /// <summary>
        /// Mirrors FromUI128ToLE for UI512 elements.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        static byte[] FromUI512ToLE(in UI512[] ui512s)
        {
            int size = Marshal.SizeOf(typeof(UI512));

            byte[] buff = new byte[size * ui512s.Length];

            int i = 0;

            int offset = 0;


            while (i < ui512s.Length)
            {
                ref UI512 ui512 = ref ui512s[i];

                Array.Copy(ui512.ToArray(true), 0, buff, offset, size);

                i++;

                offset += size;
            }

            return buff;
        }


        /// <summary>
        /// Mirrors ToUI128ToLE, throwing when the length is not a multiple of the UI512 size.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        static UI512[] ToUI512ToLE(in byte[] bytes)
        {
            int size = Marshal.SizeOf(typeof(UI512));

            if (bytes.Length % size != 0)
                throw new ArgumentOutOfRangeException("bytes");


            UI512[] ui512s = new UI512[bytes.Length / size];

            int i = 0;

            int offset = 0;

            while (i < ui512s.Length)
            {
                ui512s[i] = new UI512(bytes.Skip(offset).Take(size).ToArray(), true);

                i++;

                offset += size;
            }


            return ui512s;
        }




        /// <summary>
        /// Mirrors FromUI128ToBE: bytes flip per element only.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        static byte[] FromUI512ToBE(in UI512[] ui512s)
        {
            int size = Marshal.SizeOf(typeof(UI512));

            byte[] buff = new byte[size * ui512s.Length];

            int i = 0;

            int offset = 0;


            while (i < ui512s.Length)
            {
                ref UI512 ui512 = ref ui512s[i];

                Array.Copy(ui512.ToArray(false), 0, buff, offset, size);

                i++;

                offset += size;
            }

            return buff;
        }


        /// <summary>
        /// Reverses each chunk and builds it with the little-endian flag, as the smaller types do.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        static UI512[] ToUI512ToBE(in byte[] bytes)
        {
            int size = Marshal.SizeOf(typeof(UI512));

            if (bytes.Length % size != 0)
                throw new ArgumentOutOfRangeException("bytes");


            UI512[] ui512s = new UI512[bytes.Length / size];

            int i = 0;

            int offset = 0;

            while (i < ui512s.Length)
            {
                ui512s[i] = new UI512(bytes.Skip(offset).Take(size).Reverse().ToArray(), true);

                i++;

                offset += size;
            }


            return ui512s;
        }






        /// <summary>
        /// Forwards one ulong to ToBytesLE.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        static byte[] FromUI64ToLE(in ulong number)
        {
            return ToBytesLE(in number);
        }





        /******************************** ENDIAN FUNCS END ************************************/



        /******************************** BYTES BASE FUNCS ************************************/

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public static byte[] ToBytesBE<T>(in T @struct) where T : unmanaged
        {
            // Reverses the ToBytesLE buffer in place, so the byte order flips across the whole
            // struct, not field by field.
            byte[] buffer = ToBytesLE(in @struct);

            Array.Reverse(buffer);

            return buffer;
        }

        /// <summary>
        /// The struct's sizeof(T) bytes in the machine's memory layout, as a new array.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public unsafe static byte[] ToBytesLE<T>(in T @struct) where T : unmanaged
        {
            byte[] buffer = new byte[sizeof(T)];

            fixed (byte* bytes = buffer)
            {
                ToBytesLE(in @struct, bytes, 0);
            }

            return buffer;
        }

        /// <summary>
        /// Writes the struct into a stack buffer of sizeof(T) bytes and copies them one by one to
        /// bytes + offset in the machine's memory layout; nothing checks the destination, so the
        /// caller must own at least offset + sizeof(T) bytes there.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public unsafe static void ToBytesLE<T>(in T @struct,in byte* bytes,in int offset) where T : unmanaged
        {
            int length = sizeof(T);

            byte* bytes_ = stackalloc byte[length];

            *(T*)bytes_ = @struct;

            for(int i= 0;i<length;++i)
            {
                *(bytes + offset + i) = *(bytes_ + i);
            }
        }

        
        /// <summary>
        /// Pins the array so the GC cannot move it while its first sizeof(T) bytes are read as T in
        /// the machine's byte order; with no length check, the array must hold at least that many
        /// bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public unsafe static T FromBytes<T>(in byte[] data) where T : unmanaged
        {

            fixed (byte* src = data)
            {
                return *(T*)src;
            }

        }

        /// <summary>
        /// Reads a T at ptr + offset without bounds checks; the caller keeps at least sizeof(T)
        /// bytes valid from there.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [SkipLocalsInit]
        public unsafe static T FromBytes<T>(in byte* ptr,in int offset) where T : unmanaged
        {
            return *(T*)(ptr + offset);
        }



        /******************************** BYTES BASE FUNCS END ************************************/
    }
}

/*
 * Provides the base for fixed-layout binary packet structs. To serialize, a subclass calls Write*
 * methods that append BitConverter bytes, in the machine's byte order, to mOutputBuffer, and then
 * ToArray returns everything written so far. To deserialize, a subclass calls Init with the
 * received bytes and then calls Read* methods in the same field order as the writes; each Read*
 * consumes bytes from mInputBuffer's current position. The input and output streams are separate,
 * and the output stream is never reset, so serializing one object twice appends its fields twice.
 * Strings are written as fixed-width fields converted to the gb2312 encoding.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;

namespace ELTEVIK.NET
{
	/// <summary>
	/// 基础类
	/// </summary>
	public abstract class StructBase
	{
		protected StructBase()
		{
		}
		/// <summary>
		/// Every fixed-size writer appends exactly sizeof(type) bytes. For example,
		/// WriteWord(0x0102) on a little-endian machine writes 02 01.
		/// </summary>
		protected void WriteWord(ushort value)
		{
            byte[] bytes = BitConverter.GetBytes(value);
            mOutputBuffer.Write(bytes, 0, bytes.Length);
		}
		protected void WriteDWord(uint value)
		{
            byte[] bytes = BitConverter.GetBytes(value);
            mOutputBuffer.Write(bytes, 0, bytes.Length);
		}
		protected void WriteByte(byte value)
		{
            mOutputBuffer.WriteByte(value);
		}
		protected void WriteScore(long value)
		{
            byte[] bytes = BitConverter.GetBytes(value);
            mOutputBuffer.Write(bytes, 0, bytes.Length);
		}
		/// <summary>
		/// Write a C++ long stream
		/// </summary>
		/// <param name="value"></param>
		protected void WriteLong(int value)
		{
            byte[] bytes = BitConverter.GetBytes(value);
            mOutputBuffer.Write(bytes, 0, bytes.Length);
		}
		
		protected void WriteLongLong(long value)
		{
            byte[] bytes = BitConverter.GetBytes(value);
            mOutputBuffer.Write(bytes, 0, bytes.Length);
		}
		protected void WriteDouble(double value)
		{
            byte[] bytes = BitConverter.GetBytes(value);
            mOutputBuffer.Write(bytes, 0, bytes.Length);
		}
		/// <summary>
		/// Write a C++ unsigned long stream
		/// </summary>
		/// <param name="value"></param>
		protected void WriteUInt(uint value)
		{
            byte[] bytes = BitConverter.GetBytes(value);
            mOutputBuffer.Write(bytes, 0, bytes.Length);
		}
		protected void WriteINT64(long value)
		{
            byte[] bytes = BitConverter.GetBytes(value);
            mOutputBuffer.Write(bytes, 0, bytes.Length);
		}
		protected void WriteTCHAR(char value)
		{
            byte[] bytes = BitConverter.GetBytes(value);
            mOutputBuffer.Write(bytes, 0, bytes.Length);
		}
		protected void WriteINT(int value)
		{
            byte[] bytes = BitConverter.GetBytes(value);
            mOutputBuffer.Write(bytes, 0, bytes.Length);			
		}
		/// <summary>
		/// Write a C++ COLORREF stream
		/// </summary>
		/// <param name="value"></param>
		protected void WriteCOLORREF(uint value)
		{
            byte[] bytes = BitConverter.GetBytes(value);
            mOutputBuffer.Write(bytes, 0, bytes.Length);
		}
		protected void WriteWCHAR(ushort value)
		{
            byte[] bytes = BitConverter.GetBytes(value);
            mOutputBuffer.Write(bytes, 0, bytes.Length);
		}
		/// <summary>
		/// Writes one byte: 1 for true, 0 for false.
		/// </summary>
		protected void WriteBoolean(bool value)
		{
            mOutputBuffer.WriteByte(Convert.ToByte(value));
		}
		/// <summary>
		/// A null value throws at value.Length.
		/// </summary>
		protected void WriteBytes(byte [] value,int size)
		{
			//没有足够的字节。不足补用0弥补
			if (value.Length < size)
			{
				value= Memory.Polishing(value, size-value.Length).ToArray();
			}
            // Exactly size bytes are written. A longer array is truncated: a 10-byte value with
            // size 4 writes only its first 4 bytes.
            mOutputBuffer.Write(value, 0, size);
		}
		protected void WriteFloat(float value)
		{
            byte[] bytes = BitConverter.GetBytes(value);
            mOutputBuffer.Write(bytes, 0, bytes.Length);
		}
		/// <summary>
		/// Write a character array.
		/// </summary>
		/// <param name="str">Character string.</param>
		/// <param name="size">MaxLength.</param>
		protected void WriteString(string str, int size)
		{
            // A null string becomes size zero bytes, because new arrays are zero-filled.
            byte[] source = null;
            if (str == null)
                source = new byte[size];
            else
            {
                Encoding utf8 = Encoding.GetEncoding(65001);
                Encoding gb2312 = Encoding.GetEncoding(936);

                // Text is turned into UTF-8 bytes and then converted to gb2312 bytes, so the field
                // width counts encoded bytes, not characters.
                source = Encoding.Convert(utf8, gb2312, utf8.GetBytes(str));
                if (source.Length < size)
                {
                    source = Memory.Polishing(source, size - source.Length).ToArray();
                }
            }
            // Encoded text longer than size is cut at size bytes. A multi-byte character that
            // straddles the limit is cut in half.
            mOutputBuffer.Write(source, 0, size);
		}
		
		// Read data
		protected ushort ReadWord()
		{
			// Marshal.SizeOf(ushort) is 2. The count returned by Read is not checked: if fewer
			// bytes remain, the missing bytes stay zero and the value is built from what was read.
			int sizeUshort = Marshal.SizeOf(typeof(ushort));
			byte[] buf = new byte[sizeUshort];
			mInputBuffer.Read(buf, 0, sizeUshort);
			return BitConverter.ToUInt16(buf, 0);
		}
		protected uint ReadDWord()
		{
			int sizeUInt32 = Marshal.SizeOf(typeof(UInt32));
			byte[] buf = new byte[sizeUInt32];
			mInputBuffer.Read(buf, 0, sizeUInt32);
			return BitConverter.ToUInt32(buf, 0);
		}
		protected byte ReadByte()
		{
			// Stream.ReadByte returns -1 at the end of the stream, and Convert.ToByte(-1) throws
			// OverflowException.
			return Convert.ToByte(mInputBuffer.ReadByte());
		}
		protected Int64 ReadScore()
		{
			int sizeInt64 = Marshal.SizeOf(typeof(Int64));
			byte[] buf = new byte[sizeInt64];
			mInputBuffer.Read(buf, 0, sizeInt64);
			return BitConverter.ToInt64(buf, 0);
		}
		/// <summary>
		/// Read a C++ long stream
		/// </summary>
		/// <returns></returns>
		protected Int32 ReadLong()
		{
			int sizeInt32 = Marshal.SizeOf(typeof(Int32));
			byte[] buf = new byte[sizeInt32];
			mInputBuffer.Read(buf, 0, sizeInt32);
			return BitConverter.ToInt32(buf, 0);
		}
		protected Int32[] ReadLongs(int size)
		{
			// Reads the whole array in one pass and decodes at 4-byte steps. For example, size 3
			// reads 12 bytes and decodes values at offsets 0, 4 and 8.
			byte[] buf = new byte[size * Marshal.SizeOf(typeof(Int32))];
			mInputBuffer.Read(buf, 0, size * Marshal.SizeOf(typeof(Int32)));
			Int32[] values = new Int32[size];
			for (int i = 0; i < size; i++)
			{
				values[i] = BitConverter.ToInt32(buf, i * 4);
			}
			return values;
		}
		protected Int64 ReadLongLong()
		{
			int sizeInt64 = Marshal.SizeOf(typeof(Int64));
			byte[] buf = new byte[sizeInt64];
			mInputBuffer.Read(buf, 0, sizeInt64);
			return BitConverter.ToInt64(buf, 0);
		}
		protected double ReadDouble()
		{
			// Despite its name, this variable holds 8, the size of a double.
			int sizeInt32 = Marshal.SizeOf(typeof(double));
			byte[] buf = new byte[sizeInt32];
			mInputBuffer.Read(buf, 0, sizeInt32);
			return BitConverter.ToDouble(buf, 0);
		}
		protected float ReadFloat()
		{
			int sizeSingle = Marshal.SizeOf(typeof(Single));
			byte[] buf = new byte[sizeSingle]; ;
			mInputBuffer.Read(buf, 0, sizeSingle);
			return BitConverter.ToSingle(buf, 0);
		}
		/// <summary>
		/// // Read a C++ unsigned long stream
		/// </summary>
		/// <returns></returns>
		protected uint ReadUInt()
		{
			int sizeUInt32 = Marshal.SizeOf(typeof(UInt32));
			byte[] buf = new byte[sizeUInt32];
			mInputBuffer.Read(buf, 0, sizeUInt32);
			return BitConverter.ToUInt32(buf, 0);
		}
		protected Int64 ReadINT64()
		{
			int sizeInt64 = Marshal.SizeOf(typeof(Int64));
			byte[] buf = new byte[sizeInt64];
			mInputBuffer.Read(buf, 0, sizeInt64);
			return BitConverter.ToInt64(buf, 0);
		}
		protected char ReadTCHAR()
		{
			int sizeChar = Marshal.SizeOf(typeof(Char));
			byte[] buf = new byte[sizeChar];
			mInputBuffer.Read(buf, 0, sizeChar);
			return BitConverter.ToChar(buf, 0);
		}
		protected int ReadINT()
		{
			int sizeInt32 = Marshal.SizeOf(typeof(Int32));
			byte[] buf = new byte[sizeInt32];
			mInputBuffer.Read(buf, 0, sizeInt32);
			return BitConverter.ToInt32(buf, 0);
		}
		/// <summary>
		/// // Read a C++ COLORREF stream
		/// </summary>
		/// <returns></returns>
		protected uint ReadCOLORREF()
		{
			int sizeUInt32 = Marshal.SizeOf(typeof(UInt32));
			byte[] buf = new byte[sizeUInt32];
			mInputBuffer.Read(buf, 0, sizeUInt32);
			return BitConverter.ToUInt32(buf, 0);
		}
		protected ushort ReadWCHAR()
		{
			int sizeUshort = Marshal.SizeOf(typeof(ushort));
			byte[] buf = new byte[sizeUshort];
			mInputBuffer.Read(buf, 0, sizeUshort);
			return BitConverter.ToUInt16(buf, 0);
		}
		protected Boolean ReadBoolean()
		{
			// Reads one byte, and any nonzero value gives true.
			int sizeBool = 1;
			byte[] buf = new byte[sizeBool];
			mInputBuffer.Read(buf, 0, sizeBool);
			return BitConverter.ToBoolean(buf, 0);
		}
		/// <summary>
		/// Reads one byte per flag, so size 5 consumes 5 bytes.
		/// </summary>
		protected Boolean[] ReadBooleans(int size)
		{
			byte[] buf = new byte[size];
			mInputBuffer.Read(buf, 0, size);
			Boolean[] values = new Boolean[size];
			for(int i=0;i<size;i++)
			{
				values[i] = BitConverter.ToBoolean(buf, i);
			}
			return values;

		}
		/// <summary>
		/// Returns a new array of exactly size bytes, with its tail zero if the stream ran short.
		/// The packet structs use this to cut out nested structs.
		/// </summary>
		protected byte[] ReadBytes(int size)
		{
			byte[] buf = new byte[size];
			mInputBuffer.Read(buf, 0, size);
			return buf;
		}
		protected Int64[] ReadLongLongs(int size)
		{
			byte[] buf = new byte[size*Marshal.SizeOf(typeof(Int64))];
			mInputBuffer.Read(buf, 0, size*Marshal.SizeOf(typeof(Int64)));
			Int64[] values = new Int64[size];
			for (int i = 0; i < size; i++)
			{
				values[i] = BitConverter.ToInt64(buf, i*8);
			}
			return values;
		}
        protected UInt32[] ReadDwords(int size)
		{
			byte[] buf = new byte[size*Marshal.SizeOf(typeof(UInt32))];
			mInputBuffer.Read(buf, 0, size*Marshal.SizeOf(typeof(UInt32)));
			UInt32[] values = new UInt32[size];
			for (int i = 0; i < size; i++)
			{
				values[i] = BitConverter.ToUInt32(buf, i*4);
			}
			return values;
		}
		protected ushort[] ReadWords(int size)
		{
			byte[] buf = new byte[size*Marshal.SizeOf(typeof(ushort))];
			mInputBuffer.Read(buf, 0, size*Marshal.SizeOf(typeof(ushort)));
			ushort[] values = new ushort[size];
			for (int i = 0; i < size; i++)
			{
				values[i] = BitConverter.ToUInt16(buf, i*2);
			}
			return values;
		}
		protected int[] ReadINTs(int size)
		{
			byte[] buf = new byte[size * Marshal.SizeOf(typeof(int))];
			mInputBuffer.Read(buf, 0, size * Marshal.SizeOf(typeof(int)));
			int[] values = new int[size];
			for (int i = 0; i < size; i++)
			{
				values[i] = BitConverter.ToInt32(buf, i * 4);
			}
			return values;
		}
		/// <summary>
		/// Always consumes the full size bytes, so the next field starts at the fixed offset
		/// however short the text is. Decoding is done by Utility.GetPlatfromEncodingString.
		/// </summary>
		protected string ReadString(int size)
		{
			byte[] buf = new byte[size];
			mInputBuffer.Read(buf, 0, size);
			Encoding utf8 = System.Text.Encoding.GetEncoding(65001);
            Encoding gb2312 = System.Text.Encoding.GetEncoding(936);
            return Utility.GetPlatfromEncodingString(buf);
		}
	
		/// <summary>
		/// Stays null until Init is called, so any Read* call before Init throws
		/// NullReferenceException.
		/// </summary>
		protected MemoryStream mInputBuffer;
		/// <summary>
		/// Created with the object and kept for its whole lifetime; every Write* call adds to it.
		/// </summary>
		protected MemoryStream mOutputBuffer = new MemoryStream();
		
		public virtual void Init(byte[] data)
		{
			mInputBuffer = new MemoryStream(data);
		}
		/// <summary>
		/// Subclasses override this to write their fields first and then call the base, which
		/// returns a copy of all bytes written so far.
		/// </summary>
		public virtual byte[] ToArray()
		{
			return mOutputBuffer.ToArray();
		}
		
		/// <summary>
		/// Every element is followed by a comma, so {1,2} gives "1,2," and an empty array gives an
		/// empty string.
		/// </summary>
		protected string Array2String<T>(T[] value)
		{
			string result = string.Empty;
			foreach (T itor in value)
			{
				result = result + itor.ToString() + ",";
			}
			return result;
		}
    }
}

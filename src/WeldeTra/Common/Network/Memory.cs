/*
 * CopyMemory clamps length to what both arrays hold past their indexes, so 10 bytes from index 6
 * of an 8-byte source copy 2 bytes. Polishing lazily appends count zero bytes, none when count is
 * negative.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 字节数组工具
/// </summary>
public class Memory
{
	/// <summary>复制 length 个字节</summary>
	public static void CopyMemory(byte[] source, int sourceIndex, byte[] destination, int destinationIndex, int length)
	{
		length = Math.Min(length, Math.Min(source.Length - sourceIndex, destination.Length - destinationIndex));
		if (length > 0)
			Array.Copy(source, sourceIndex, destination, destinationIndex, length);
	}

	/// <summary>在末尾补 count 个 0</summary>
	public static IEnumerable<byte> Polishing(byte[] value, int count)
	{
		return value.Concat(new byte[Math.Max(count, 0)]);
	}
}

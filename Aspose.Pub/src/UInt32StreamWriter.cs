/*
 * Writes a uint as four bytes, least significant first, so 0x12345678 goes out as 78 56 34 12.
 */
using System.IO;

internal static class UInt32StreamWriter
{
	public static void WriteUInt32(Stream stream, uint value)
	{
		stream.WriteByte((byte)value);
		stream.WriteByte((byte)(value >> 8));
		stream.WriteByte((byte)(value >> 16));
		stream.WriteByte((byte)(value >> 24));
	}
}

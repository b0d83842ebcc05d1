using System.IO;
using System.Resources;

using system = System;

internal static class UInt32StreamWriter
{
	/// <summary>
	/// Writes the least significant byte first; 0x11223344 is written as 44 33 22 11.
	/// </summary>
	public static void WriteUInt32(Stream stream, uint value)
	{
		byte b = (byte)value;
		byte b2 = (byte)(value >> 8);
		byte b3 = (byte)(value >> 16);
		byte b4 = (byte)(value >> 24);
		stream.WriteByte(b);
		stream.WriteByte(b2);
		stream.WriteByte(b3);
		stream.WriteByte(b4);
	}
}

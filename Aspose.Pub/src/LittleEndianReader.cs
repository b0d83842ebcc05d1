/// <summary>
/// Reads integers stored least significant byte first, whatever the machine's byte order; offset
/// through offset+size-1 must lie in the array. Bytes 0x34,0x12 read as 0x1234, and the signed
/// forms reinterpret the same bits, so FF FF FF FF gives -1.
/// </summary>
internal static class LittleEndianReader
{
	public static ushort ReadUInt16LE(byte[] data, int offset)
	{
		return (ushort)(data[offset + 1] << 8 | data[offset]);
	}

	public static uint ReadUInt32LE(byte[] data, int offset)
	{
		return (uint)(data[offset + 3] << 24 | data[offset + 2] << 16 | data[offset + 1] << 8 | data[offset]);
	}

	public static ulong ReadUInt64LE(byte[] data, int offset)
	{
		// Each byte is widened to ulong before shifting, because an int shift count is taken
		// modulo 32.
		return ((ulong)data[offset + 7] << 56) | ((ulong)data[offset + 6] << 48) | ((ulong)data[offset + 5] << 40) | ((ulong)data[offset + 4] << 32) | ((ulong)data[offset + 3] << 24) | ((ulong)data[offset + 2] << 16) | ((ulong)data[offset + 1] << 8) | (ulong)data[offset];
	}

	public static int ReadInt32LE(byte[] data, int offset)
	{
		return (int)LittleEndianReader.ReadUInt32LE(data, offset);
	}

	public static short ReadInt16LE(byte[] data, int offset)
	{
		return (short)LittleEndianReader.ReadUInt16LE(data, offset);
	}

	public static long ReadInt64LE(byte[] data, int offset)
	{
		return (long)LittleEndianReader.ReadUInt64LE(data, offset);
	}
}

/// <summary>
/// Holds parsed header values as a mutable set of getter and setter pairs. Three values are derived
/// rather than stored as given: the byte-order flag comes from a two-byte mark, and the block and
/// sector sizes come from power-of-two exponents. The array setters keep the caller's array itself,
/// so later changes to it show through the getters.
/// </summary>
internal sealed class FileHeader
{
	private byte[] headerBytes;
	private byte[] trailerBytes;
	private short versionMajor;
	private short versionMinor;
	private byte byteOrderFirst;
	private byte byteOrderSecond;
	/// <summary>
	/// False by default and changed only by SetByteOrderMark.
	/// </summary>
	private bool littleEndian;
	/// <summary>
	/// Zero until SetBlockSizeExponent runs, since there is no direct setter; the same holds for
	/// sectorSize.
	/// </summary>
	private uint blockSize;
	private uint sectorSize;
	private uint flags;
	private int offset;
	private uint length;
	private int count;
	private uint checksum;
	private int version;
	private uint timestamp;
	private int[] table;

	public byte[] GetHeaderBytes()
	{
		return headerBytes;
	}

	public void SetHeaderBytes(byte[] value)
	{
		headerBytes = value;
	}

	public byte[] GetTrailerBytes()
	{
		return trailerBytes;
	}

	public void SetTrailerBytes(byte[] value)
	{
		trailerBytes = value;
	}

	public short GetVersionMajor()
	{
		return versionMajor;
	}

	public void SetVersionMajor(short value)
	{
		versionMajor = value;
	}

	public short GetVersionMinor()
	{
		return versionMinor;
	}

	public void SetVersionMinor(short value)
	{
		versionMinor = value;
	}

	public bool IsLittleEndian()
	{
		return littleEndian;
	}

	/// <summary>
	/// FF FE sets little-endian and FE FF sets big-endian; any other pair also falls back to
	/// little-endian, so the flag ends false only for FE FF.
	/// </summary>
	public void SetByteOrderMark(byte first, byte second)
	{
		byteOrderFirst = first;
		byteOrderSecond = second;
		if (first == byte.MaxValue && second == 254)
		{
			littleEndian = true;
		}
		else if (first == 254 && second == byte.MaxValue)
		{
			littleEndian = false;
		}
		else
		{
			littleEndian = true;
		}
	}

	public ushort GetFirstWord()
	{
		// Rebuilds the mark as a little-endian 16-bit value, so first FF and second FE give
		// 0xFEFF.
		return (ushort)(byteOrderFirst | (byteOrderSecond << 8));
	}

	public uint GetBlockSize()
	{
		return blockSize;
	}

	public uint GetSectorSize()
	{
		return sectorSize;
	}

	public void SetBlockSizeExponent(ushort exponent)
	{
		// Exponent 9 gives 2^9 = 512, computed through a double and then cast.
		blockSize = (uint)System.Math.Pow(2.0, exponent);
	}

	public void SetSectorSizeExponent(ushort exponent)
	{
		// Uses the same derivation as the block size, so exponent 12 gives 4096.
		sectorSize = (uint)System.Math.Pow(2.0, exponent);
	}

	public uint GetFlags()
	{
		return flags;
	}

	public void SetFlags(uint value)
	{
		flags = value;
	}

	public int GetOffset()
	{
		return offset;
	}

	public void SetOffset(int value)
	{
		offset = value;
	}

	public uint GetLength()
	{
		return length;
	}

	public void SetLength(uint value)
	{
		length = value;
	}

	public int GetCount()
	{
		return count;
	}

	public void SetCount(int value)
	{
		count = value;
	}

	public uint GetChecksum()
	{
		return checksum;
	}

	public void SetChecksum(uint value)
	{
		checksum = value;
	}

	public int GetVersion()
	{
		return version;
	}

	public void SetVersion(int value)
	{
		version = value;
	}

	public uint GetTimestamp()
	{
		return timestamp;
	}

	public void SetTimestamp(uint value)
	{
		timestamp = value;
	}

	public int[] GetTable()
	{
		return table;
	}

	public void SetTable(int[] value)
	{
		table = value;
	}
}

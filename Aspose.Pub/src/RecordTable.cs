internal sealed class RecordTable
{
	/// <summary>
	/// Parameter names differ from the fields: the first argument is stored as version, the second
	/// as checksum, the third as count.
	/// </summary>
	internal RecordTable(uint checksum, uint headerOffset, uint headerSize, uint[] uncompressedSizes, uint[] compressedSizes, TableEntry[] pagesURanges)
	{
		this.version = checksum;
		this.checksum = headerOffset;
		this.count = headerSize;
		this.offsets = uncompressedSizes;
		this.lengths = compressedSizes;
		this.entries = pagesURanges;
	}

	public uint GetVersion()
	{
		return this.version;
	}

	public uint GetChecksum()
	{
		return this.checksum;
	}

	/// <summary>
	/// Returns the stored arrays themselves, so callers that modify them change the table.
	/// </summary>
	public uint[] GetOffsets()
	{
		return this.offsets;
	}

	public uint[] GetLengths()
	{
		return this.lengths;
	}

	public TableEntry[] GetEntries()
	{
		return this.entries;
	}

	public uint GetCount()
	{
		return this.count;
	}

	private uint version;

	private uint checksum;

	private uint[] offsets;

	private uint[] lengths;

	private TableEntry[] entries;

	private uint count;
}

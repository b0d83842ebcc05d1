/// <summary>
/// Holds a table's version, checksum and count along with its offset, length and entry arrays,
/// exactly as passed in. The arrays are kept and returned by reference, so a change made by any
/// holder shows through, and nothing checks count against the array lengths.
/// </summary>
internal sealed class RecordTable
{
	internal RecordTable(uint version, uint checksum, uint count, uint[] offsets, uint[] lengths, TableEntry[] entries)
	{
		this.version = version;
		this.checksum = checksum;
		this.count = count;
		this.offsets = offsets;
		this.lengths = lengths;
		this.entries = entries;
	}

	public uint GetVersion()
	{
		return this.version;
	}

	public uint GetChecksum()
	{
		return this.checksum;
	}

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

/// <summary>
/// Mutable description of one chunk: start offset, length, label and metadata. The constructor
/// supplies a new Metadata, so GetMetadata returns non-null unless SetMetadata was given null.
/// </summary>
internal sealed class ChunkInfo
{
	public ChunkInfo()
	{
		this.metadata = new Metadata();
	}

	public long GetStartOffset()
	{
		return this.startOffset;
	}

	public void SetStartOffset(long value)
	{
		this.startOffset = value;
	}

	public string GetLabel()
	{
		return this.label;
	}

	public void SetLabel(string value)
	{
		this.label = value;
	}

	public Metadata GetMetadata()
	{
		return this.metadata;
	}

	public void SetMetadata(Metadata value)
	{
		this.metadata = value;
	}

	public long GetLength()
	{
		return this.length;
	}

	public void SetLength(long value)
	{
		this.length = value;
	}

	private long startOffset;

	private string label;

	private Metadata metadata;

	private long length;
}

using System.Runtime.CompilerServices;

/// <summary>
/// Describes one chunk: start offset, length, label and metadata. Metadata is never null after
/// construction unless replaced with null.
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

	public void SetStartOffset(long versionId)
	{
		this.startOffset = versionId;
	}

	public string GetLabel()
	{
		return this.label;
	}

	public void SetLabel(string name)
	{
		this.label = name;
	}

	public Metadata GetMetadata()
	{
		return this.metadata;
	}

	public void SetMetadata(Metadata xmlMemento)
	{
		this.metadata = xmlMemento;
	}

	public long GetLength()
	{
		return this.length;
	}

	public void SetLength(long timestamp)
	{
		this.length = timestamp;
	}

	private long startOffset;

	private string label;

	private Metadata metadata;

	private long length;
}

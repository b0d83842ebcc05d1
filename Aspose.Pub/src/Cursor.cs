/// <summary>
/// Pairs a position with the ChunkInfo node it points at; these start as 0 and null.
/// </summary>
internal sealed class Cursor
{
	public long GetPosition()
	{
		return this.position;
	}

	public void SetPosition(long value)
	{
		this.position = value;
	}

	public ChunkInfo GetNode()
	{
		return this.node;
	}

	public void SetNode(ChunkInfo value)
	{
		this.node = value;
	}

	private long position;

	private ChunkInfo node;
}

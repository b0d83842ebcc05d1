using System.Runtime.CompilerServices;

/// <summary>
/// Pairs a read position with the chunk it belongs to; both are plain settable fields.
/// </summary>
internal sealed class Cursor
{
	public long GetPosition()
	{
		return this.position;
	}

	public void SetPosition(long timestamp)
	{
		this.position = timestamp;
	}

	public ChunkInfo GetNode()
	{
		return this.node;
	}

	public void SetNode(ChunkInfo description)
	{
		this.node = description;
	}

	private long position;

	private ChunkInfo node;
}

/// <summary>
/// Immutable integer x/y pair. The copy constructor and Clone both produce a separate instance with
/// equal coordinates, and copying from null throws.
/// </summary>
internal sealed class GridPoint
{
	public GridPoint(int x, int y)
	{
		this.x = x;
		this.y = y;
	}

	public GridPoint(GridPoint other)
	{
		this.x = other.x;
		this.y = other.y;
	}

	public int GetX()
	{
		return this.x;
	}

	public int GetY()
	{
		return this.y;
	}

	public GridPoint Clone()
	{
		return new GridPoint(this.x, this.y);
	}

	private readonly int x;

	private readonly int y;
}

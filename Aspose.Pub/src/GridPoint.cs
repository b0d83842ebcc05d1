/// <summary>
/// Immutable, so Clone and the copy constructor give equal values that share no state.
/// </summary>
internal sealed class GridPoint
{
	public GridPoint(int row, int col)
	{
		this.x = row;
		this.y = col;
	}

	public GridPoint(GridPoint anchor)
	{
		this.x = anchor.x;
		this.y = anchor.y;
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
		int num = this.x;
		return new GridPoint(num, this.y);
	}

	private readonly int x;

	private readonly int y;
}

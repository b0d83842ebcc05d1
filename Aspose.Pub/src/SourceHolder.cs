/// <summary>
/// Stores a DataSource for GetSource and starts the inherited ehr flags at StateFlags.None.
/// </summary>
internal class SourceHolder : ParentBase
{
	public SourceHolder(DataSource source)
	{
		this.source = source;
		this.ehr = StateFlags.None;
	}

	public DataSource GetSource()
	{
		return this.source;
	}

	private readonly DataSource source;
}

/// <summary>
/// Wraps a data source and starts with no state flags set.
/// </summary>
internal class SourceHolder : ParentBase
{
	public SourceHolder(DataSource zipArchive)
	{
		this.source = zipArchive;
		this.ehr = StateFlags.None;
	}

	public DataSource GetSource()
	{
		return this.source;
	}

	private readonly DataSource source;
}

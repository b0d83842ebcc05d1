namespace Aspose.Pub;

public class DocSummaryInfo : MetaInfo
{
	private MetaInfo userDefinedProperties;

	/// <summary>
	/// Each property is keyed by a fixed numeric identifier: 2 for category, 15 for company, 28 for
	/// language.
	/// </summary>
	public string Category => GetStringByID(2u);

	public string Company => GetStringByID(15u);

	public string Language => GetStringByID(28u);

	public MetaInfo UserDefinedProperties => userDefinedProperties;

	public void SetCategory(string value)
	{
		properties[2u] = value;
	}

	public void SetCompany(string value)
	{
		properties[15u] = value;
	}

	public void SetLanguage(string value)
	{
		properties[28u] = value;
	}

	internal void SetUserDefinedProperties(MetaInfo value)
	{
		userDefinedProperties = value;
	}
}

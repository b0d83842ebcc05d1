/*
 * Turns a collection of LedgerEntry items into one markup string. It writes fixed opening pieces,
 * then one element per entry in collection order, then a closing piece. An empty collection yields
 * only the opening and closing text.
 */
using System.Collections.ObjectModel;
using System.Security;
using System.Text;
using System.Xml;

/// <summary>
/// Builds the markup by string concatenation; title, note and code are escaped, so markup
/// characters in them stay text.
/// </summary>
internal sealed class EntryCollection : Collection<LedgerEntry>
{
	public string ToXml()
	{
		StringBuilder stringBuilder = new StringBuilder(ResourceStrings.LookupString(1770623753));
		stringBuilder.Append(ResourceStrings.LookupString(1770623782));
		foreach (LedgerEntry entry in base.Items)
		{
			stringBuilder.Append(ResourceStrings.LookupString(1770623961));
			if (entry.GetTitle() != null)
			{
				// Title, note and code are written only when non-null, so a missing value leaves
				// out the element entirely rather than writing an empty one.
				stringBuilder.Append(ResourceStrings.LookupString(1770623938) + SecurityElement.Escape(entry.GetTitle()) + ResourceStrings.LookupString(1770623980));
			}
			// XmlConvert formats independently of culture: the flag becomes "true" or "false", and
			// amount and the long fields use '.' with no group separators.
			stringBuilder.Append(ResourceStrings.LookupString(1770623511) + XmlConvert.ToString(entry.GetIsActive()) + ResourceStrings.LookupString(1770623541));
			string note = entry.GetNote();
			if (note != null)
			{
				stringBuilder.Append(ResourceStrings.LookupString(1770623572) + SecurityElement.Escape(note) + ResourceStrings.LookupString(1770623553));
			}
			stringBuilder.Append(ResourceStrings.LookupString(1770623615) + XmlConvert.ToString(entry.GetSequence()) + ResourceStrings.LookupString(1770623589));
			stringBuilder.Append(ResourceStrings.LookupString(1770623628) + XmlConvert.ToString(entry.GetAmount()) + ResourceStrings.LookupString(1770623677));
			stringBuilder.Append(ResourceStrings.LookupString(1770623663) + XmlConvert.ToString(entry.GetTimestamp()) + ResourceStrings.LookupString(1770623702));
			string code = entry.GetCode();
			if (code != null)
			{
				stringBuilder.Append(ResourceStrings.LookupString(1770623742) + SecurityElement.Escape(code) + ResourceStrings.LookupString(1770623727));
			}
			// These two closing pieces end every entry, whichever optional fields were written.
			stringBuilder.Append(ResourceStrings.LookupString(1770623249));
			stringBuilder.Append(ResourceStrings.LookupString(1770623290));
		}
		stringBuilder.Append(ResourceStrings.LookupString(1770623268));
		return stringBuilder.ToString();
	}
}

	/// <summary>
	/// Registers message templates for error codes 1 through 14, each read from the resource string
	/// table by a fixed key. Code 10 is the number that ChainReader passes to
	/// MessageFormatter.Format, together with the offending index, when a chain start is negative
	/// or a chain loops.
	/// </summary>
	internal sealed class ErrorMessageTable : ErrorTableBase
	{
		public override void RegisterEntries()
		{
			AddEntry(1u, ResourceStrings.LookupString(1770621264));
			AddEntry(2u, ResourceStrings.LookupString(1770621310));
			AddEntry(3u, ResourceStrings.LookupString(1770621319));
			AddEntry(4u, ResourceStrings.LookupString(1770621387));
			AddEntry(5u, ResourceStrings.LookupString(1770620931));
			AddEntry(6u, ResourceStrings.LookupString(1770621041));
			AddEntry(7u, ResourceStrings.LookupString(1770621060));
			AddEntry(8u, ResourceStrings.LookupString(1770621175));
			AddEntry(9u, ResourceStrings.LookupString(1770622760));
			AddEntry(10u, ResourceStrings.LookupString(1770622789));
			AddEntry(11u, ResourceStrings.LookupString(1770622856));
			AddEntry(12u, ResourceStrings.LookupString(1770622943));
			AddEntry(13u, ResourceStrings.LookupString(1770622491));
			AddEntry(14u, ResourceStrings.LookupString(1770622516));
		}
	}

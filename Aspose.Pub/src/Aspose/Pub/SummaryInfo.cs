namespace Aspose.Pub
{
	/// <summary>
	/// Represents Summary Information for the current publication.
	/// </summary>
	public class SummaryInfo : MetaInfo
	{
		/// <summary>
		/// Gets the Title.
		/// </summary>
		public string Title => GetStringByID(2);

		/// <summary>
		/// Sets the Title.
		/// </summary>
		/// <param name="value">The new title.</param>
		public void SetTitle(string value)
		{
			// Changing this key would leave Title reading a different slot from the one written
			// here.
			properties[2] = value;
		}

		/// <summary>
		/// Gets the subject.
		/// </summary>
		public string Subject => GetStringByID(3);

		/// <summary>
		/// Sets the subject.
		/// </summary>
		/// <param name="value">The new subject.</param>
		public void SetSubject(string value)
		{
			properties[3] = value;
		}

		/// <summary>
		/// Gets the author.
		/// </summary>
		public string Author => GetStringByID(4);

		/// <summary>
		/// Sets the author.
		/// </summary>
		/// <param name="value">The new author.</param>
		public void SetAuthor(string value)
		{
			properties[4] = value;
		}

		/// <summary>
		/// Gets the keywords.
		/// </summary>
		public string Keywords => GetStringByID(5);

		/// <summary>
		/// Sets the keywords.
		/// </summary>
		/// <param name="value">The new keywords.</param>
		public void SetKeywords(string value)
		{
			properties[5] = value;
		}

		/// <summary>
		/// Gets the comments.
		/// </summary>
		public string Comments => GetStringByID(6);

		/// <summary>
		/// Sets the comments.
		/// </summary>
		/// <param name="value">The new comments.</param>
		public void SetComments(string value)
		{
			properties[6] = value;
		}

		/// <summary>
		/// Gets the last author.
		/// </summary>
		public string LastAuthor => GetStringByID(8);

		/// <summary>
		/// Sets the last author.
		/// </summary>
		/// <param name="value">The new last author.</param>
		public void SetLastAuthor(string value)
		{
			properties[8] = value;
		}

		/// <summary>
		/// Gets the template.
		/// </summary>
		public string Template => GetStringByID(7);

		/// <summary>
		/// Sets the Template.
		/// </summary>
		/// <param name="value">The template.</param>
		internal void SetTemplate(string value)
		{
			// Template, RevNumber, AppName and the counts can only be set from inside the library.
			// Callers can read them but cannot write them.
			properties[7] = value;
		}

		/// <summary>
		/// Gets the RevNumber.
		/// </summary>
		public string RevNumber => GetStringByID(9);

		/// <summary>
		/// Sets the RevNumber.
		/// </summary>
		/// <param name="value">The RevNumber.</param>
		internal void SetRevNumber(string value)
		{
			properties[9] = value;
		}

		/// <summary>
		/// Gets the application name.
		/// </summary>
		public string AppName => GetStringByID(18);

		/// <summary>
		/// Sets the application name.
		/// </summary>
		/// <param name="value">The application to set name</param>
		internal void SetAppName(string value)
		{
			properties[18] = value;
		}

		/// <summary>
		/// Gets the number of pages.
		/// </summary>
		public int PageCount => GetIntByID(14);

		/// <summary>
		/// Sets the number of pages.
		/// </summary>
		/// <param name="value">The number of pages.</param>
		internal void SetPageCount(int value)
		{
			// The numeric properties are read back through GetIntByID, so this slot should hold an
			// int and not a string.
			properties[14] = value;
		}

		/// <summary>
		/// Gets the count of words in the document.
		/// </summary>
		public int WordCount => GetIntByID(15);

		/// <summary>
		/// Sets the count of words in the document.
		/// </summary>
		/// <param name="value">The count of words in the document.</param>
		internal void SetWordCount(int value)
		{
			properties[15] = value;
		}

		/// <summary>
		/// Gets the count of characters in the document.
		/// </summary>
		public int CharCount => GetIntByID(16);

		/// <summary>
		/// Sets the count of characters in the document.
		/// </summary>
		/// <param name="value">The count of characters in the document.</param>
		internal void SetCharCount(int value)
		{
			properties[16] = value;
		}

		/// <summary>
		/// Gets the DocSecurity.
		/// </summary>
		public int DocSecurity => GetIntByID(19);

		/// <summary>
		/// Sets the DocSecurity.
		/// </summary>
		/// <param name="value">The DocSecurity.</param>
		internal void SetDocSecurity(int value)
		{
			// Id 19 is the last one used here. Ids 10 to 13 and 17 are not exposed by this class.
			properties[19] = value;
		}
	}
}

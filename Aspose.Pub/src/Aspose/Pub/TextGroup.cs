namespace Aspose.Pub
{
	/// <summary>
	/// Represents a group of similarly styled text.
	/// </summary>
	/// <remarks>
	/// The <see cref="Aspose.Pub.TextGroup"/> provides a way to work with similarly styled text.
	/// </remarks>
	public class TextGroup
	{
		/// <summary>
		/// The text, its style and a run are kept together. The style reference is fixed for the
		/// life of the group.
		/// </summary>
		private string _text;
		private readonly TextStyle _style;
		private TextRun _textRun;

		/// <summary>
		/// Initializes new instance of the <see cref="Aspose.Pub.TextGroup"/>.
		/// </summary>
		/// <param name="text">A string to be used for new text group.</param>
		/// <param name="style">A style for the <paramref name="text"/>.</param>
		public TextGroup(string text, TextStyle style)
		{
			_text = text;
			_style = style;
			// The run is built from the text and style given to the constructor.
			_textRun = new TextRun(text, style);
		}

		/// <summary>
		/// Gets the value of the text group.
		/// </summary>
		public string Text => _text;

		/// <summary>
		/// Updates a text in the text group.
		/// </summary>
		/// <param name="newText">New text to be assigned to the text group.</param>
		/// <remarks>
		/// The method <see cref="Aspose.Pub.TextGroup.UpdateText(string)">UpdateText(string)</see> updates a text inside a text group.
		/// </remarks>
		public void UpdateText(string newText)
		{
			// Only the text field is assigned here. The run held in _textRun is left as it is.
			_text = newText;
		}

		/// <summary>
		/// Gets the text style.
		/// </summary>
		public TextStyle Style => _style;

		internal TextRun GetTextRun()
		{
			return _textRun;
		}

		/// <summary>
		/// Replaces the run that was built in the constructor.
		/// </summary>
		internal void SetTextRun(TextRun textRun)
		{
			_textRun = textRun;
		}
	}
}

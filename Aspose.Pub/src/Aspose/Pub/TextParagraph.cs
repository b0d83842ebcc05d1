using System.Collections.Generic;

namespace Aspose.Pub
{
	/// <summary>
	/// Represents a paragraph.
	/// </summary>
	/// <remarks>
	/// The <see cref="Aspose.Pub.TextParagraph">TextParagraph</see> represents a paragraph provides methods and
	/// properties for working with text inside a publication.
	/// </remarks>
	public class TextParagraph
	{
		/// <summary>
		/// A paragraph holds a style and an ordered list of text groups.
		/// </summary>
		private readonly ParagraphStyle _style;
		private readonly List<TextGroup> _textGroups = new List<TextGroup>();

		/// <summary>
		/// Initializes new instance of the <see cref="Aspose.Pub.TextParagraph">TextParagraph</see>.
		/// </summary>
		/// <param name="textParts">Text for <see cref="Aspose.Pub.TextParagraph">TextParagraph</see>.</param>
		/// <param name="style">Paragraph style.</param>
		/// <remarks>
		/// To create an instance of the <see cref="Aspose.Pub.TextParagraph">TextParagraph</see>, specify the <paramref name="textParts"/>
		/// argument.
		/// </remarks>
		public TextParagraph(List<TextGroup> textParts, ParagraphStyle style)
		{
			// The caller's list is stored by reference, not copied. Later changes the caller makes
			// to that list show up in this paragraph.
			_textGroups = textParts;
			_style = style;
		}

		/// <summary>
		/// Gets the collection of all <see cref="Aspose.Pub.TextGroup">TextGroup</see> groups in the current paragraph.
		/// </summary>
		/// <remarks>
		/// Use the <see cref="Aspose.Pub.TextParagraph.TextParts">TextParts</see> property to get all text groups
		/// of the current paragraph.
		/// </remarks>
		public TextGroup[] TextParts => _textGroups.ToArray();

		/// <summary>
		/// Gets style of the current <see cref="Aspose.Pub.TextParagraph">TextParagraph</see>.
		/// </summary>
		/// <remarks>
		/// <p>
		/// Get the <see cref="Aspose.Pub.TextParagraph.Style">Style</see> property to get style of the current
		/// paragraph.
		/// </p>
		/// </remarks>
		public ParagraphStyle Style => _style;
	}
}

namespace Aspose.Pub
{
	/// <summary>
	/// Represents text style.
	/// </summary>
	public class TextStyle : BaseStyle
	{
		/// <summary>
		/// Defines whether text in group is bold.
		/// </summary>
		private bool _isBold;

		/// <summary>
		/// Defines whether text in group is italic.
		/// </summary>
		private bool _isItalic;

		/// <summary>
		/// Defines whether text in group is outline.
		/// </summary>
		private bool _isOutline;

		/// <summary>
		/// Defines whether text in group is shadow.
		/// </summary>
		private bool _isShadow;

		/// <summary>
		/// Defines underline type of text in group.
		/// </summary>
		private UnderlineType _underlineType;

		/// <summary>
		/// Defines whether text in group is small caps mode.
		/// </summary>
		private bool _isSmallCapsMode;

		/// <summary>
		/// Defines whether text in group is all caps mode.
		/// </summary>
		private bool _isAllCapsMode;

		/// <summary>
		/// Defines whether text in group is emboss mode.
		/// </summary>
		private bool _isEmboss;

		/// <summary>
		/// Defines whether text in group is engrave mode.
		/// </summary>
		private bool _isEngrave;

		/// <summary>
		/// Raw size and the colour and font indexes use -1 to mean "not set". The superscript type,
		/// scale and locale keep their default values.
		/// </summary>
		private int _rawTextSize;
		private int _colorIndex;
		private int _fontIndex;
		private SuperscriptType _superscriptType;
		private double _scaleValue;
		private int _locale;

		/// <summary>
		/// Initializes new instance of the <see cref="Aspose.Pub.TextStyle"/>.
		/// </summary>
		public TextStyle()
		{
			// This sets the -1 marker, so 0 remains a real index and not a missing one.
			_rawTextSize = -1;
			_colorIndex = -1;
			_fontIndex = -1;
		}

		/// <summary>
		/// Gets a value indicating whether text is bold.
		/// </summary>
		public bool IsBold => _isBold;

		/// <summary>
		/// Sets the <see cref="Aspose.Pub.TextStyle.IsBold"/> property.
		/// </summary>
		/// <param name="value">A bool for the <see cref="Aspose.Pub.TextStyle.IsBold"/> property.</param>
		public void SetIsBold(bool value)
		{
			_isBold = value;
		}

		/// <summary>
		/// Gets a value indicating whether text is italic.
		/// </summary>
		public bool IsItalic => _isItalic;

		/// <summary>
		/// Sets the <see cref="Aspose.Pub.TextStyle.IsItalic"/> property.
		/// </summary>
		/// <param name="value">A bool for the <see cref="Aspose.Pub.TextStyle.IsItalic"/> property.</param>
		public void SetIsItalic(bool value)
		{
			_isItalic = value;
		}

		/// <summary>
		/// Gets the text underline type.
		/// </summary>
		public UnderlineType UnderlineType => _underlineType;

		/// <summary>
		/// Sets the <see cref="Aspose.Pub.TextStyle.UnderlineType"/> property.
		/// </summary>
		/// <param name="value">A member of the <see cref="Aspose.Pub.UnderlineType"/> enumeration.</param>
		public void SetUnderlineType(UnderlineType value)
		{
			_underlineType = value;
		}

		/// <summary>
		/// Gets a value indicating whether text is outline.
		/// </summary>
		public bool IsOutline => _isOutline;

		/// <summary>
		/// Sets the <see cref="Aspose.Pub.TextStyle.IsOutline"/> property.
		/// </summary>
		/// <param name="value">A bool for the <see cref="Aspose.Pub.TextStyle.IsOutline"/> property.</param>
		public void SetIsOutline(bool value)
		{
			_isOutline = value;
		}

		/// <summary>
		/// Gets a value indicating whether text is shadow.
		/// </summary>
		public bool IsShadow => _isShadow;

		/// <summary>
		/// Sets the <see cref="Aspose.Pub.TextStyle.IsShadow"/> property.
		/// </summary>
		/// <param name="value">A bool for the <see cref="Aspose.Pub.TextStyle.IsShadow"/> property.</param>
		public void SetIsShadow(bool value)
		{
			_isShadow = value;
		}

		/// <summary>
		/// Gets a value indicating whether text is small caps mode.
		/// </summary>
		public bool IsSmallCapsMode => _isSmallCapsMode;

		/// <summary>
		/// Sets the <see cref="Aspose.Pub.TextStyle.IsSmallCapsMode"/> property.
		/// </summary>
		/// <param name="value">A boolean for the <see cref="Aspose.Pub.TextStyle.IsSmallCapsMode"/> property.</param>
		public void SetIsSmallCapsMode(bool value)
		{
			_isSmallCapsMode = value;
		}

		/// <summary>
		/// Gets a value indicating whether text is all caps mode.
		/// </summary>
		public bool IsAllCapsMode => _isAllCapsMode;

		/// <summary>
		/// Sets the <see cref="Aspose.Pub.TextStyle.IsAllCapsMode"/> property.
		/// </summary>
		/// <param name="value">A boolean for the <see cref="Aspose.Pub.TextStyle.IsAllCapsMode"/> property.</param>
		public void SetIsAllCapsMode(bool value)
		{
			_isAllCapsMode = value;
		}

		/// <summary>
		/// Gets a value indicating whether text is emboss mode.
		/// </summary>
		public bool IsEmboss => _isEmboss;

		/// <summary>
		/// Sets the <see cref="Aspose.Pub.TextStyle.IsEmboss"/> property.
		/// </summary>
		/// <param name="value">A boolean for the <see cref="Aspose.Pub.TextStyle.IsEmboss"/> property.</param>
		public void SetIsEmboss(bool value)
		{
			_isEmboss = value;
		}

		/// <summary>
		/// Gets a value indicating whether text is engrave mode.
		/// </summary>
		public bool IsEngrave => _isEngrave;

		/// <summary>
		/// Sets the <see cref="Aspose.Pub.TextStyle.IsEngrave"/> property.
		/// </summary>
		/// <param name="value">A boolean for the <see cref="Aspose.Pub.TextStyle.IsEngrave"/> property.</param>
		public void SetIsEngrave(bool value)
		{
			_isEngrave = value;
		}

		/// <summary>
		/// Gets a text size.
		/// </summary>
		public int RawTextSize => _rawTextSize;

		/// <summary>
		/// Sets the <see cref="Aspose.Pub.TextStyle.RawTextSize"/> property.
		/// </summary>
		/// <param name="value">An integer for the <see cref="Aspose.Pub.TextStyle.RawTextSize"/> property.</param>
		public void SetRawTextSize(int value)
		{
			_rawTextSize = value;
		}

		/// <summary>
		/// Calculates a real text size.
		/// </summary>
		/// <returns>A double value, representing the text size.</returns>
		public double CalculateTextSize()
		{
			// Returns 0 for every style, whatever RawTextSize holds.
			return 0;
		}

		/// <summary>
		/// Gets a color index.
		/// </summary>
		public int ColorIndex => _colorIndex;

		/// <summary>
		/// Sets the <see cref="Aspose.Pub.TextStyle.ColorIndex"/> property.
		/// </summary>
		/// <param name="value">An integer for the <see cref="Aspose.Pub.TextStyle.ColorIndex"/> property.</param>
		public void SetColorIndex(int value)
		{
			_colorIndex = value;
		}

		/// <summary>
		/// Gets a font index.
		/// </summary>
		public int FontIndex => _fontIndex;

		/// <summary>
		/// Sets the <see cref="Aspose.Pub.TextStyle.FontIndex"/> property.
		/// </summary>
		/// <param name="value">An integer for the <see cref="Aspose.Pub.TextStyle.FontIndex"/> property.</param>
		public void SetFontIndex(int value)
		{
			_fontIndex = value;
		}

		/// <summary>
		/// Gets a superscript.
		/// </summary>
		public SuperscriptType SuperscriptType => _superscriptType;

		/// <summary>
		/// Sets the <see cref="Aspose.Pub.TextStyle.SuperscriptType"/> property.
		/// </summary>
		/// <param name="value">A member of the <see cref="Aspose.Pub.SuperscriptType"/> enumeration.</param>
		public void SetSuperscriptType(SuperscriptType value)
		{
			_superscriptType = value;
		}

		/// <summary>
		/// Gets a scale value for a <see cref="Aspose.Pub.TextStyle">TextStyle</see>.
		/// </summary>
		public double ScaleValue => _scaleValue;

		/// <summary>
		/// Sets the <see cref="Aspose.Pub.TextStyle.ScaleValue"/> property.
		/// </summary>
		/// <param name="value">A double with a new <see cref="Aspose.Pub.TextStyle.ScaleValue"/> property value.</param>
		public void SetScaleValue(double value)
		{
			_scaleValue = value;
		}

		/// <summary>
		/// Gets a locale.
		/// </summary>
		public int Locale => _locale;

		/// <summary>
		/// Sets the <see cref="Aspose.Pub.TextStyle.Locale"/> property.
		/// </summary>
		/// <param name="value">An integer for the <see cref="Aspose.Pub.TextStyle.Locale"/> property.</param>
		public void SetLocale(int value)
		{
			_locale = value;
		}

		/// <summary>
		/// Writes all processed identifiers.
		/// </summary>
		/// <returns>A string, representing the names of all processed identifiers.</returns>
		protected override string GetNamesOfAllProcessedIdentifiers()
		{
			// Builds a list of names for the processed identifiers, joined by a separator. Ids
			// with no case below are skipped.
			string result;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			foreach (int id in processedIdentifiers)
			{
				result = null;

				switch (id)
				{
					// Some pairs of ids map to the same name, such as 2 and 55, or 46 and 68. A
					// style that carries both ids of a pair lists that name twice.
					case 2:
					case 55:
						result = ResourceStrings.LookupString(1770632360);
						break;
					case 3:
					case 56:
						result = ResourceStrings.LookupString(1770632355);
						break;
					case 12:
					case 57:
						result = ResourceStrings.LookupString(1770632384);
						break;
					case 15:
						result = ResourceStrings.LookupString(1770634000);
						break;
					case 4:
						result = ResourceStrings.LookupString(1770633990);
						break;
					case 5:
						result = ResourceStrings.LookupString(1770634036);
						break;
					case 19:
						result = ResourceStrings.LookupString(1770634017);
						break;
					case 20:
						result = ResourceStrings.LookupString(1770634069);
						break;
					case 22:
						result = ResourceStrings.LookupString(1770634055);
						break;
					case 23:
						result = ResourceStrings.LookupString(1770634100);
						break;
					case 18:
						result = ResourceStrings.LookupString(1770634142);
						break;
					case 30:
						result = ResourceStrings.LookupString(1770632400);
						break;
					case 32:
						result = ResourceStrings.LookupString(1770634082);
						break;
					case 46:
					case 68:
						result = ResourceStrings.LookupString(1770632447);
						break;
					case 36:
						result = ResourceStrings.LookupString(1770632416);
						break;
					default:
						break;
				}

				// A separator is appended after each name, including the last one.
				if (null != result)
				{
					sb.Append(result + ResourceStrings.LookupString(1770619038));
				}
			}

			// This drops the last two characters, which assumes the separator looks up to exactly
			// two characters. It returns an empty string if no id matched.
			if (sb.Length > 0)
			{
				sb.Remove(sb.Length - 2, 2);
			}

			return sb.ToString();
		}
	}
}

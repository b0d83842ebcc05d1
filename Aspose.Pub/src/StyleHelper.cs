/*
 * Resolves and combines the paragraph and text styles of a document. Default styles are picked by
 * index, falling back to the first one. Merging copies properties, identified by numeric ids, from
 * two styles, and the source style wins on any clash. The size, color and spacing helpers turn raw
 * style values into usable numbers, falling back to Defaults when the relevant ids are absent.
 */
using System;
using System.Drawing;
using Aspose.Pub;

internal static class StyleHelper
{
	public static ParagraphStyle GetDefaultParagraphStyle(ParagraphStyle elementStyle, Document document)
	{
		// A negative index counts as 0, and an index past the end falls back to entry 0: index 7
		// with three defaults gives entry 0. An empty array throws.
		int index = ((elementStyle.DefaultStyleIndex < 0) ? 0 : elementStyle.DefaultStyleIndex);
		ParagraphStyle paragraphStyle;
		if (index >= document.DefaultParagraphStyles.Length)
		{
			paragraphStyle = document.DefaultParagraphStyles[0];
		}
		else
		{
			paragraphStyle = document.DefaultParagraphStyles[index];
		}
		return paragraphStyle;
	}

	public static TextStyle GetDefaultTextStyle(ParagraphStyle elementStyle, Document document)
	{
		// Same clamping as for paragraph styles, but checked against DefaultTextStyles, whose
		// length may differ.
		int index = ((elementStyle.DefaultStyleIndex < 0) ? 0 : elementStyle.DefaultStyleIndex);
		TextStyle textStyle;
		if (index >= document.DefaultTextStyles.Length)
		{
			textStyle = document.DefaultTextStyles[0];
		}
		else
		{
			textStyle = document.DefaultTextStyles[index];
		}
		return textStyle;
	}

	public static TextStyle MergeTextStyles(TextStyle source, TextStyle target)
	{
		TextStyle textStyle;
		// With no target, the source object itself is returned, not a copy.
		if (target == null)
		{
			textStyle = source;
		}
		else
		{
			TextStyle merged = new TextStyle();
			// Target ids absent from the source are copied first; then every source id is copied,
			// so source values win. Target {2,12} with source {12,46} takes 2 from the target and
			// 12 and 46 from the source. Ids that CopyTextProperty does not handle are dropped.
			foreach (int identifier in target.ToIdentifierArray())
			{
				if (Array.IndexOf<int>(source.ToIdentifierArray(), identifier) == -1)
				{
					StyleHelper.CopyTextProperty(identifier, target, merged);
				}
			}
			foreach (int identifier in source.ToIdentifierArray())
			{
				StyleHelper.CopyTextProperty(identifier, source, merged);
			}
			textStyle = merged;
		}
		return textStyle;
	}

	public static ParagraphStyle MergeParagraphStyles(ParagraphStyle source, ParagraphStyle target)
	{
		ParagraphStyle paragraphStyle;
		if (target == null)
		{
			paragraphStyle = source;
		}
		else
		{
			ParagraphStyle merged = new ParagraphStyle();
			// Same precedence rule as MergeTextStyles, applied to the paragraph id set.
			foreach (int identifier in target.ToIdentifierArray())
			{
				if (Array.IndexOf<int>(source.ToIdentifierArray(), identifier) == -1)
				{
					StyleHelper.CopyParagraphProperty(identifier, target, merged);
				}
			}
			foreach (int identifier in source.ToIdentifierArray())
			{
				StyleHelper.CopyParagraphProperty(identifier, source, merged);
			}
			paragraphStyle = merged;
		}
		return paragraphStyle;
	}

	public static Color GetTextColor(TextStyle elementStyle, Document document)
	{
		// A color applies only when id 46 or 68 is present and ColorIndex lies in
		// 0..Colors.Length-1; anything else gives the default color.
		if ((Array.IndexOf<int>(elementStyle.ToIdentifierArray(), 46) != -1 || Array.IndexOf<int>(elementStyle.ToIdentifierArray(), 68) != -1) && elementStyle.ColorIndex > -1)
		{
			if (elementStyle.ColorIndex < document.Colors.Length)
			{
				return document.Colors[elementStyle.ColorIndex];
			}
		}
		return Defaults.DefaultColor();
	}

	public static double GetTextSizeInPoints(TextStyle elementStyle)
	{
		// Ids 12 and 57 both carry RawTextSize. The raw value is scaled by a fixed factor, so
		// 127000 becomes 10.0.
		if (Array.IndexOf<int>(elementStyle.ToIdentifierArray(), 12) != -1 || Array.IndexOf<int>(elementStyle.ToIdentifierArray(), 57) != -1)
		{
			return (double)elementStyle.RawTextSize * 7.874015748031496E-05;
		}
		return Defaults.DefaultScale();
	}

	public static double GetLineSpacing(ParagraphStyle elementStyle, double fontSize)
	{
		double lineSpacingValue;
		// Lines multiplies the value by the font size, so 1.5 at size 12 gives 18; other types use
		// the value as is.
		if (elementStyle.LineSpacingType == LineSpacingType.Lines)
		{
			lineSpacingValue = elementStyle.LineSpacingValue * fontSize;
		}
		else
		{
			lineSpacingValue = elementStyle.LineSpacingValue;
		}
		return lineSpacingValue;
	}

	private static void CopyTextProperty(int styleId, TextStyle source, TextStyle target)
	{
		// This test covers every id from 2 to 32. Ids in that range with no case below (6–11, 13,
		// 14, 16, 17, 21, 24–29, 31) copy nothing.
		if ((styleId > 4 && styleId <= 32) || (styleId >= 2 && styleId <= 23) || styleId == 30 || styleId == 32)
		{
			switch (styleId)
			{
			case 2:
				target.SetIsBold(source.IsBold);
				// Every copy also adds the id to the target, so later checks on its id array see
				// the property as set.
				target.AddIdentifier(styleId);
				break;
			case 3:
				target.SetIsItalic(source.IsItalic);
				target.AddIdentifier(styleId);
				break;
			case 4:
				target.SetIsOutline(source.IsOutline);
				target.AddIdentifier(styleId);
				break;
			case 5:
				target.SetIsShadow(source.IsShadow);
				target.AddIdentifier(styleId);
				break;
			default:
				switch (styleId)
				{
				case 12:
					target.SetRawTextSize(source.RawTextSize);
					target.AddIdentifier(styleId);
					break;
				case 13:
				case 14:
				case 16:
				case 17:
				case 21:
					break;
				case 15:
					target.SetSuperscriptType(source.SuperscriptType);
					target.AddIdentifier(styleId);
					break;
				case 18:
					target.SetLocale(source.Locale);
					target.AddIdentifier(styleId);
					break;
				case 19:
					target.SetIsSmallCapsMode(source.IsSmallCapsMode);
					target.AddIdentifier(styleId);
					break;
				case 20:
					target.SetIsAllCapsMode(source.IsAllCapsMode);
					target.AddIdentifier(styleId);
					break;
				case 22:
					target.SetIsEmboss(source.IsEmboss);
					target.AddIdentifier(styleId);
					break;
				case 23:
					target.SetIsEngrave(source.IsEngrave);
					target.AddIdentifier(styleId);
					break;
				default:
					if (styleId == 30)
					{
						target.SetUnderlineType(source.UnderlineType);
						target.AddIdentifier(styleId);
					}
					else if (styleId == 32)
					{
						target.SetScaleValue(source.ScaleValue);
						target.AddIdentifier(styleId);
					}
					break;
				}
				break;
			}
		}
		else
		{
			// Outside 2–32, only 36, 46, 57 and 68 are copied. Ids 46 and 68 both set ColorIndex,
			// and 57 sets RawTextSize just as 12 does.
			switch (styleId)
			{
			case 36:
				target.SetFontIndex(source.FontIndex);
				target.AddIdentifier(styleId);
				break;
			case 37:
			case 38:
			case 39:
			case 40:
			case 41:
			case 42:
			case 43:
			case 44:
			case 45:
			case 47:
			case 48:
			case 49:
			case 50:
			case 51:
			case 52:
			case 53:
			case 54:
			case 55:
			case 56:
			case 58:
			case 59:
			case 60:
			case 61:
			case 62:
			case 63:
			case 64:
			case 65:
			case 66:
			case 67:
				break;
			case 46:
				target.SetColorIndex(source.ColorIndex);
				target.AddIdentifier(styleId);
				break;
			case 57:
				target.SetRawTextSize(source.RawTextSize);
				target.AddIdentifier(styleId);
				break;
			case 68:
				target.SetColorIndex(source.ColorIndex);
				target.AddIdentifier(styleId);
				break;
			default:
				return;
			}
		}
	}

	private static void CopyParagraphProperty(int styleId, ParagraphStyle source, ParagraphStyle target)
	{
		// The paragraph ids copied are 4, 12–14, 18 and 19 in this branch and 25, 52 and 87 in the
		// other; all other ids leave the target unchanged.
		if ((styleId >= 12 && styleId <= 19) || styleId == 4)
		{
			switch (styleId)
			{
			case 4:
				target.SetAlignmentType(source.Align);
				target.AddIdentifier(styleId);
				break;
			case 12:
				target.SetFirstLineIndent(source.FirstLineIndent);
				target.AddIdentifier(styleId);
				break;
			case 13:
				target.SetLeftIndent(source.LeftIndent);
				target.AddIdentifier(styleId);
				break;
			case 14:
				target.SetRightIndent(source.RightIndent);
				target.AddIdentifier(styleId);
				break;
			case 15:
			case 16:
			case 17:
				break;
			case 18:
				target.SetTopIndent(source.TopIndent);
				target.AddIdentifier(styleId);
				break;
			case 19:
				target.SetBottomIndent(source.BottomIndent);
				target.AddIdentifier(styleId);
				break;
			default:
				return;
			}
		}
		else
		{
			switch (styleId)
			{
			case 25:
				target.SetDefaultStyleIndex(source.DefaultStyleIndex);
				target.AddIdentifier(styleId);
				break;
			case 26:
			case 27:
			case 28:
			case 29:
			case 30:
			case 31:
			case 32:
			case 33:
			case 34:
			case 35:
			case 36:
			case 37:
			case 38:
			case 39:
			case 40:
			case 41:
			case 42:
			case 43:
			case 44:
			case 45:
			case 46:
			case 47:
			case 48:
			case 49:
			case 50:
			case 51:
				break;
			case 52:
				// Spacing type and value travel together under id 52, so a merged style takes both
				// of them from the same style.
				target.SetLineSpacingType(source.LineSpacingType);
				target.SetLineSpacingValue(source.LineSpacingValue);
				target.AddIdentifier(styleId);
				break;
			default:
				if (styleId == 87)
				{
					// Id 87 carries the list flag, the ordered flag and the bullet character as
					// one unit.
					target.SetIsList(source.IsList);
					target.SetIsOrderedList(source.IsOrderedList);
					target.SetUnorderedListChar(source.UnorderedListChar);
					target.AddIdentifier(styleId);
				}
				break;
			}
		}
	}
}

/*
 * Substring test with optional case folding, plus a non-null, non-empty check.
 */
using System;

internal sealed class StringHelpers
{
	internal static bool ContainsText(string target, string text, bool caseInsensitive)
	{
		bool contains;
		if (caseInsensitive)
		{
			// ToUpper follows the current culture; a null target or text throws.
			contains = target.ToUpper().Contains(text.ToUpper());
		}
		else
		{
			contains = target.Contains(text);
		}
		return contains;
	}

	internal static bool HasText(string target)
	{
		return !string.IsNullOrEmpty(target);
	}
}

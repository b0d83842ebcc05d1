using System;

internal sealed class StringHelpers
{
	/// <summary>
	/// Case-insensitive matching upper-cases both strings with the current culture; null arguments
	/// throw.
	/// </summary>
	internal static bool ContainsText(string target, string text, bool caseInsensitive)
	{
		bool flag = caseInsensitive;
		bool flag2;
		if (flag)
		{
			flag2 = target.ToUpper().Contains(text.ToUpper());
		}
		else
		{
			flag2 = target.Contains(text);
		}
		return flag2;
	}

	internal static bool HasText(string target)
	{
		return !string.IsNullOrEmpty(target);
	}
}

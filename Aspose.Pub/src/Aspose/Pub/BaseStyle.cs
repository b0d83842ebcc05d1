/*
 * Collects integer identifiers in insertion order; a style counts as empty until one is added, and
 * each subclass turns the identifiers into names.
 */
using System.Collections.Generic;

namespace Aspose.Pub;

public abstract class BaseStyle
{
	internal List<int> processedIdentifiers = new List<int>();

	public bool IsEmpty => processedIdentifiers.Count == 0;

	protected BaseStyle()
	{
	}

	internal int[] ToIdentifierArray()
	{
		return processedIdentifiers.ToArray();
	}

	internal string GetIdentifierNames()
	{
		return GetNamesOfAllProcessedIdentifiers();
	}

	/// <summary>
	/// Duplicates are kept, and the value is never checked.
	/// </summary>
	internal void AddIdentifier(int identifier)
	{
		processedIdentifiers.Add(identifier);
	}

	protected abstract string GetNamesOfAllProcessedIdentifiers();
}

/*
 * Fixed set of named values recoverable from their text. Each constructed token registers itself
 * by name, and the explicit string cast looks it up, throwing InvalidCastException for unknown
 * text.
 */
using System;
using System.Collections.Generic;

internal sealed class NamedToken
{
	private NamedToken(string text)
	{
		this.name = text;
		NamedToken.registry[this.name] = this;
	}

	public string GetName()
	{
		return this.name;
	}

	public static explicit operator NamedToken(string text)
	{
		NamedToken token;
		if (!NamedToken.registry.TryGetValue(text, out token))
		{
			throw new InvalidCastException();
		}
		return token;
	}

	public override string ToString()
	{
		return this.name;
	}

	/// <summary>
	/// Must stay declared above Primary and Secondary: static initializers run in text order, and
	/// their constructors write into this dictionary.
	/// </summary>
	private static readonly Dictionary<string, NamedToken> registry = new Dictionary<string, NamedToken>();

	public static readonly NamedToken Primary = new NamedToken(ResourceStrings.LookupString(1770623165));

	public static readonly NamedToken Secondary = new NamedToken(ResourceStrings.LookupString(1770623150));

	private readonly string name;
}

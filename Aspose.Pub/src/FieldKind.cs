/*
 * Defines a fixed set of field kinds, each pairing a resource-string name with a NamedToken
 * category. Every instance registers itself in a static dictionary under its full name, which is
 * the name, then a resource-string separator, then the category's name. The explicit string
 * conversion looks up that full name and throws InvalidCastException for anything unregistered.
 * ToString returns the same full name, so converting ToString output back gives the same instance.
 */
using System;
using System.Collections.Generic;

	internal sealed class FieldKind
	{
		private readonly string fullName;

		private readonly string name;

		private readonly NamedToken category;

		/// <summary>
		/// Runs during static initialization, once for each Code field below.
		/// </summary>
		private FieldKind(NamedToken token, string text)
		{
			category = token;
			name = text;
			fullName = name + ResourceStrings.LookupString(1770623168) + category.GetName();
			// Uses indexer assignment rather than Add, so if two kinds share a full name, the
			// later one silently replaces the earlier one in the registry.
			registry[fullName] = this;
		}

		/// <summary>
		/// Must stay declared above the Code fields. Static initializers run in text order and the
		/// constructor writes into this dictionary, so moving it lower would leave it null when the
		/// first kind is created.
		/// </summary>
		private static readonly Dictionary<string, FieldKind> registry = new Dictionary<string, FieldKind>();

		public static readonly FieldKind Code01 = new FieldKind(NamedToken.Primary, ResourceStrings.LookupString(1770623224));

		public static readonly FieldKind Code02 = new FieldKind(NamedToken.Primary, ResourceStrings.LookupString(1770624867));

		public static readonly FieldKind Code03 = new FieldKind(NamedToken.Primary, ResourceStrings.LookupString(1770624960));

		public static readonly FieldKind Code04 = new FieldKind(NamedToken.Primary, ResourceStrings.LookupString(1770624518));

		public static readonly FieldKind Code05 = new FieldKind(NamedToken.Primary, ResourceStrings.LookupString(1770624611));

		public static readonly FieldKind Code06 = new FieldKind(NamedToken.Primary, ResourceStrings.LookupString(1770624679));

		public static readonly FieldKind Code07 = new FieldKind(NamedToken.Primary, ResourceStrings.LookupString(1770624284));

		public static readonly FieldKind Code08 = new FieldKind(NamedToken.Primary, ResourceStrings.LookupString(1770624296));

		public static readonly FieldKind Code09 = new FieldKind(NamedToken.Primary, ResourceStrings.LookupString(1770624326));

		public static readonly FieldKind Code10 = new FieldKind(NamedToken.Primary, ResourceStrings.LookupString(1770624405));

		public static readonly FieldKind Code11 = new FieldKind(NamedToken.Primary, ResourceStrings.LookupString(1770624474));

		public static readonly FieldKind Code12 = new FieldKind(NamedToken.Primary, ResourceStrings.LookupString(1770624503));

		public static readonly FieldKind Code13 = new FieldKind(NamedToken.Primary, ResourceStrings.LookupString(1770624049));

		public static readonly FieldKind Code14 = new FieldKind(NamedToken.Primary, ResourceStrings.LookupString(1770624067));

		public static readonly FieldKind Code15 = new FieldKind(NamedToken.Primary, ResourceStrings.LookupString(1770624138));

		public static readonly FieldKind Code16 = new FieldKind(NamedToken.Primary, ResourceStrings.LookupString(1770624174));

		public static readonly FieldKind Code17 = new FieldKind(NamedToken.Primary, ResourceStrings.LookupString(1770625819));

		public static readonly FieldKind Code18 = new FieldKind(NamedToken.Primary, ResourceStrings.LookupString(1770625898));

		/// <summary>
		/// Code19, Code20, Code22 and Code23 are the only Secondary kinds; all the others are
		/// Primary.
		/// </summary>
		public static readonly FieldKind Code19 = new FieldKind(NamedToken.Secondary, ResourceStrings.LookupString(1770625971));

		public static readonly FieldKind Code20 = new FieldKind(NamedToken.Secondary, ResourceStrings.LookupString(1770625999));

		public static readonly FieldKind Code21 = new FieldKind(NamedToken.Primary, ResourceStrings.LookupString(1770626026));

		public static readonly FieldKind Code22 = new FieldKind(NamedToken.Secondary, ResourceStrings.LookupString(1770625595));

		public static readonly FieldKind Code23 = new FieldKind(NamedToken.Secondary, ResourceStrings.LookupString(1770625607));

		public string GetName()
		{
			return name;
		}

		public NamedToken GetCategory()
		{
			return category;
		}

		public static explicit operator FieldKind(string key)
		{
			// The key must be the full name, such as ToString output, not the short name from
			// GetName.
			if (registry.TryGetValue(key, out var value))
			{
				return value;
			}
			throw new InvalidCastException();
		}

		public override string ToString()
		{
			return fullName;
		}
	}

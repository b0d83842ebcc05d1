/*
 * Describes one indexed field (its name, value type, storage and keyword-processing flags) and
 * answers search-behaviour questions such as tokenized, case sensitive, wildcard or sortable from
 * those flags. A field whose own modifier is None falls back to a static, process-wide modifier
 * that SetGlobalKeywordProcessing replaces. That fallback is worked out on every read, so changing
 * the global takes effect on all such fields at once. Every conversion between values, Lucene
 * documents, queries and sort fields is forwarded to a shared encoder chosen by FieldType.
 */
using System;
using System.Collections.Generic;
using Priritia.Data.Index.Index.Fields.Types;
using Priritia.Data.Index.Utils;
using Interop.GalvoviaShared;
using Interop.Index;
using IFieldDefinition = Priritia.Data.Index.Index.Fields.IFieldDefinition;
using IInteropFieldDefinition = Interop.Index.IFieldDefinition;

namespace Priritia.Data.Index.Index.Fields
{
	public class FieldDefinition : IFieldDefinition, IInteropFieldDefinition
	{
		/// <summary>
		/// Static and shared by all instances; SetGlobalKeywordProcessing overwrites it.
		/// </summary>
		private static KeywordProcessingType GlobalKeywordProcessingType = KeywordProcessingType.KeywordProcessingTypeNone;

		/// <summary>
		/// Fallback modifier for every field whose own modifier is None; it is read through
		/// EffectiveProcessingModifier.
		/// </summary>
		private static KeywordProcessingModifier GlobalKeywordProcessingModifier =
			KeywordProcessingModifier.KeywordProcessingModStopWords | KeywordProcessingModifier.KeywordProcessingModNoLowerCaseOrBaseForm;

		/// <summary>
		/// None means "no modifier set here": EffectiveProcessingModifier then returns the global
		/// modifier. Because of this, a field cannot ask for an explicit empty modifier set.
		/// </summary>
		private const KeywordProcessingModifier DefaultKeywordProcessingModifier = KeywordProcessingModifier.KeywordProcessingModNone;

		private const KeywordProcessingType DefaultKeywordProcessingType = KeywordProcessingType.KeywordProcessingTypeNone;

		private const FieldType DefaultFieldType = FieldType.FieldTypeString;

		private const Lucene.Net.Documents.Field.Store DefaultStorage = Lucene.Net.Documents.Field.Store.YES;

		private static readonly Logger Log = LoggingFactory.GetLogger();

		/// <summary>
		/// One encoder instance per value type, shared by every field; encoders get the
		/// FieldDefinition on each call rather than holding it.
		/// </summary>
		private static readonly LongIntegerEncoder LongIntegerEncoder = new LongIntegerEncoder();

		private static readonly IntegerEncoder IntegerEncoder = new IntegerEncoder();

		private static readonly StringEncoder StringEncoder = new StringEncoder();

		private static readonly DateEncoder DateEncoder = new DateEncoder();

		private KeywordProcessingType _keywordProcessingType;
		private KeywordProcessingModifier _keywordProcessingModifier;

		/// <summary>
		/// Builds an unnamed string field that is stored and not internal, with no modifier of its
		/// own, so it follows the global one.
		/// </summary>
		public FieldDefinition()
		{
			FieldName = string.Empty;
			FieldType = DefaultFieldType;
			Store = DefaultStorage;
			IsInternal = false;
			_keywordProcessingType = KeywordProcessingType.KeywordProcessingTypeNone;
			_keywordProcessingModifier = DefaultKeywordProcessingModifier;
		}

		public FieldDefinition(string name, FieldType type, KeywordProcessingModifier keywordProcessingModifier = DefaultKeywordProcessingModifier,
			KeywordProcessingType keywordProcessingType = KeywordProcessingType.KeywordProcessingTypeNone,
			Lucene.Net.Documents.Field.Store storage = Lucene.Net.Documents.Field.Store.YES, bool isInternal = false)
		{
			FieldName = name;
			FieldType = type;
			Store = storage;
			IsInternal = isInternal;
			_keywordProcessingType = keywordProcessingType;
			_keywordProcessingModifier = keywordProcessingModifier;
		}

		/// <summary>
		/// Gives the same result as the constructor called with only a name and the string type.
		/// </summary>
		public static FieldDefinition MakeDefaultFieldDefinition(string fieldName)
		{
			return new FieldDefinition(fieldName, DefaultFieldType, DefaultKeywordProcessingModifier, DefaultKeywordProcessingType, DefaultStorage, false);
		}

		/// <summary>
		/// Not synchronized. Fields read the global modifier on each property access, so a change
		/// here applies at once to every field that has no modifier of its own.
		/// </summary>
		public static void SetGlobalKeywordProcessing(KeywordProcessingType processingType, KeywordProcessingModifier processingModifier)
		{
			GlobalKeywordProcessingType = processingType;
			GlobalKeywordProcessingModifier = processingModifier;
		}

		/// <summary>
		/// Pure helper that sets or clears flags on a given value. Example:
		/// StopWords|WildcardSearch with flags WildcardSearch and areFlagsSet false gives
		/// StopWords.
		/// </summary>
		public static KeywordProcessingModifier KeywordProcessingModifierSetFlags(KeywordProcessingModifier modifier, KeywordProcessingModifier flags, bool areFlagsSet)
		{
			if(!areFlagsSet)
			{
				return modifier & ~flags;
			}
			return modifier | flags;
		}

		public string FieldName { get; set; }

		public FieldType FieldType { get; set; }

		public bool IsInternal { get; private set; }

		/// <summary>
		/// The explicit interop implementations read and write the raw stored values, not the
		/// effective ones, so None here still means "use the global modifier".
		/// </summary>
		KeywordProcessingType IInteropFieldDefinition.KeywordProcessingType
		{
			get { return _keywordProcessingType; } 
			set { _keywordProcessingType = value; }
		}

		KeywordProcessingModifier IInteropFieldDefinition.KeywordProcessingModifier
		{
			get { return _keywordProcessingModifier; }
			set { _keywordProcessingModifier = value; }
		}

		public Lucene.Net.Documents.Field.Store Store { get; private set; }

		/// <summary>
		/// Returns the field's own type; no global fallback is applied here.
		/// </summary>
		public KeywordProcessingType EffectiveProcessingType
		{
			get
			{
				return _keywordProcessingType;
			}
		}

		/// <summary>
		/// Example: with the default global StopWords|NoLowerCaseOrBaseForm, a field whose modifier
		/// is None reports StopWords|NoLowerCaseOrBaseForm, while a field set to WildcardSearch
		/// reports only WildcardSearch; the two sets are not merged.
		/// </summary>
		public KeywordProcessingModifier EffectiveProcessingModifier
		{
			get
			{
				return _keywordProcessingModifier != DefaultKeywordProcessingModifier ? _keywordProcessingModifier : GlobalKeywordProcessingModifier;
			}
		}

		public bool IsAlwaysWildcardSearch
		{
			get
			{
				return (EffectiveProcessingModifier & KeywordProcessingModifier.KeywordProcessingModWildcardSearch) != 0;
			}
		}

		public bool IsStemming
		{
			get
			{
				return (EffectiveProcessingType & KeywordProcessingType.KeywordProcessingTypeStemming) != 0;
			}
		}

		public bool IsAlwaysPrefixedSearch
		{
			get
			{
				return (EffectiveProcessingModifier & KeywordProcessingModifier.KeywordProcessingModSearchForPrefix) != 0;
			}
		}

		public bool IsTokenized
		{
			get
			{
				// a field is not tokenized (is a single word) when KeywordProcessingModDontTokenize
				// or KeywordProcessingModSearchForWords is set
				return (EffectiveProcessingModifier & (KeywordProcessingModifier.KeywordProcessingModDontTokenize | KeywordProcessingModifier.KeywordProcessingModSearchForWords)) == 0;
			}
		}

		public bool IsBaseForm
		{
			get
			{
				// not using keyword processing modifiers KeywordProcessingModDontTokenize, KeywordProcessingModSearchForWords means map to base form.
				return (EffectiveProcessingModifier & (KeywordProcessingModifier.KeywordProcessingModDontTokenize | KeywordProcessingModifier.KeywordProcessingModSearchForWords)) == 0;
			}
		}

		/// <summary>
		/// With the default global modifier, a field that has no modifier of its own has
		/// NoLowerCaseOrBaseForm set and so reports case sensitive.
		/// </summary>
		public bool IsCaseSensitive
		{
			get
			{
				return (EffectiveProcessingModifier & KeywordProcessingModifier.KeywordProcessingModNoLowerCaseOrBaseForm) != 0;
			}
		}

		public bool IsSearchAllAble
		{
			get
			{
				// We don't allow to search all attributes for non tokenized field (i.e. single word field)
				return IsTokenized;
			}
		}

		public bool IsPrefixable
		{
			get { return true; } // all field are prefixable, otherwise it could break advanced indexing (Store)
		}

		public bool IsSortable
		{
			get { return !IsInternal; } // internal fields should not be sorted, otherwise it increase search time on those fields..
		}

		public bool IsWildcardable
		{
			get { return true; }
		}

		/// <summary>
		/// Copies the raw modifier, so a clone of a field that follows the global modifier keeps
		/// following it.
		/// </summary>
		public FieldDefinition Clone()
		{
			return new FieldDefinition(FieldName, FieldType, _keywordProcessingModifier, _keywordProcessingType, Store, IsInternal);
		}

		/// <summary>
		/// Starts from the effective modifier, so a field that was following the global one gets a
		/// copy of it with the flags added or removed, and it stops tracking later global changes.
		/// Example: with global StopWords|NoLowerCaseOrBaseForm and own None, setting
		/// WildcardSearch stores StopWords|NoLowerCaseOrBaseForm|WildcardSearch. If the result is
		/// None, the field falls back to the global modifier again.
		/// </summary>
		public void KeywordProcessingModifierSetFlags(KeywordProcessingModifier flagsToSet, bool isFlagSet)
		{
			_keywordProcessingModifier = isFlagSet ?
				EffectiveProcessingModifier | flagsToSet :
				EffectiveProcessingModifier & ~flagsToSet;
		}

		/// <summary>
		/// Chooses the encoder on each call from the current FieldType, so changing FieldType later
		/// changes every conversion. Unknown is logged and treated as string; any value outside the
		/// listed members throws NotImplementedException.
		/// </summary>
		public IEncoder GetEncoder()
		{
			switch(FieldType)
			{
			case FieldType.FieldTypeString:
				return StringEncoder;
			case FieldType.FieldTypeDate:
				return DateEncoder;
			case FieldType.FieldTypeInteger:
				return IntegerEncoder;
			case FieldType.FieldTypeLongInteger:
				return LongIntegerEncoder;
			case FieldType.FieldTypeUnknown:
				Log.Warn(string.Format("FieldDefinition: field '{0}' has unknown field type, assuming string type", FieldName));
				return StringEncoder;
			default:
				throw new NotImplementedException("Unknown field type: " + (int)FieldType);
			}
		}

		/// <summary>
		/// This and the methods below only forward to the encoder, passing this field where the
		/// encoder needs its name or flags.
		/// </summary>
		public string MakeQueryFieldOperand(string operation, string value)
		{
			return GetEncoder().MakeQueryFieldOperand(this, operation, value);
		}

		public Lucene.Net.Search.SortField MakeSortField(bool orderIsReversed)
		{
			return GetEncoder().MakeSortField(this, orderIsReversed);
		}

		public object GetFieldableProperty(Lucene.Net.Index.IIndexableField fieldable)
		{
			return GetEncoder().GetFieldableProperty(fieldable);
		}

		public object GetStoredProperty(string fieldStoredValue)
		{
			return GetEncoder().GetStoredProperty(fieldStoredValue);
		}

		public object GetDefaultFieldValue()
		{
			return GetEncoder().GetDefaultFieldValue();
		}

		public void AddFieldableIntoPropertyList(Lucene.Net.Index.IIndexableField fieldable, IPropertyList propertyList)
		{
			GetEncoder().AddFieldableIntoPropertyList(this, fieldable, propertyList);
		}

		public void AddFieldablesIntoPropertyList(IList<Lucene.Net.Index.IIndexableField> fieldableList, IPropertyList propertyList)
		{
			GetEncoder().AddFieldablesIntoPropertyList(this, fieldableList, propertyList);
		}

		public void AddFieldValueIntoDocument(object value, Lucene.Net.Documents.Document document)
		{
			GetEncoder().AddFieldValueIntoDocument(this, value, document);
		}
	}
}

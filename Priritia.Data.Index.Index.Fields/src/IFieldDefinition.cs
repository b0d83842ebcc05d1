/*
 * A read-only view of a field definition, used by search and indexing code. It gives the field's
 * name, type, effective keyword processing and the search flags derived from them. It also
 * converts the field's values to and from Lucene documents, property lists, query operands and
 * sort fields. FieldDefinition implements it by forwarding every conversion to its encoder.
 */
using System.Collections.Generic;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Interop.GalvoviaShared;
using Interop.Index;
using FieldType = Interop.Index.FieldType;

namespace Priritia.Data.Index.Index.Fields
{
	public interface IFieldDefinition
	{
		/// <summary>
		/// Returns the concrete FieldDefinition, not the interface.
		/// </summary>
		FieldDefinition Clone();
		string FieldName { get; }
		FieldType FieldType { get; }
		KeywordProcessingType EffectiveProcessingType { get; }
		KeywordProcessingModifier EffectiveProcessingModifier { get; }
		bool IsAlwaysWildcardSearch { get; }
		bool IsTokenized { get; }
		bool IsBaseForm { get; }
		bool IsCaseSensitive { get; }

		bool IsAlwaysPrefixedSearch { get; }

		bool IsStemming { get; }

		bool IsSearchAllAble { get; }

		string MakeQueryFieldOperand(string operation, string value);

		SortField MakeSortField(bool orderIsReversed);

		void AddFieldableIntoPropertyList(IIndexableField fieldable, IPropertyList propertyList);

		void AddFieldablesIntoPropertyList(IList<IIndexableField> fieldableList, IPropertyList propertyList);

		void AddFieldValueIntoDocument(object value, Document document);

		object GetFieldableProperty(IIndexableField fieldable);

		object GetStoredProperty(string fieldStoredValue);

		object GetDefaultFieldValue();
	}
}

/*
 * Converts one value type between property values, Lucene documents, stored strings, query
 * operands and sort fields. Methods that need field settings take the FieldDefinition as an
 * argument, which lets FieldDefinition share one encoder per type across all fields.
 */
using System.Collections.Generic;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Interop.GalvoviaShared;

namespace Priritia.Data.Index.Index.Fields.Types
{
	public interface IEncoder
	{
		void AddFieldValueIntoDocument(FieldDefinition fieldDefinition, object value, Document document);

		void AddFieldableIntoPropertyList(FieldDefinition fieldDefinition, IIndexableField fieldable, IPropertyList propertyList);

		void AddFieldablesIntoPropertyList(FieldDefinition fieldDefinition, IList<IIndexableField> fieldables, IPropertyList propertyList);

		object GetFieldableProperty(IIndexableField fieldable);

		SortField MakeSortField(FieldDefinition fieldDefinition, bool isReversed);

		string MakeQueryFieldOperand(FieldDefinition fieldDefinition, string op, string value);

		object GetStoredProperty(string fieldStoredValue);

		object GetDefaultFieldValue();
	}
}

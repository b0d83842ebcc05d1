/*
 * Stores a date as its tick count written as 16 upper-case, zero-padded hex digits, so that
 * Lucene's string order of terms matches date order. Values are indexed as single untokenized
 * terms, read back by parsing the hex into ticks, sorted with a string comparator, and queried by
 * turning each comparison operator into an inclusive term range over the same encoding. Failures
 * while encoding are rethrown as BadFieldEncodingException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

using Interop.GalvoviaShared;
using Priritia.Data.Index.Base.Lucene.Net.Search;

using LuceneIFieldable = Lucene.Net.Index.IIndexableField;
using LuceneDocument = Lucene.Net.Documents.Document;
using LuceneField = Lucene.Net.Documents.Field;
using LuceneSortField = Lucene.Net.Search.SortField;

namespace Priritia.Data.Index.Index.Fields.Types
{
    public class DateEncoder : IEncoder
    {
        #region IEncoder members

        public void AddFieldValueIntoDocument(FieldDefinition fieldDefinition, object value, LuceneDocument document)
        {
            string storedValue;

            try {
                // Accepts a boxed DateTime or a boxed long of ticks; any other type, or null,
                // makes the unboxing cast throw, and that is wrapped below. Example: 255 ticks
                // becomes "00000000000000FF".
                storedValue = String.Format("{0:X16}", value is DateTime ? ((DateTime)value).Ticks : (long)value);
            } catch (Exception e) {
               throw new BadFieldEncodingException(e.ToString());
            }

            // Not analyzed, so the whole hex string is one term that range queries can compare.
            var field = new LuceneField(fieldDefinition.FieldName, storedValue, fieldDefinition.Store,
                LuceneField.Index.NOT_ANALYZED_NO_NORMS);

            document.Add(field);
        }

        public void AddFieldableIntoPropertyList(FieldDefinition fieldDefinition, LuceneIFieldable fieldable, IPropertyList propertyList)
        {
            propertyList.Add(fieldDefinition.FieldName, GetFieldableProperty(fieldable));
        }

        public void AddFieldablesIntoPropertyList(FieldDefinition fieldDefinition, IList<LuceneIFieldable> fieldables, IPropertyList propertyList)
        {
            IEnumerable<object> properties = fieldables.Select(GetFieldableProperty);
            propertyList.Add(fieldDefinition.FieldName, properties.ToArray());
        }

        public object GetFieldableProperty(LuceneIFieldable fieldable)
        {
            return GetStoredProperty(fieldable.GetStringValue());
        }

        public object GetStoredProperty(string fieldStoredValue)
        {
            // Inverse of the encoding above: "00000000000000FF" parses back to 255 ticks.
            long ticks = long.Parse(fieldStoredValue, NumberStyles.HexNumber);
            return new DateTime(ticks);
        }

        public object GetDefaultFieldValue()
        {
            return DateTime.MinValue;
        }

        public LuceneSortField MakeSortField(FieldDefinition fieldDefinition, bool isReversed)
        {
            // A plain string comparison sorts correctly only because every stored value has the
            // same 16-digit width.
            return new LuceneSortField(fieldDefinition.FieldName, new StringComparatorSource(), isReversed);
        }

        public string MakeQueryFieldOperand(FieldDefinition fieldDefinition, string op, string value)
        {
            // the value might be enclosed in double quotes
            if (value[0] == '"') {
                // Drops both the first and the last character, so the closing quote is assumed to
                // be there; an empty value already throws at the index check.
                value = value.Substring(1, (value.Length - 2));
            }

            // Invariant culture, so the accepted date text does not depend on the machine's
            // locale; unparsable text throws FormatException.
            var dateValue = DateTime.Parse(value, CultureInfo.InvariantCulture);

            if (op.Equals("=")) {
                return string.Format("{0}:{1:X16}", fieldDefinition.FieldName, dateValue.Ticks);
            }
            else if (op.Equals(">=")) {
                // ulong.MaxValue formats as sixteen F digits, the highest possible term, so the
                // range is open at the top.
                return string.Format("{0}:[{1:X16} TO {2:X16}]", fieldDefinition.FieldName, dateValue.Ticks, ulong.MaxValue);
            }
            else if (op.Equals("<=")) {
                return string.Format("{0}:[{1:X16} TO {2:X16}]", fieldDefinition.FieldName, 0, dateValue.Ticks);
            }
            else if (op.Equals(">")) {
                // Ranges are inclusive, so the bound moves one tick past the given date to exclude
                // it.
                long dateValueTicksPlusOne = dateValue.Ticks + 1;
                return string.Format("{0}:[{1:X16} TO {2:X16}]", fieldDefinition.FieldName, dateValueTicksPlusOne, ulong.MaxValue);
            }
            else if (op.Equals("<")) {
                long dateValueTicksMinusOne = dateValue.Ticks;
                // Clamping keeps the bound from becoming -1, which X16 would print as sixteen F
                // digits and turn into a range covering every term.
                dateValueTicksMinusOne = (dateValueTicksMinusOne > 0 ? dateValueTicksMinusOne - 1 : 0);
                return string.Format("{0}:[{1:X16} TO {2:X16}]", fieldDefinition.FieldName, 0, dateValueTicksMinusOne);
            } else 
            {
                throw new NotSupportedException("DateEncoder: date fields only support the operators: = >= <= > <");
            }
        }

        #endregion
    }
}

/*
 * Stores a 64-bit integer as 16 upper-case hex digits after adding Int64.MinValue, which moves the
 * signed range onto 0 to ulong.MaxValue so that string order of the terms matches numeric order,
 * negatives included. Writing, reading back, sorting and query building all go through the same
 * pair of private conversions, which must stay exact inverses of each other. Comparison operators
 * become inclusive term ranges, with the edges at the ends of the range handled separately so that
 * unsigned arithmetic never wraps.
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
    public class LongIntegerEncoder : IEncoder
    {
        // !!! Never change the offset value and the computation based on it, but do the opposite (+ <> -) calling the computations
        private const Int64 StoringOffset = Int64.MinValue;
        
        #region IEncoder Members

        public void AddFieldValueIntoDocument(FieldDefinition fieldDefinition, object value, LuceneDocument document)
        {
            string storedValue;

            // long integer
            long longValue;
            try {
                // Boxed Int32 is widened first; any other boxed type, or null, makes the unboxing
                // cast throw and is reported as BadFieldEncodingException.
                longValue = (value is Int32) ? System.Convert.ToInt64((Int32) value) : (Int64)value;
                // Examples: long.MinValue is stored as "0000000000000000", -1 as
                // "7FFFFFFFFFFFFFFF", 0 as "8000000000000000" and long.MaxValue as
                // "FFFFFFFFFFFFFFFF".
                storedValue = String.Format("{0:X16}", LongToStoredULong(longValue));
            } catch (Exception e) {
                throw new BadFieldEncodingException(e.ToString());
            }
            
            // Indexed untokenized so the hex string stays a single comparable term.
            var field = new LuceneField(fieldDefinition.FieldName, storedValue, fieldDefinition.Store,
                LuceneField.Index.NOT_ANALYZED_NO_NORMS);
            
            // add the field to the document
            document.Add(field);
        }

        public void AddFieldableIntoPropertyList(FieldDefinition fieldDefinition, LuceneIFieldable fieldable, IPropertyList propertyList)
        {
            propertyList.Add(fieldDefinition.FieldName, StoredULongFieldableToLong(fieldable));
        }

        public void AddFieldablesIntoPropertyList(FieldDefinition fieldDefinition, IList<LuceneIFieldable> fieldables, IPropertyList propertyList)
        {
            IEnumerable<Int64> properties = fieldables.Select(StoredULongFieldableToLong);
            // Each field decodes to its own Int64, and the result is added as one array under the
            // field name.
            propertyList.Add(fieldDefinition.FieldName, properties.ToArray());
        }

        public object GetFieldableProperty(LuceneIFieldable fieldable)
        {
            return StoredULongFieldableToLong(fieldable);
        }

        public object GetDefaultFieldValue()
        {
            // No default value here, unlike the date encoder's DateTime.MinValue.
            return null;
        }

        public LuceneSortField MakeSortField(FieldDefinition fieldDefinition, bool isReversed)
        {
            // String comparison orders correctly because every stored value has the same fixed
            // width and the offset keeps negatives below positives.
            return new LuceneSortField(fieldDefinition.FieldName, new StringComparatorSource(), isReversed);
        }

        public string MakeQueryFieldOperand(FieldDefinition fieldDefinition, string op, string value)
        {
            // the value might be enclosed in double quotes
            if (value[0] == '\"') {
                // Removes the first and last character, assuming a matching closing quote; an
                // empty value already throws at the index check.
                value = value.Substring(1, (value.Length - 2));
            }

            if (op.Equals("=")) {
                // Example: "5" becomes 5 + Int64.MinValue, stored as 0x8000000000000005, giving
                // "field:8000000000000005".
                return string.Format("{0}:{1:X16}", fieldDefinition.FieldName, StringToStoredULong(value));
            }
            else if (op.Equals(">=")) {
                return string.Format("{0}:[{1:X16} TO {2:X16}]", fieldDefinition.FieldName, StringToStoredULong(value), ulong.MaxValue);
            }
            else if (op.Equals("<=")) {
                // Zero formats as sixteen 0 digits, the lowest possible term, so the range is open
                // at the bottom.
                return string.Format("{0}:[{1:X16} TO {2:X16}]", fieldDefinition.FieldName, 0, StringToStoredULong(value));
            }
            else if (op.Equals(">")) {
                var storedValue = StringToStoredULong(value);
                // For long.MaxValue the stored value is ulong.MaxValue and adding one would wrap
                // to 0, making the range match every value.
                if (storedValue < ulong.MaxValue) {
                    return string.Format("{0}:[{1:X16} TO {2:X16}]", fieldDefinition.FieldName, storedValue + 1, ulong.MaxValue);
                } else {
                    // fake  non-existant values using terms that:
                    // - will result in empty results
                    // - will report documents with this field (for "Not" functionality)
                    // - will work with term.CompareTo
                    return string.Format("{0}:[T00B1G3200000000 TO BEUSED3200000000]", fieldDefinition.FieldName);
                }
            }
            else if (op.Equals("<")) {
                // long.Parse of text that is not a number or exceeds the Int64 range throws here
                // and is not wrapped.
                var storedValue = StringToStoredULong(value);
                // For long.MinValue the stored value is 0 and subtracting one would wrap to
                // ulong.MaxValue, making the range match every value.
                if (storedValue > 0) {
                    return string.Format("{0}:[{1:X16} TO {2:X16}]", fieldDefinition.FieldName, 0, storedValue - 1);
                } else {
                    // fake  non-existant values using terms that:
                    // - will result in empty results
                    // - will report documents with this field (for "Not" functionality)
                    // - will work with term.CompareTo
                    return string.Format("{0}:[T00SMALL00000000 TO BEUSED3200000000]", fieldDefinition.FieldName);
                }
            }
            else 
            {
                throw new NotSupportedException("LongIntegerEncoder: long integer fields only support the operators: = >= <= > <");
            }
        }

        public object GetStoredProperty(string fieldStoredValue)
        {
            // Parsing as signed hex reads the top bit as the sign, so "8000000000000005" becomes
            // Int64.MinValue + 5, and subtracting the offset gives 5.
            return StoredULongToLong(long.Parse(fieldStoredValue, NumberStyles.HexNumber));
        }

        #endregion

        private static Int64 StoredULongFieldableToLong(LuceneIFieldable fieldable)
        {
            // Same decoding as GetStoredProperty, starting from the field's string value.
            return StoredULongToLong(long.Parse(fieldable.GetStringValue(), NumberStyles.HexNumber));
        }

        private static Int64 StoredULongToLong(Int64 value)
        {
            // Undoes the addition in LongToStoredULong.
            return value - StoringOffset;
        }

        private static UInt64 StringToStoredULong(string longValue)
        {
            // Plain decimal parse with the current culture, after which the text is encoded like a
            // stored value.
            return LongToStoredULong(long.Parse(longValue));
        }

        private static UInt64 LongToStoredULong(Int64 value)
        {
        	unchecked
        	{
	            // Wrap-around is intended: adding Int64.MinValue flips the sign bit, so
	            // reinterpreting the result as unsigned preserves order.
	            return (UInt64)(value + StoringOffset);
        	}
        }
    }
}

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
    /// <summary>
    /// Signed ints are shifted into unsigned space so the fixed-width hex terms sort in numeric
    /// order.
    /// </summary>
    public class IntegerEncoder : IEncoder
    {
        // !!! Never change the offset value and the computation based on it, but do the opposite (+ <> -) calling the computations
        private const int StoringOffset = Int32.MinValue;

        #region IEncoder Members

        public void AddFieldValueIntoDocument(FieldDefinition fieldDefinition, object value, LuceneDocument document)
        {
            String storedValue;

            // integer
            try {
                // Only a boxed int is accepted; a long or other type fails the unbox and is
                // wrapped.
                storedValue = String.Format("{0:X8}", IntToStoredUInt((int)value));
            } catch (Exception e) {
                throw new BadFieldEncodingException(e.ToString());
            }

            var field = new LuceneField(fieldDefinition.FieldName, storedValue, fieldDefinition.Store,
                LuceneField.Index.NOT_ANALYZED_NO_NORMS);

            // add the field to the document
            document.Add(field);
        }

        public void AddFieldableIntoPropertyList(FieldDefinition fieldDefinition, LuceneIFieldable fieldable, Interop.GalvoviaShared.IPropertyList propertyList)
        {
            propertyList.Add(fieldDefinition.FieldName, StoredUIntFieldableToInt(fieldable));
        }

        public void AddFieldablesIntoPropertyList(FieldDefinition fieldDefinition, IList<LuceneIFieldable> fieldables, Interop.GalvoviaShared.IPropertyList propertyList)
        {
            IEnumerable<Int32> properties = fieldables.Select(StoredUIntFieldableToInt);
            propertyList.Add(fieldDefinition.FieldName, properties.ToArray());
        }

        public object GetFieldableProperty(LuceneIFieldable fieldable)
        {
            return StoredUIntFieldableToInt(fieldable);
        }

        public object GetDefaultFieldValue()
        {
            // No default, unlike dates and strings.
            return null;
        }

        public LuceneSortField MakeSortField(FieldDefinition fieldDefinition, bool isReversed)
        {
            return new LuceneSortField(fieldDefinition.FieldName, new StringComparatorSource(), isReversed);
        }

        public string MakeQueryFieldOperand(FieldDefinition fieldDefinition, string op, string value)
        {
            // the value might be enclosed in double quotes
            if (value[0] == '\"') {
                value = value.Substring(1, (value.Length - 2));
            }

            // Consider that native code stores ints converting from host byte order to network 
            // byte order, however for string searches only ASCII characters are used, which are 
            // always one byte per character. Thus endianness conversion does not apply here for
            // byte sequences, as only the reversed byte sequence would differ, not the value.
            //
            // Hence we can skip Host-Network conversions.
            if (op.Equals("=")) {
                return string.Format("{0}:{1:X8}", fieldDefinition.FieldName, StringToStoredUInt(value));
            }
            else if (op.Equals(">=")) {
                return string.Format("{0}:[{1:X8} TO {2:X8}]", fieldDefinition.FieldName, StringToStoredUInt(value), uint.MaxValue);
            }
            else if (op.Equals("<=")) {
                return string.Format("{0}:[{1:X8} TO {2:X8}]", fieldDefinition.FieldName, 0, StringToStoredUInt(value));
            }
            else if (op.Equals(">")) {
                var storedValue = StringToStoredUInt(value);
                // At uint.MaxValue, adding one would wrap to zero and match everything.
                if (storedValue < uint.MaxValue) {
                    return string.Format("{0}:[{1:X8} TO {2:X8}]", fieldDefinition.FieldName, storedValue + 1, uint.MaxValue);
                } else {
                    // fake  non-existant values using terms that:
                    // - will result in empty results
                    // - will report documents with this field (for "Not" functionality)
                    // - will work with term.CompareTo
                    return string.Format("{0}:[T00B1G32 TO BEUSED32]", fieldDefinition.FieldName);
                }
            }
            else if (op.Equals("<")) {
                var storedValue = StringToStoredUInt(value);
                // At zero, subtracting one would wrap to uint.MaxValue and match everything.
                if (storedValue > 0) {
                    return string.Format("{0}:[{1:X8} TO {2:X8}]", fieldDefinition.FieldName, 0, storedValue - 1);
                } else {
                    // fake  non-existant values using terms that:
                    // - will result in empty results
                    // - will report documents with this field (for "Not" functionality)
                    // - will work with term.CompareTo
                    return string.Format("{0}:[T00SMALL TO BEUSED32]", fieldDefinition.FieldName);
                }
            }
            else 
            {
                throw new NotSupportedException("IntegerEncoder: integer fields only support the operators: = >= <= > <");
            }
        }

        public object GetStoredProperty(string fieldStoredValue)
        {
            // Parsing as int reads 80000000 as Int32.MinValue; subtracting the offset then wraps
            // it back to 0.
            return StoredUIntToInt(int.Parse(fieldStoredValue, NumberStyles.HexNumber));
        }

        #endregion

        private static Int32 StoredUIntFieldableToInt(LuceneIFieldable fieldable)
        {
            return StoredUIntToInt(int.Parse(fieldable.GetStringValue(), NumberStyles.HexNumber));
        }

        private static Int32 StoredUIntToInt(Int32 value)
        {
            // Subtraction undoes the addition in IntToStoredUInt; the two must always stay
            // inverse.
            return value - StoringOffset;
        }

        private static UInt32 StringToStoredUInt(string intValue)
        {
            // Throws FormatException or OverflowException for text that is not a 32-bit integer.
            return IntToStoredUInt(int.Parse(intValue));
        }

        private static UInt32 IntToStoredUInt(Int32 value)
        {
            // Unchecked so overflow of the addition wraps instead of throwing even in checked
            // builds.
            return unchecked((UInt32)(value + StoringOffset));
        }
    }
}

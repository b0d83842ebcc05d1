/*
 * Declares the interop contract for index field settings and per-field value counts. A field's
 * keyword processing is a stemming type plus combinable modifier flags. A count map hands out
 * iterators that walk one field's values, each with the number of documents that hold it.
 */
using System;

namespace Interop.Index
{
    /// <summary>
    /// The keyword processing settings of one index field.
    /// </summary>
    public interface IFieldDefinition
    {
        KeywordProcessingType KeywordProcessingType { get; set; }
        KeywordProcessingModifier KeywordProcessingModifier { get; set; }
    }

    /// <summary>
    /// Value counts of one or more fields, addressed by field index.
    /// </summary>
    public interface IFieldValueCountMap
    {
        IFieldValueCountMapIterator EnumValues(uint index);
        IFieldValueCountMapIterator EnumValuesReverse(uint index);
        string get_FieldName(uint index);
        uint FieldCount { get; }
    }

    public interface IFieldValueCountMapIterator
    {
        /// <summary>
        /// Gives the value at the cursor together with its matching-document count, both through
        /// out parameters.
        /// </summary>
        void Current(out object fieldValue, out uint matchingDocs);
        void Next();
        void Reset();
        bool AtEnd { get; }
    }

    public enum FieldType
    {
        FieldTypeUnknown = 0,
        FieldTypeString = 1,
        FieldTypeDate = 2,
        FieldTypeInteger = 3,
        FieldTypeLongInteger = 4
    }

    [Flags]
    public enum KeywordProcessingType
    {
        KeywordProcessingTypeNone = 0,
        KeywordProcessingTypeStemming = 1
    }

    /// <summary>
    /// Flags, so modifiers combine by OR; for example, StopWords | SearchForPrefix gives 0x21.
    /// </summary>
    [Flags]
    public enum KeywordProcessingModifier
    {
        KeywordProcessingModNone = 0,
        KeywordProcessingModStopWords = 0x1,
        KeywordProcessingModNoLowerCaseOrBaseForm = 0x2,
        KeywordProcessingModNoBaseForm = 0x4,
        KeywordProcessingModDontTokenize = 0x8,
        KeywordProcessingModSearchForWords = 0x10,
        KeywordProcessingModSearchForPrefix = 0x20,
        KeywordProcessingModWildcardSearch = 0x40
    }
}

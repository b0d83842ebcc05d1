using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using Interop.GalvoviaShared;
using Interop.Index;
using Priritia.Data.Index.Base.Lucene.Net.Search;

using LuceneIFieldable = Lucene.Net.Index.IIndexableField;
using LuceneDocument = Lucene.Net.Documents.Document;
using LuceneField = Lucene.Net.Documents.Field;
using LuceneSortField = Lucene.Net.Search.SortField;

namespace Priritia.Data.Index.Index.Fields.Types
{
    /// <summary>
    /// Strings are indexed analyzed; a lowercased, unanalyzed copy under a leading-underscore name
    /// is added when prefix, wildcard or sort use needs the whole value.
    /// </summary>
    public class StringEncoder : IEncoder
    {
        #region IEncoder Members

        private static bool NeedsUntokenizedField(FieldDefinition fieldDefinition)
        {
            // Untokenized fields are already whole terms, so no copy is needed.
            return fieldDefinition.IsTokenized && (fieldDefinition.IsPrefixable || fieldDefinition.IsWildcardable || fieldDefinition.IsSortable);
        }

        private static string UntokenizedFieldName(string tokenizedFieldName)
        {
            return "_" + tokenizedFieldName;
        }

        private static void AddStringFieldValueIntoDocument(FieldDefinition fieldDefinition, string value, LuceneDocument document)
        {
            var field = new LuceneField(fieldDefinition.FieldName, value, fieldDefinition.Store, LuceneField.Index.ANALYZED);
            document.Add(field);

            if (NeedsUntokenizedField(fieldDefinition)) {
                // Lowercased here, so wildcard queries on the copy must also be lowercased.
                document.Add(new LuceneField(UntokenizedFieldName(fieldDefinition.FieldName), value.ToLower(), LuceneField.Store.NO, LuceneField.Index.NOT_ANALYZED_NO_NORMS));
            }
        }

        public void AddFieldValueIntoDocument(FieldDefinition fieldDefinition, object value, LuceneDocument document)
        {
            if (value is ITokenizableFieldValue tokenizableFieldValue) {
                value = tokenizableFieldValue.Value;
            }
            try {
                var values = value as Array;
                if (values != null) {
                    foreach (var val in values) {
                        // Each array element becomes its own field instance under the same name; a
                        // non-string element fails the cast.
                        AddStringFieldValueIntoDocument(fieldDefinition, (string)val, document);
                    }
                } else {
                    AddStringFieldValueIntoDocument(fieldDefinition, (string)value, document);
                }
            } catch (InvalidCastException e) {
                throw new BadFieldEncodingException(e.ToString());
            }

        }

        public void AddFieldableIntoPropertyList(FieldDefinition fieldDefinition, LuceneIFieldable fieldable, IPropertyList propertyList)
        {
            propertyList.Add(fieldDefinition.FieldName, GetFieldableProperty(fieldable));
        }

        public void AddFieldablesIntoPropertyList(FieldDefinition fieldDefinition, IList<LuceneIFieldable> fieldable, IPropertyList propertyList)
        {
            IEnumerable<string> properties = fieldable.Select(f => (string)GetFieldableProperty(f));
            propertyList.Add(fieldDefinition.FieldName, properties.ToArray());
        }

        public object GetFieldableProperty(LuceneIFieldable fieldable)
        {
            return fieldable.GetStringValue();
        }

        public object GetStoredProperty(string fieldStoredValue)
        {
            return fieldStoredValue;
        }

        public object GetDefaultFieldValue()
        {
            return string.Empty;
        }

        public LuceneSortField MakeSortField(FieldDefinition fieldDefinition, bool isReversed)
        {
            var luceneFieldName = fieldDefinition.FieldName;

            if (NeedsUntokenizedField(fieldDefinition)) {
                luceneFieldName = UntokenizedFieldName(fieldDefinition.FieldName);
            }

            // Sorting uses the copy when present, since sorting on analyzed tokens would order by
            // a single token.
            return new LuceneSortField(luceneFieldName, new StringComparatorSource(), isReversed);
        }

        public string MakeQueryFieldOperand(FieldDefinition fieldDefinition, string op, string value)
        {
            if (!op.Equals("=")) {
                throw new NotSupportedException("StringEncoder: string fields only support the = operator");
            }

            // values can be enclosed in double quotes -> remove them
            if (value.StartsWith("\"")) {
                //we know that it starts with a "
                value = Regex.Replace(value, "^\"", string.Empty);
                // A quoted value skips automatic prefixing, so quotes request an exact match.
                value = Regex.Replace(value, "\"$", string.Empty);

            //if not and field is prefixable and value doesn't end with a "*" -> add one
            } else if (fieldDefinition.IsAlwaysPrefixedSearch && !value.EndsWith("*")) {
               value = string.Format("{0}*", value);
            }

            //always add wildcards if fieldDefinition.IsAlwaysWildcardSearch
            if (fieldDefinition.IsAlwaysWildcardSearch) {
                if (!value.StartsWith("*")) {
                    value = string.Format("*{0}", value);
                }
                if (!value.EndsWith("*")) {
                    value = string.Format("{0}*", value);
                }
            }

            // Runs before general escaping because it escapes its input itself.
            var patched = SysUriQueryFieldPatchIfRequired(fieldDefinition, value);
            if (patched != null) {
                return patched;
            }

            // Backslash-escapes every character but word characters and stars, so query syntax in
            // the value is taken literally.
            value = Regex.Replace(value, @"[^\w\*]", @"\$&");

            // if the value starts or ends with a star, we will need to perform a
            // TermQuery for searches without wildcard field, and a WildcardQuery
            // for the wildcard field, so we need to ignore case
            if (value.StartsWith("*") || value.EndsWith("*")) {
                if (!fieldDefinition.IsCaseSensitive) {
                    // Wildcard terms are not analyzed, so case must match the lowercased indexed
                    // terms here.
                    value = value.ToLower();
                }

                if (NeedsUntokenizedField(fieldDefinition)) {
                    // Searches both the analyzed tokens and the whole-value copy, so a match in
                    // either counts.
                    return string.Format("({0}:{2} OR {1}:{2})", fieldDefinition.FieldName, UntokenizedFieldName(fieldDefinition.FieldName), value);
                }
            }

            if (String.IsNullOrEmpty(value)) {
                // An empty value becomes a match-all wildcard on the field.
                value = "*";
            }

            return string.Format("{0}:{1}", fieldDefinition.FieldName, value);
        }

        private string SysUriQueryFieldPatchIfRequired(FieldDefinition fieldDefinition, string value)
        {
            if (fieldDefinition.FieldName != FieldDefinitions.Field.SYS_FIELD_URI) {
                return null;
            }

            // Only applies to sys_uri values ending in a backslash and a question mark, e.g.
            // c:\dir\? for the entries directly in c:\dir; the value is not escaped yet.
            if (!value.EndsWith("\\?")) {
                return null;
            }

            if (!fieldDefinition.IsCaseSensitive) {
                value = value.ToLower();
            }

            if (NeedsUntokenizedField(fieldDefinition)) {
                // The result only queries the analyzed field, so the lowercased copy is never
                // searched.
                throw new NotSupportedException("StringEncoder: the sys_uri query patch does not support untokenized fields");
            }

            // replace \? with \* to prevent any false positives in search results (but
            // we will still get quite a few anyway)
            var patchedQuery = Regex.Replace(value, @"\\\?", @"\*");

            // match two chars after, i.e. "\?*" to filter out _most_ matches with
            // "subdirectories only"
            var doublePatchedQuery = Regex.Replace(value, @"\\\?", @"\*\*");

            // escape manually, we don't want to escape \* and \?
            patchedQuery = Regex.Replace(patchedQuery, @"[^\w\*]", @"\$&");
            // A single star matches at least the base value; excluding two trailing characters
            // keeps mostly entries one level below.
            doublePatchedQuery = Regex.Replace(doublePatchedQuery, @"[^\w\*]", @"\$&");

            // sys_uri:v1218tmpwin\* AND NOT sys_uri:v1218tmpwin\*\*
            return string.Format("({0}:{1} AND NOT {0}:{2})", fieldDefinition.FieldName,
                patchedQuery, doublePatchedQuery);
        }

        #endregion
    }
}

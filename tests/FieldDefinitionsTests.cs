/*
 * Exercises the field-definition registry: built-in defaults such as date and size, overrides
 * added and removed by name, the search-all fields that tokenized strings feed, per-field wildcard
 * flags, and the per-field analyzer built from the definitions. Each test builds and disposes its
 * own FieldDefinitions, so overrides made in one test never reach another.
 */
using System.Collections.Generic;
using Interop.Index;
using Priritia.Data.Index.Index.Fields;
using Xunit;
using FieldType = Interop.Index.FieldType;

namespace Priritia.Tests
{
    public class FieldDefinitionsTests
    {
        [Fact]
        public void DefaultsOverridesAndUnknownNames()
        {
            using (var definitions = new FieldDefinitions())
            {
                // Both the indexer and GetFieldDefinition resolve built-in names, and neither
                // lookup counts as an override, so HasDefinitionOverrides is still false
                // afterwards.
                Assert.Equal(FieldType.FieldTypeDate, definitions["date"].FieldType);
                Assert.Equal(FieldType.FieldTypeLongInteger, definitions.GetFieldDefinition("size").FieldType);
                Assert.False(definitions.HasDefinitionOverrides);

                // The name title already has a built-in string default. Adding an integer
                // definition for it replaces that default, and lookups return this very instance
                // until it is removed.
                var title = new FieldDefinition("title", FieldType.FieldTypeInteger);
                definitions.Add("title", title);
                Assert.Same(title, definitions.GetFieldDefinition("title"));
                // Adding the same name a second time throws ArgumentException, in the way a
                // dictionary Add does.
                Assert.Throws<System.ArgumentException>(() => definitions.Add("title", title));
                // Remove reports true for an existing override, and the name then falls back to
                // its built-in string default.
                Assert.True(definitions.Remove("title"));
                Assert.Equal(FieldType.FieldTypeString, definitions["title"].FieldType);

                // An unknown name is made a default string definition and kept as an override.
                var unknown = definitions.GetFieldDefinition("nosuchfield");
                Assert.Equal(FieldType.FieldTypeString, unknown.FieldType);
                Assert.Same(unknown, definitions.GetFieldDefinition("nosuchfield"));
                Assert.True(definitions.HasDefinitionOverrides);
                // Unlike GetFieldDefinition, the indexer does not create a definition for an
                // unknown name. It throws KeyNotFoundException instead.
                Assert.Throws<KeyNotFoundException>(() => definitions["othermissing"]);

                // Clear drops every override, including the one created by the lookup above, so
                // that name is no longer contained.
                definitions.Clear();
                Assert.False(definitions.HasDefinitionOverrides);
                Assert.False(definitions.ContainsKey("nosuchfield"));
            }
        }

        [Fact]
        public void WildcardFieldsAndSearchAllDefinitions()
        {
            using (var definitions = new FieldDefinitions())
            {
                // The search-all definitions come in a fixed order: lucene_content, then
                // all_string, then all_string_wildcard.
                var searchAll = definitions.GetSearchAllFieldDefinitions();
                Assert.Equal(new[] { "lucene_content", "all_string", "all_string_wildcard" }, new[] { searchAll[0].FieldName, searchAll[1].FieldName, searchAll[2].FieldName });

                // A tokenized string field maps to all_string. Date, size and a string definition
                // marked as not tokenized map to no search-all field and give null.
                Assert.Equal("all_string", definitions.GetSearchAllFieldDefinitionFor(definitions["title"]).FieldName);
                Assert.Null(definitions.GetSearchAllFieldDefinitionFor(definitions["date"]));
                Assert.Null(definitions.GetSearchAllFieldDefinitionFor(definitions["size"]));
                Assert.Null(definitions.GetSearchAllFieldDefinitionFor(
                    new FieldDefinition("word", FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModDontTokenize)));

                // Each listed name is flagged, and a name not yet known, such as newfield, gets a
                // definition created for it. A flagged field then maps to all_string_wildcard
                // instead of all_string.
                definitions.SetWildcardFields(new[] { "title", "newfield" }, true);
                Assert.True(definitions["title"].IsAlwaysWildcardSearch);
                Assert.True(definitions["newfield"].IsAlwaysWildcardSearch);
                Assert.Equal("all_string_wildcard", definitions.GetSearchAllFieldDefinitionFor(definitions["title"]).FieldName);

                // Passing false clears the flag, but only for the names listed.
                definitions.SetWildcardFields(new[] { "title" }, false);
                Assert.False(definitions["title"].IsAlwaysWildcardSearch);
            }
        }

        [Fact]
        public void AnalyzerFollowsTheFieldKind()
        {
            using (var definitions = new FieldDefinitions())
            {
                definitions.Add("code", new FieldDefinition("code", FieldType.FieldTypeString,
                    KeywordProcessingModifier.KeywordProcessingModDontTokenize | KeywordProcessingModifier.KeywordProcessingModNoLowerCaseOrBaseForm));
                definitions.Add("tag", new FieldDefinition("tag", FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModDontTokenize));
                // A default date overridden by a tokenized string takes the standard analyzer.
                definitions.Add("creationdate", new FieldDefinition("creationdate", FieldType.FieldTypeString));
                // The analyzer is fetched after the overrides are added, and the assertions expect
                // it to follow them.
                var analyzer = definitions.GetAnalyzer();
                Assert.Equal(new[] { "hello", "world" }, TestIndex.Tokens(analyzer, "creationdate", "Hello World"));

                // Tokenized string: split and lowercased.
                Assert.Equal(new[] { "hello", "world" }, TestIndex.Tokens(analyzer, "title", "Hello World"));
                // Dates and integers: one token, as written.
                Assert.Equal(new[] { "08D0 AB" }, TestIndex.Tokens(analyzer, "date", "08D0 AB"));
                // The name isremote is not added in this test, so the single-token handling it
                // gets comes from its built-in definition.
                Assert.Equal(new[] { "8000 000A" }, TestIndex.Tokens(analyzer, "isremote", "8000 000A"));
                // Single words: case sensitive keeps the case, otherwise one lowercased token.
                Assert.Equal(new[] { "Hello World" }, TestIndex.Tokens(analyzer, "code", "Hello World"));
                // The tag field lacks the NoLowerCaseOrBaseForm modifier, so its single token is
                // lowercased, unlike the one for code.
                Assert.Equal(new[] { "hello world" }, TestIndex.Tokens(analyzer, "tag", "Hello World"));
                // The built-in long integer field size keeps its text as one unchanged token, like
                // the other numeric fields.
                Assert.Equal(new[] { "8000 000A" }, TestIndex.Tokens(analyzer, "size", "8000 000A"));
            }
        }
    }
}

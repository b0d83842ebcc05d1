using System;
using System.Linq;
using Interop.Index;
using Lucene.Net.Documents;
using Lucene.Net.Search;
using Priritia.Data.Index.Index.Fields;
using Priritia.Data.Index.Index.Fields.Types;
using Xunit;
using FieldType = Interop.Index.FieldType;

namespace Priritia.Tests
{
    public class EncoderTests
    {
        private static readonly FieldDefinition Name = new FieldDefinition("name", FieldType.FieldTypeString);
        private static readonly FieldDefinition Count = new FieldDefinition("count", FieldType.FieldTypeInteger);
        private static readonly FieldDefinition Size = new FieldDefinition("bytes", FieldType.FieldTypeLongInteger);
        private static readonly FieldDefinition When = new FieldDefinition("when", FieldType.FieldTypeDate);

        private static TestIndex IndexOf(FieldDefinitions definitions, FieldDefinition field, params object[] values)
        {
            definitions.Add(field.FieldName, field);
            var index = new TestIndex(definitions.GetAnalyzer());
            foreach (var value in values)
            {
                var document = new Document();
                field.AddFieldValueIntoDocument(value, document);
                document.Add(new Field("id", value.ToString(), Field.Store.YES, Field.Index.NO));
                index.Writer.AddDocument(document);
            }
            return index;
        }

        [Fact]
        public void EachTypeIsWrittenIntoADocumentAndReadBack()
        {
            var date = new DateTime(2021, 3, 4, 5, 6, 7);
            var document = new Document();
            Name.AddFieldValueIntoDocument("Annual Report", document);
            Count.AddFieldValueIntoDocument(-42, document);
            Size.AddFieldValueIntoDocument(-5000000000L, document);
            When.AddFieldValueIntoDocument(date, document);
            using (var definitions = new FieldDefinitions())
            using (var index = new TestIndex(definitions.GetAnalyzer()))
            {
                index.Writer.AddDocument(document);
                var stored = index.Searcher().Doc(0);

                Assert.Equal("Annual Report", Name.GetFieldableProperty(stored.GetField("name")));
                Assert.Equal(-42, Count.GetFieldableProperty(stored.GetField("count")));
                Assert.Equal(-5000000000L, Size.GetFieldableProperty(stored.GetField("bytes")));
                Assert.Equal(date, When.GetFieldableProperty(stored.GetField("when")));
                // The unstored lowercased copy that prefix and sort use.
                Assert.Null(stored.GetField("_name"));
                Assert.Equal("annual report", document.GetField("_name").GetStringValue());
            }
            // Stored terms sort like the values and decode from their text.
            Assert.Equal("7FFFFFD6", document.GetField("count").GetStringValue());
            Assert.Equal(0, Count.GetStoredProperty("80000000"));
            Assert.Equal(0L, Size.GetStoredProperty("8000000000000000"));
            Assert.Equal(new DateTime(1), When.GetStoredProperty("0000000000000001"));
        }

        [Fact]
        public void BadValuesThrowBadFieldEncoding()
        {
            var document = new Document();
            Assert.Throws<BadFieldEncodingException>(() => Count.AddFieldValueIntoDocument(5L, document));
            Assert.Throws<BadFieldEncodingException>(() => Size.AddFieldValueIntoDocument("5", document));
            Assert.Throws<BadFieldEncodingException>(() => When.AddFieldValueIntoDocument("2020-01-01", document));
            Assert.Throws<BadFieldEncodingException>(() => Name.AddFieldValueIntoDocument(new object[] { "a", 1 }, document));
            // The long encoder widens ints.
            Size.AddFieldValueIntoDocument(7, document);
            Assert.Equal(7L, Size.GetFieldableProperty(document.GetField("bytes")));
        }

        [Fact]
        public void IntegerOperandsSelectTheRightRanges()
        {
            using (var definitions = new FieldDefinitions())
            using (var index = IndexOf(definitions, Count, int.MinValue, -1, 0, 10, int.MaxValue))
            {
                Func<string, string, string[]> find = (op, value) => index.Find(Count.MakeQueryFieldOperand(op, value), "id").OrderBy(int.Parse).ToArray();
                Assert.Equal(new[] { "10" }, find("=", "10"));
                Assert.Equal(new[] { "10" }, find("=", "\"10\""));
                Assert.Equal(new[] { "0", "10", "2147483647" }, find(">=", "0"));
                Assert.Equal(new[] { "-2147483648", "-1" }, find("<=", "-1"));
                Assert.Equal(new[] { "10", "2147483647" }, find(">", "0"));
                Assert.Equal(new[] { "-2147483648", "-1" }, find("<", "0"));
                // At the ends of the range the operand matches nothing instead of wrapping.
                Assert.Empty(find(">", "2147483647"));
                Assert.Empty(find("<", "-2147483648"));
                Assert.Throws<NotSupportedException>(() => Count.MakeQueryFieldOperand("!=", "1"));
            }
        }

        [Fact]
        public void LongIntegerOperandsSelectTheRightRanges()
        {
            using (var definitions = new FieldDefinitions())
            using (var index = IndexOf(definitions, Size, long.MinValue, -1L, 10L, long.MaxValue))
            {
                Func<string, string, string[]> find = (op, value) => index.Find(Size.MakeQueryFieldOperand(op, value), "id").OrderBy(long.Parse).ToArray();
                Assert.Equal(new[] { "10" }, find("=", "10"));
                Assert.Equal(new[] { "10", "9223372036854775807" }, find(">", "-1"));
                Assert.Equal(new[] { "-9223372036854775808", "-1" }, find("<=", "-1"));
                Assert.Empty(find(">", "9223372036854775807"));
                Assert.Empty(find("<", "-9223372036854775808"));
                Assert.Throws<NotSupportedException>(() => Size.MakeQueryFieldOperand("<>", "1"));
            }
        }

        [Fact]
        public void DateOperandsSelectTheRightRanges()
        {
            var day = new DateTime(2020, 5, 17);
            using (var definitions = new FieldDefinitions())
            using (var index = IndexOf(definitions, When, DateTime.MinValue, day.AddTicks(-1), day, day.AddDays(1)))
            {
                Func<string, string, int> count = (op, value) => index.Find(When.MakeQueryFieldOperand(op, value), "id").Count;
                Assert.Equal(1, count("=", "2020-05-17"));
                Assert.Equal(1, count("=", "\"2020-05-17\""));
                Assert.Equal(2, count(">=", "2020-05-17"));
                Assert.Equal(1, count(">", "2020-05-17"));
                Assert.Equal(2, count("<", "2020-05-17"));
                Assert.Equal(3, count("<=", "2020-05-17"));
                // The lower bound is clamped, so the minimum date is still found by "<=" and "<".
                Assert.Equal(1, count("<", "0001-01-01T00:00:00.0000001"));
                Assert.Throws<NotSupportedException>(() => When.MakeQueryFieldOperand("~", "2020-05-17"));
            }
        }

        [Fact]
        public void StringOperandsQuoteEscapeAndWidenTheValue()
        {
            Assert.Equal("name:report", Name.MakeQueryFieldOperand("=", "report"));
            Assert.Equal("name:annual\\ report", Name.MakeQueryFieldOperand("=", "\"annual report\""));
            Assert.Equal("name:*", Name.MakeQueryFieldOperand("=", ""));
            // A value with a star searches the analyzed tokens and the whole-value copy; the
            // starting global modifier makes a field case sensitive.
            Assert.Equal("(name:Rep* OR _name:Rep*)", Name.MakeQueryFieldOperand("=", "Rep*"));

            var prefixed = new FieldDefinition("p", FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModSearchForPrefix);
            Assert.Equal("(p:ab* OR _p:ab*)", prefixed.MakeQueryFieldOperand("=", "AB"));
            Assert.Equal("p:ab", prefixed.MakeQueryFieldOperand("=", "\"ab\""));

            var word = new FieldDefinition("w", FieldType.FieldTypeString,
                KeywordProcessingModifier.KeywordProcessingModWildcardSearch | KeywordProcessingModifier.KeywordProcessingModDontTokenize | KeywordProcessingModifier.KeywordProcessingModNoLowerCaseOrBaseForm);
            Assert.Equal("w:*Ab\\-c*", word.MakeQueryFieldOperand("=", "Ab-c"));

            var uri = new FieldDefinition("sys_uri", FieldType.FieldTypeString, KeywordProcessingModifier.KeywordProcessingModDontTokenize);
            Assert.Equal(@"(sys_uri:c\:dir\\* AND NOT sys_uri:c\:dir\\*\\*)", uri.MakeQueryFieldOperand("=", @"C:Dir\?"));
            Assert.Throws<NotSupportedException>(() => new FieldDefinition("sys_uri", FieldType.FieldTypeString).MakeQueryFieldOperand("=", "a\\?"));

            Assert.Throws<NotSupportedException>(() => Name.MakeQueryFieldOperand(">", "a"));
        }

        [Fact]
        public void SortFieldsOrderByTheEncodedValue()
        {
            using (var definitions = new FieldDefinitions())
            {
                using (var index = IndexOf(definitions, Count, 10, -3, 2))
                {
                    Assert.Equal(new[] { "-3", "2", "10" }, index.Find("*:*", "id", new Sort(Count.MakeSortField(false))));
                    Assert.Equal(new[] { "10", "2", "-3" }, index.Find("*:*", "id", new Sort(Count.MakeSortField(true))));
                }
                using (var index = IndexOf(definitions, Name, "beta two", "Alpha one", "gamma"))
                {
                    Assert.Equal(new[] { "Alpha one", "beta two", "gamma" }, index.Find("*:*", "id", new Sort(Name.MakeSortField(false))));
                }
            }
        }
    }
}

/*
 * Checks the property list that carries named document properties between callers and Lucene
 * documents. Values are added by name, written into a Document by AddInto using the field
 * definitions, and read back from stored fields. A list can also wrap another list and pass reads
 * and writes through to it. A value that cannot be converted is left out of the document with a
 * logged warning, and the other properties are still written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Interop.GalvoviaShared;
using log4net.Appender;
using log4net.Config;
using Lucene.Net.Documents;
using Priritia.Data.Index.Index;
using Priritia.Data.Index.Index.Fields;
using Xunit;

namespace Priritia.Tests
{
    [Collection("log4net")]
    public class PropertyListTests
    {
        /// <summary>
        /// Minimal tokenizable value whose Value holds the raw text.
        /// </summary>
        private sealed class TokenizableValue : ITokenizableFieldValue
        {
            public object Value { get; set; }
        }

        [Fact]
        public void PropertiesGoIntoADocumentAndComeBack()
        {
            var date = new DateTime(2022, 1, 2);
            using (var definitions = new FieldDefinitions())
            using (var index = new TestIndex(definitions.GetAnalyzer()))
            {
                var properties = new PropertyList(definitions);
                // Names are folded to lowercase, as the title key used when reading back shows.
                properties.Add("Title", new TokenizableValue { Value = "Quarterly Figures" });
                // A string array becomes a multi-valued field: each element can be searched, and
                // the whole array comes back when read.
                properties.Add("author", new[] { "Ann", "Bob" });
                properties.Add("size", 1234L);
                properties.Add("date", date);
                var document = new Document();
                properties.AddInto(document);
                index.Writer.AddDocument(document);

                // Tokenized strings are copied into the search-all field.
                Assert.Single(index.Find("all_string:quarterly", "title"));
                Assert.Single(index.Find("author:Bob", "title"));

                // Doc 0 is the only document written.
                var stored = index.Searcher().Doc(0);
                // Reading the stored fields converts each one back to a typed value: a long for
                // size, a DateTime for date and a string array for author.
                var back = new PropertyList(definitions, stored.Fields);
                var read = new Dictionary<string, object>();
                foreach (KeyValuePair<string, object> pair in back)
                {
                    read.Add(pair.Key, pair.Value);
                }
                Assert.Equal("Quarterly Figures", read["title"]);
                Assert.Equal(new[] { "Ann", "Bob" }, read["author"]);
                Assert.Equal(1234L, read["size"]);
                Assert.Equal(date, read["date"]);
                // There are exactly four entries, so the search-all copy of the title does not
                // show up as a property.
                Assert.Equal(4, read.Count);

                // A name filter takes only the fields it lists.
                var filtered = new PropertyList(definitions, stored.Fields, new[] { "size" });
                // Find returns the NE.E_FAIL status for a name the filter left out, rather than
                // throwing.
                Assert.Equal(1, filtered.GetCount());
                Assert.Equal(NE.E_FAIL, filtered.Find("title", out _));
            }
        }

        [Fact]
        public void AWrappingListReadsAndWritesTheWrappedList()
        {
            using (var definitions = new FieldDefinitions())
            {
                var inner = new PropertyList(definitions);
                // The wrapper keeps no entries of its own, so Add lands in inner.
                var wrapper = new PropertyList(definitions, inner);
                wrapper.Add("subject", "Hello");
                Assert.Equal(1, inner.GetCount());
                Assert.Equal(NE.S_OK, wrapper.Find("subject", out var value));
                Assert.Equal("Hello", value);
                // GetName and GetValue address entries by position: subject is at 0, and the field
                // added next is at 1.
                Assert.Equal("subject", wrapper.GetName(0));

                var document = new Document();
                document.Add(new Field("size", "8000000000000005", Field.Store.YES, Field.Index.NOT_ANALYZED));
                // Adding a field collection converts the stored text back to a typed value, so
                // size reads from inner as the long 5.
                wrapper.Add(document.Fields);
                Assert.Equal(5L, inner.GetValue(1));
            }
        }

        [Fact]
        public void ABadValueIsLeftOutWithAWarning()
        {
            var log = new MemoryAppender();
            // Sends the log output of the PropertyList assembly's repository to an in-memory
            // appender that the test can inspect.
            BasicConfigurator.Configure(log4net.LogManager.GetRepository(typeof(PropertyList).Assembly), log);
            using (var definitions = new FieldDefinitions())
            {
                var properties = new PropertyList(definitions);
                // The sys_uri value names the document in the warning text.
                properties.Add("sys_uri", "file:///bad.txt");
                properties.Add("size", "not a number");
                properties.Add("title", "kept");
                var document = new Document();
                properties.AddInto(document);

                // The size property is dropped while title is still written, so one bad value does
                // not stop the rest.
                Assert.Null(document.GetField("size"));
                Assert.Equal("kept", document.Get("title"));
                // Exactly one warning is logged, and it names both the property and the document's
                // URI.
                var warning = log.PopAllEvents().Single(e => e.Level == log4net.Core.Level.Warn);
                Assert.Contains("Could not add property 'size' into document 'file:///bad.txt'", warning.RenderedMessage);
            }
        }
    }
}

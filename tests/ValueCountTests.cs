/*
 * Tests per-field value counting. It covers a Lucene collector that counts one field's values over
 * the hits of a search, a multi-field count map fed from property lists, and a bidirectional map
 * from value to count with its own iterators. Counts are read through IFieldValueCountMapIterator,
 * whose AtEnd, Current and Next drive the Read helper.
 */
using System;
using System.Collections.Generic;
using Interop.GalvoviaShared;
using Interop.Index;
using Lucene.Net.Documents;
using Priritia.Data.Index.Index;
using Priritia.Data.Index.Index.Fields;
using Priritia.Data.Index.Index.Fields.ValueCountMap;
using Xunit;

namespace Priritia.Tests
{
    public class ValueCountTests
    {
        /// <summary>
        /// Drains an iterator into a value-to-count dictionary. A null value is stored under the
        /// key (none), because dictionary keys cannot be null, and the order of values seen can
        /// optionally be recorded.
        /// </summary>
        private static Dictionary<object, uint> Read(IFieldValueCountMapIterator iterator, List<object> order = null)
        {
            var counts = new Dictionary<object, uint>();
            for (; !iterator.AtEnd; iterator.Next())
            {
                iterator.Current(out var value, out var count);
                counts.Add(value ?? "(none)", count);
                order?.Add(value ?? "(none)");
            }
            return counts;
        }

        [Fact]
        public void TheCollectorCountsTheValuesOfTheHits()
        {
            using (var definitions = new FieldDefinitions())
            using (var index = new TestIndex(definitions.GetAnalyzer()))
            {
                var genre = definitions["genre"];
                // Three songs get a genre and one does not, and all four match title:song.
                foreach (var value in new[] { "Jazz", "Rock", "Jazz", null })
                {
                    var document = new Document();
                    document.Add(new Field("title", "song", Field.Store.YES, Field.Index.ANALYZED));
                    if (value != null)
                    {
                        genre.AddFieldValueIntoDocument(value, document);
                    }
                    index.Writer.AddDocument(document);
                }
                // The commit ends the first segment, so the last document goes into a second one.
                index.Writer.Commit();
                // A second segment, so doc ids are offset by its doc base.
                var last = new Document();
                genre.AddFieldValueIntoDocument("Rock", last);
                index.Writer.AddDocument(last);

                var searcher = index.Searcher();
                var collector = new FieldValueCountMapCollector(genre, searcher);
                // The query matches all five documents: four by title and the last one by
                // genre:rock. The lowercase term still finds Rock, yet the counts keep the
                // original case, giving Jazz 2, Rock 2 with one from each segment, and one
                // document with no genre.
                searcher.Search(index.Parse("title:song OR genre:rock"), collector);

                var map = collector.FieldValueCountMap;
                // A collector map holds only its own field, so index 1 is out of range.
                Assert.Equal(1u, map.FieldCount);
                Assert.Equal("genre", map.get_FieldName(0));
                var counts = Read(map.EnumValues(0));
                Assert.Equal(new Dictionary<object, uint> { { "Jazz", 2u }, { "Rock", 2u }, { "(none)", 1u } }, counts);
                Assert.Throws<ArgumentOutOfRangeException>(() => map.EnumValues(1));
            }
        }

        [Fact]
        public void CountMapsKeepOneCountPerRequestedField()
        {
            using (var definitions = new FieldDefinitions())
            {
                // Fields are counted in the order requested: extension at index 0 and author at
                // index 1.
                var maps = new FieldValueCountMaps(new[] { "extension", "author" });
                foreach (var pair in new[] { new[] { "pdf", "Ann" }, new[] { "pdf", null }, new[] { "doc", "Ann" } })
                {
                    var properties = new PropertyList(definitions);
                    properties.Add("extension", pair[0]);
                    if (pair[1] != null)
                    {
                        properties.Add("author", pair[1]);
                    }
                    maps.Add(properties);
                }

                Assert.Equal(2u, maps.FieldCount);
                Assert.Equal("author", maps.get_FieldName(1));
                Assert.Throws<ArgumentOutOfRangeException>(() => maps.get_FieldName(2));
                // The value pdf appears twice and doc once.
                Assert.Equal(new Dictionary<object, uint> { { "pdf", 2u }, { "doc", 1u } }, Read(maps.EnumValues(0)));
                // A document without the field is counted under no value.
                Assert.Equal(new Dictionary<object, uint> { { "Ann", 2u }, { "(none)", 1u } }, Read(maps.EnumValues(1)));

                var forward = new List<object>();
                var reverse = new List<object>();
                Read(maps.EnumValues(0), forward);
                // Calling Next and then Reset shows that Reset returns the reverse iterator to its
                // start. Read in reverse and then flipped, it must match the forward order.
                var iterator = maps.EnumValuesReverse(0);
                iterator.Next();
                iterator.Reset();
                Read(iterator, reverse);
                reverse.Reverse();
                Assert.Equal(forward, reverse);
            }
        }

        [Fact]
        public void TheBidirectionalMapCountsAndIterates()
        {
            var map = new BidirectionalValueCountMap();
            // Keys may be of any type, and the int 3 is a key distinct from the strings.
            foreach (var value in new object[] { "a", "b", "a", 3 })
            {
                map.Add(value);
            }
            // There are three distinct keys, and a is counted twice.
            Assert.Equal(3, map.Count);
            Assert.Equal(2, ((IBidirectionalMap)map)["a"]);
            // The indexer throws for a missing key rather than returning zero.
            Assert.Throws<KeyNotFoundException>(() => map["missing"]);

            var keys = new List<object>();
            var iterator = map.Keys;
            while (iterator.Next(out var key)) { keys.Add(key); }
            // Keys come back in the order they were first inserted.
            Assert.Equal(new object[] { "a", "b", 3 }, keys);
            // Past the end, Next returns false and sets the out value to null.
            Assert.False(iterator.Next(out var end));
            Assert.Null(end);

            var values = map.Values;
            // Skip(1) moves past the count for a, so the next value is the count for b, which is
            // 1. Skipping beyond the end leaves nothing, and Reset goes back to the first count,
            // 2.
            values.Skip(1);
            Assert.True(values.Next(out var second));
            Assert.Equal(1, second);
            values.Skip(5);
            Assert.False(values.Next(out _));
            values.Reset();
            Assert.True(values.Next(out var first));
            Assert.Equal(2, first);

            var items = map.Items;
            // Items pairs each key, as First, with its count, as Second. After skipping two pairs,
            // the last pair is key 3 with count 1.
            items.Skip(2);
            Assert.True(items.Next(out var pair));
            Assert.Equal(3, pair.First);
            Assert.Equal(1, pair.Second);
            Assert.False(items.Next(out pair));

            Assert.Throws<NotImplementedException>(() => map.Invert());
        }
    }
}

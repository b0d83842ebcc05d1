/*
 * Wraps a Lucene RAMDirectory and IndexWriter for tests. Documents go in through Writer, and
 * Searcher commits and reopens a reader so that each search sees every write made so far. Parse
 * and Find run classic query-parser queries with the same analyzer the writer uses, and Tokens
 * shows how an analyzer splits one field's text.
 */
using System.Collections.Generic;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.TokenAttributes;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Lucene.Net.Util;

namespace Priritia.Tests
{
    /// <summary>
    /// A small in-memory index that the index tests write and search.
    /// </summary>
    internal sealed class TestIndex : System.IDisposable
    {
        public readonly RAMDirectory Directory = new RAMDirectory();
        public readonly IndexWriter Writer;
        private readonly Analyzer _analyzer;
        /// <summary>
        /// Holds the latest reader so the next Searcher call or Dispose can close it. Searchers
        /// handed out earlier share this reader and stop working once it is replaced.
        /// </summary>
        private DirectoryReader _reader;

        public TestIndex(Analyzer analyzer)
        {
            _analyzer = analyzer;
            Writer = new IndexWriter(Directory, new IndexWriterConfig(LuceneVersion.LUCENE_48, analyzer));
        }

        public IndexSearcher Searcher()
        {
            // The commit must come first, because a reader opened on the directory does not see
            // uncommitted documents.
            Writer.Commit();
            _reader?.Dispose();
            _reader = DirectoryReader.Open(Directory);
            return new IndexSearcher(_reader);
        }

        /// <summary>
        /// Parses the way the encoders expect: terms are taken as written, not lowercased.
        /// </summary>
        public Query Parse(string query)
        {
            // Terms without a field name search lucene_content.
            return new QueryParser(LuceneVersion.LUCENE_48, "lucene_content", _analyzer) { LowercaseExpandedTerms = false }.Parse(query);
        }

        public List<string> Find(string query, string storedField, Sort sort = null)
        {
            var searcher = Searcher();
            // Only the top 100 hits are read. Get returns null for any hit that does not store the
            // named field.
            var hits = sort == null ? searcher.Search(Parse(query), 100) : searcher.Search(Parse(query), 100, sort);
            var found = new List<string>();
            foreach (var hit in hits.ScoreDocs)
            {
                found.Add(searcher.Doc(hit.Doc).Get(storedField));
            }
            return found;
        }

        public static List<string> Tokens(Analyzer analyzer, string field, string text)
        {
            var tokens = new List<string>();
            using (var stream = analyzer.GetTokenStream(field, text))
            {
                var term = stream.AddAttribute<ICharTermAttribute>();
                // The Lucene TokenStream contract requires Reset before IncrementToken, and End
                // after the last token.
                stream.Reset();
                while (stream.IncrementToken())
                {
                    tokens.Add(term.ToString());
                }
                stream.End();
            }
            return tokens;
        }

        public void Dispose()
        {
            // Disposal runs reader, then writer, then directory, so nothing is closed while
            // something built on it is still open.
            _reader?.Dispose();
            Writer.Dispose();
            Directory.Dispose();
        }
    }
}

/*
 * Tests URI lookups against an index keyed by the stored URI field. FindDocumentId and
 * FindDocument locate one document by its URI, and DeleteDocument removes every document that
 * carries it. The KeywordAnalyzer and NOT_ANALYZED fields keep each URI as one whole term, so
 * matching is on the full string.
 */
using Lucene.Net.Analysis.Core;
using Lucene.Net.Documents;
using Priritia.Data.Index.Base;
using Xunit;

namespace Priritia.Tests
{
    public class UriTests
    {
        private static void AddDocument(TestIndex index, string uri, string title)
        {
            var document = new Document();
            document.Add(new Field(URI.Fields.Uri, uri, Field.Store.YES, Field.Index.NOT_ANALYZED));
            document.Add(new Field("title", title, Field.Store.YES, Field.Index.NOT_ANALYZED));
            index.Writer.AddDocument(document);
        }

        [Fact]
        public void FindsADocumentByItsUriAndDeletesEveryDocumentWithIt()
        {
            using (var index = new TestIndex(new KeywordAnalyzer()))
            {
                AddDocument(index, "file:///a.txt", "a");
                AddDocument(index, "file:///b.txt", "b1");
                AddDocument(index, "file:///b.txt", "b2");

                // URI converts implicitly from a string.
                URI a = "file:///a.txt";
                Assert.True(a.FindDocumentId(index.Searcher(), out var id));
                Assert.Equal("a", index.Searcher().Doc(id).Get("title"));
                Assert.Equal("a", a.FindDocument(index.Searcher()).Get("title"));

                // Both b documents are deleted. Each later Searcher call commits and reopens the
                // reader, so the deletion is visible.
                new URI("file:///b.txt").DeleteDocument(index.Writer);
                Assert.False(new URI("file:///b.txt").FindDocumentId(index.Searcher(), out id));
                // A failed lookup sets id to -1, and FindDocument returns null.
                Assert.Equal(-1, id);
                Assert.Null(new URI("file:///b.txt").FindDocument(index.Searcher()));
                // Only the a.txt document remains.
                Assert.Equal(1, index.Searcher().IndexReader.NumDocs);
            }
        }
    }
}

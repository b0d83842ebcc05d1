/*
 * Wraps a string so it can find, load or delete the Lucene document whose "Uri" field holds
 * exactly that string. One cached TermQuery on that field drives all three operations, so lookups
 * and deletes match the same exact term.
 */
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Search;


namespace Priritia.Data.Index.Base
{
    public class URI
    {
        public static class Fields
        {
            public const string Uri = "Uri";
        }

        private readonly string _uri;

        /// <summary>
        /// Built lazily on first use and then reused; since _uri is readonly, it never goes stale.
        /// </summary>
        private TermQuery _uriQueryTerm;

        public URI(string uri)
        {
            _uri = uri;
        }

        /// <summary>
        /// Converting a null URI throws here.
        /// </summary>
        public static implicit operator string(URI uri)
        {
            return uri._uri;
        }

        public static implicit operator URI(string uri)
        {
            return new URI(uri);
        }

        public TermQuery UriQueryTerm
        {
            get { return _uriQueryTerm ?? (_uriQueryTerm = new TermQuery(new Term(Fields.Uri, _uri))); }
        }

        public bool FindDocumentId(IndexSearcher indexSearcher, out int documentId)
        {
            // Only the top hit is requested; if several documents share the URI, the first-ranked
            // one wins.
            var hits = indexSearcher.Search(UriQueryTerm, 1);
            if (hits.TotalHits > 0)
            {
                documentId = hits.ScoreDocs[0].Doc;
                return true;
            }
            documentId = -1;
            return false;
        }

        public Document FindDocument(IndexSearcher indexSearcher)
        {
            int documentId;
            if (!FindDocumentId(indexSearcher, out documentId))
            {
                return null;
            }

            return indexSearcher.Doc(documentId);
        }

        public void DeleteDocument(IndexWriter indexWriter)
        {
            // Deletes every document matching the term, not just the one FindDocumentId returns.
            indexWriter.DeleteDocuments(UriQueryTerm);
        }
    }
}

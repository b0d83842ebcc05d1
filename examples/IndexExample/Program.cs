/*
 * Builds an in-memory Lucene index of three files through FieldDefinitions and PropertyList, then
 * reads it back three ways. It looks a document up by its URI, runs a query built from the size
 * field's ">=" operand, and gathers the number of documents per extension with a collector. Each
 * document stores its URI as its own field and adds the other properties through
 * PropertyList.AddInto. The writer is disposed before the reader opens, which commits the added
 * documents so the reader sees them.
 */
using System;
using Interop.Index;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Lucene.Net.Util;
using Priritia.Data.Index.Base;
using Priritia.Data.Index.Index;
using Priritia.Data.Index.Index.Fields;
using Priritia.Data.Index.Index.Fields.ValueCountMap;

// Indexes three documents, finds one by its URI, runs one query and counts one field's values.
public static class Program
{
    public static void Main()
    {
        using (var definitions = new FieldDefinitions())
        using (var directory = new RAMDirectory())
        {
            // The analyzer comes from the same definitions that the query parser uses below, so
            // indexed terms and queried terms pass through the same analyzer.
            using (var writer = new IndexWriter(directory, new IndexWriterConfig(LuceneVersion.LUCENE_48, definitions.GetAnalyzer())))
            {
                Add(writer, definitions, "file:///docs/report.pdf", "Annual report", "pdf", 120000L);
                Add(writer, definitions, "file:///docs/notes.txt", "Meeting notes", "txt", 800L);
                Add(writer, definitions, "file:///docs/budget.pdf", "Budget", "pdf", 56000L);
            }

            using (var reader = DirectoryReader.Open(directory))
            {
                var searcher = new IndexSearcher(reader);

                var found = new URI("file:///docs/notes.txt").FindDocument(searcher);
                Console.WriteLine("By URI: {0}", found.Get("title"));

                var operand = definitions.GetFieldDefinition("size").MakeQueryFieldOperand(">=", "50000");
                // With LowercaseExpandedTerms off, the parser does not lowercase range, prefix or
                // wildcard terms, so they reach the index as the field definition wrote them.
                var parser = new QueryParser(LuceneVersion.LUCENE_48, FieldDefinitions.Field.LUCENE_CONTENT, definitions.GetAnalyzer()) { LowercaseExpandedTerms = false };
                Console.WriteLine("Query {0}:", operand);
                foreach (var hit in searcher.Search(parser.Parse(operand), 10).ScoreDocs)
                {
                    var properties = new PropertyList(definitions, searcher.Doc(hit.Doc).Fields);
                    properties.Find("size", out var size);
                    Console.WriteLine("  {0} ({1} bytes)", searcher.Doc(hit.Doc).Get("title"), size);
                }

                var collector = new FieldValueCountMapCollector(definitions.GetFieldDefinition("extension"), searcher);
                searcher.Search(new MatchAllDocsQuery(), collector);
                Console.WriteLine("Documents per extension:");
                // Field index 0 addresses the extension field, the one definition given to the
                // collector. The loop stops once the iterator reports AtEnd.
                for (var values = collector.FieldValueCountMap.EnumValues(0); !values.AtEnd; values.Next())
                {
                    values.Current(out var value, out var count);
                    Console.WriteLine("  {0}: {1}", value, count);
                }
            }
        }
    }

    private static void Add(IndexWriter writer, FieldDefinitions definitions, string uri, string title, string extension, long size)
    {
        var properties = new PropertyList(definitions);
        properties.Add("title", title);
        properties.Add("extension", extension);
        properties.Add("size", size);
        var document = new Document();
        // Stored and not analyzed, the whole URI string stays a single term, exactly as written.
        document.Add(new Field(URI.Fields.Uri, uri, Field.Store.YES, Field.Index.NOT_ANALYZED));
        properties.AddInto(document);
        writer.AddDocument(document);
    }
}

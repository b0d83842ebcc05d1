/*
 * Lucene collector that loads each matching document's stored fields and adds its grouping field
 * to one FieldValueCountMap, building per-value counts over a search's hits.
 */
namespace Priritia.Data.Index.Index.Fields.ValueCountMap
{
    public class FieldValueCountMapCollector : Lucene.Net.Search.ICollector
    {
        private readonly Lucene.Net.Search.IndexSearcher _indexSearcher;
        private readonly FieldValueCountMap _fieldValueCountMap;
        private readonly string _groupingFieldName;
        /// <summary>
        /// Start of the current segment's document ids within the whole index, set per segment.
        /// </summary>
        private int _docBase;

        public FieldValueCountMapCollector(IFieldDefinition groupingFieldDefinition,Lucene.Net.Search.IndexSearcher indexSearcher)
        {
            _fieldValueCountMap = new FieldValueCountMap(groupingFieldDefinition);
            _groupingFieldName = groupingFieldDefinition.FieldName;
            _indexSearcher = indexSearcher;
        }

        public FieldValueCountMap FieldValueCountMap
        {
            get { return _fieldValueCountMap; }
        }

        public bool AcceptsDocsOutOfOrder
        {
            // Only counts accumulate, so the order of the hits does not matter.
            get { return true; }
        }

        public void SetScorer(Lucene.Net.Search.Scorer scorer)
        {
        }

        public void Collect(int doc)
        {
            // retrieve document
            var document = _indexSearcher.Doc(_docBase + doc);
            // Doc returns stored fields only, so the grouping field must be stored to be counted.
            var groupingField = document.GetField(_groupingFieldName);
            _fieldValueCountMap.Add(groupingField);
        }

        public void SetNextReader(Lucene.Net.Index.AtomicReaderContext context)
        {
            // Collect receives ids relative to the segment, so this offset must be set before the
            // segment's hits arrive.
            _docBase = context.DocBase;
        }

    }
}

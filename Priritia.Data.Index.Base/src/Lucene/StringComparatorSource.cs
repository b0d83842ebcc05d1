using Lucene.Net.Search;

namespace Priritia.Data.Index.Base.Lucene.Net.Search
{
    /// <summary>
    /// Orders documents by the field's indexed term compared as a string; the encoders write
    /// fixed-width hex and whole lowercased values so that this order is the right one.
    /// </summary>
    public class StringComparatorSource : FieldComparerSource
    {
        public override FieldComparer NewComparer(string fieldname, int numHits, int sortPos, bool reversed)
        {
            return new FieldComparer.TermOrdValComparer(numHits, fieldname);
        }
    }
}

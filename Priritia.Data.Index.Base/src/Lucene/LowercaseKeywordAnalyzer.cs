using System.IO;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Core;
using Lucene.Net.Util;

namespace Priritia.Data.Index.Base.Lucene.Net.Analysis
{
    /// <summary>
    /// Keeps the whole value as one token and lowercases it, so matching ignores case but never
    /// splits words.
    /// </summary>
    public sealed class LowercaseKeywordAnalyzer : Analyzer
    {
        protected override TokenStreamComponents CreateComponents(string fieldName, TextReader reader)
        {
            var source = new KeywordTokenizer(reader);
            return new TokenStreamComponents(source, new LowerCaseFilter(LuceneVersion.LUCENE_48, source));
        }
    }
}

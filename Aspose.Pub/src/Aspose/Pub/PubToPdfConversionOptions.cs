/*
 * Collects font substitutions and font sources for PDF conversion. The constructors copy the given
 * arrays into private lists, and the public array properties return copies, so only the Add
 * methods change the stored lists. The internal helpers let the converter ask whether any
 * substitutions or sources exist and look up a replacement font name.
 */
using System.Collections.Generic;
using System.Linq;

namespace Aspose.Pub
{
    /// <summary>
    /// Conversion options for Pub to Pdf converter
    /// </summary>
    public class PubToPdfConversionOptions
    {
        private List<FontSubstitution> fontSubstitutions = new List<FontSubstitution>();
        private List<FontSource> fontSources = new List<FontSource>();

        /// <summary>
        /// Constructor.
        /// </summary>
        public PubToPdfConversionOptions()
        {
        }

        /// <summary>
        /// A null array makes the List constructor throw ArgumentNullException.
        /// </summary>
        public PubToPdfConversionOptions(FontSubstitution[] fontSubstitutions)
        {
            this.fontSubstitutions = new List<FontSubstitution>(fontSubstitutions);
        }

        public PubToPdfConversionOptions(FontSource[] fontSources)
        {
            this.fontSources = new List<FontSource>(fontSources);
        }

        public PubToPdfConversionOptions(FontSubstitution[] fontSubstitutions, FontSource[] fontSources)
        {
            this.fontSubstitutions = new List<FontSubstitution>(fontSubstitutions);
            this.fontSources = new List<FontSource>(fontSources);
        }

        public FontSubstitution[] FontSubstitutions
        {
            get { return fontSubstitutions.ToArray(); }
        }

        public FontSource[] FontSources
        {
            get { return fontSources.ToArray(); }
        }

        /// <summary>
        /// Font substitutions
        /// </summary>
        public void AddFontSubstitution(FontSubstitution fontSubstitution)
        {
            fontSubstitutions.Add(fontSubstitution);
        }

        /// <summary>
        /// Font sources
        /// </summary>
        public void AddFontSource(FontSource fontSource)
        {
            fontSources.Add(fontSource);
        }

        internal bool HasFontSubstitutions()
        {
            return fontSubstitutions.Count > 0;
        }

        internal bool HasReplaceAlwaysSubstitution()
        {
            // Returns true if at least one substitution has ReplaceAlways set, and false for an
            // empty list.
            return fontSubstitutions.Any(a => a.ReplaceAlways);
        }

        internal bool HasFontSources()
        {
            return fontSources.Count > 0;
        }

        internal string FindSubstitutedFontName(string name)
        {
            // Compares OriginalFontName with == against the given name. If several entries share
            // an original name, the first one added wins: after adding Arial to Tahoma and then
            // Arial to Verdana, a lookup of Arial returns Tahoma.
            var idx = fontSubstitutions.FindIndex(a => a.OriginalFontName == name);
            // When no entry matches, the method returns null rather than a font name.
            if (idx == -1)
                return null;

            return fontSubstitutions[idx].SubstitutionFontName;
        }
    }
}

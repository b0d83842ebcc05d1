namespace Aspose.Pub
{
    /// <summary>
    /// Describes the style of a paragraph in Publisher document.
    /// </summary>
    public class ParagraphStyle : BaseStyle
    {
        private AlignmentType alignment;
        private int defaultStyleIndex;
        private double lineSpacing;
        private LineSpacingType lineSpacingType;
        private int topIndent;
        private int bottomIndent;
        private int firstLineIndent;
        private int leftIndent;
        private int rightIndent;
        private bool isList;
        private bool isOrderedList;
        private char unorderedListChar;

        /// <summary>
        /// The defaults mean no base style (-1) and single spacing, 1 in Lines units.
        /// </summary>
        public ParagraphStyle()
        {
            defaultStyleIndex = -1;
            lineSpacingType = Aspose.Pub.LineSpacingType.Lines;
            lineSpacing = 1;
        }

        /// <summary>
        /// Gets the alignment of the paragraph.
        /// </summary>
        public AlignmentType Align
        {
            get { return alignment; }
        }

        /// <summary>
        /// Each setter overwrites its value without validation; indents and spacing accept any
        /// value, including negatives.
        /// </summary>
        public void SetAlignmentType(AlignmentType value)
        {
            alignment = value;
        }

        /// <summary>
        /// Gets the index in the list of styles that defines this style
        /// </summary>
        public int DefaultStyleIndex
        {
            get { return defaultStyleIndex; }
        }

        /// <summary>
        /// -1 marks a style not defined by an entry in the style list; any other value is stored
        /// unchecked.
        /// </summary>
        public void SetDefaultStyleIndex(int value)
        {
            defaultStyleIndex = value;
        }

        /// <summary>
        /// Gets the line spacing value
        /// </summary>
        public double LineSpacingValue
        {
            get { return lineSpacing; }
        }

        public void SetLineSpacingValue(double value)
        {
            lineSpacing = value;
        }

        /// <summary>
        /// Gets the line spacing type
        /// </summary>
        public LineSpacingType LineSpacingType
        {
            get { return lineSpacingType; }
        }

        public void SetLineSpacingType(LineSpacingType value)
        {
            lineSpacingType = value;
        }

        /// <summary>
        /// Gets top indent.
        /// </summary>
        public int TopIndent
        {
            get { return topIndent; }
        }

        public void SetTopIndent(int value)
        {
            topIndent = value;
        }

        /// <summary>
        /// Gets the bottom indent.
        /// </summary>
        public int BottomIndent
        {
            get { return bottomIndent; }
        }

        public void SetBottomIndent(int value)
        {
            bottomIndent = value;
        }

        /// <summary>
        /// Gets the first line indent.
        /// </summary>
        public int FirstLineIndent
        {
            get { return firstLineIndent; }
        }

        public void SetFirstLineIndent(int value)
        {
            firstLineIndent = value;
        }

        /// <summary>
        /// Gets the left indent value.
        /// </summary>
        public int LeftIndent
        {
            get { return leftIndent; }
        }

        public void SetLeftIndent(int value)
        {
            leftIndent = value;
        }

        /// <summary>
        /// Gets the right indent.
        /// </summary>
        public int RightIndent
        {
            get { return rightIndent; }
        }

        public void SetRightIndent(int value)
        {
            rightIndent = value;
        }

        /// <summary>
        /// Gets the value that defines this paragraph style as it is a list
        /// </summary>
        public bool IsList
        {
            get { return isList; }
        }

        public void SetIsList(bool value)
        {
            isList = value;
        }

        /// <summary>
        /// Gets the value that defines this paragraph style as it is an ordered list
        /// </summary>
        public bool IsOrderedList
        {
            get { return isOrderedList; }
        }

        public void SetIsOrderedList(bool value)
        {
            isOrderedList = value;
        }

        /// <summary>
        /// Gets the char for unordered list
        /// </summary>
        public char UnorderedListChar
        {
            get { return unorderedListChar; }
        }

        /// <summary>
        /// This character only matters for unordered lists; the list flags are independent and are
        /// not checked against each other.
        /// </summary>
        public void SetUnorderedListChar(char value)
        {
            unorderedListChar = value;
        }

        #region Utility methods

        /// <summary>
        /// Builds a separator-joined list of names for the processed identifiers this style
        /// recognises; unrecognised ids are skipped.
        /// </summary>
        protected override string GetNamesOfAllProcessedIdentifiers()
        {
            string name;

            System.Text.StringBuilder returnValue = new System.Text.StringBuilder();
            foreach (int id in this.processedIdentifiers)
            {
                name = null;

                switch (id)
                {
                    case 4:
                        name = ResourceStrings.LookupString(1770628554);
                        break;
                    case 12:
                        name = ResourceStrings.LookupString(1770628171);
                        break;
                    case 13:
                        name = ResourceStrings.LookupString(1770628136);
                        break;
                    case 14:
                        name = ResourceStrings.LookupString(1770628185);
                        break;
                    case 18:
                        name = ResourceStrings.LookupString(1770628117);
                        break;
                    case 19:
                        name = ResourceStrings.LookupString(1770628101);
                        break;
                    case 25:
                        name = ResourceStrings.LookupString(1770628602);
                        break;
                    case 52:
                        name = ResourceStrings.LookupString(1770628579);
                        break;
                    case 87:
                        name = ResourceStrings.LookupString(1770628209);
                        break;
                }

                if (name != null)
                {
                    // Every name gets the separator appended, and the trailing one is trimmed
                    // afterwards.
                    returnValue.Append(name + ResourceStrings.LookupString(1770619038));
                }
            }

            // Trimming two characters assumes the separator is exactly two characters long; with
            // no recognised ids, nothing is removed and an empty string is returned.
            if (returnValue.Length > 0) returnValue.Remove(returnValue.Length - 2, 2);
            return returnValue.ToString();
        }
        #endregion
    }
}

/*
 * Package entry whose source document is named by a file path. The four constructors pair that
 * path with either an output file name or an output stream, with or without conversion options.
 * They hand the output part to the base constructor and keep only the source path here.
 */
using System.IO;

namespace Aspose.Pub
{
    public class PackageFileItem : PackageDocumentItem
    {
        private string documentFileName;

        public PackageFileItem(
            string documentFileName,
            string outputFileName 
            )
            : base(outputFileName)
        {
            this.documentFileName = documentFileName;
        }

        public PackageFileItem(
            string documentFileName,
            string outputFileName,
            PubToPdfConversionOptions conversionOptions
            )
            : base(outputFileName, conversionOptions)
        {
            this.documentFileName = documentFileName;
        }

        public PackageFileItem(
            string documentFileName,
            Stream outputStream
            )
            : base(outputStream)
        {
            this.documentFileName = documentFileName;
        }

        public PackageFileItem(
            string documentFileName,
            Stream outputStream,
            PubToPdfConversionOptions conversionOptions
            )
            : base(outputStream, conversionOptions)
        {
            this.documentFileName = documentFileName;
        }

        /// <summary>
        /// The source path is stored as given, and nothing here checks that it exists or differs
        /// from the output name.
        /// </summary>
        public string DocumentFileName
        {
            get { return documentFileName; }
            set { documentFileName = value; }
        }
    }
}

/*
 * Package entry whose source document is read from a stream instead of a path. Like the file
 * variant, it offers four constructors that combine an output stream or an output file name with
 * optional conversion options. The output part is passed to the base class.
 */
using System.IO;

namespace Aspose.Pub
{
    public class PackageStreamItem : PackageDocumentItem
    {
        private Stream documentStream;

        public PackageStreamItem(
            Stream documentStream,
            Stream outputStream
            )
            : base(outputStream)
        {
            this.documentStream = documentStream;
        }

        public PackageStreamItem(
            Stream documentStream,
            Stream outputStream,
            PubToPdfConversionOptions conversionOptions
            )
            : base(outputStream, conversionOptions)
        {
            this.documentStream = documentStream;
        }

        public PackageStreamItem(
            Stream documentStream,
            string outputFileName
            )
            : base(outputFileName)
        {
            this.documentStream = documentStream;
        }

        public PackageStreamItem(
            Stream documentStream,
            string outputFileName,
            PubToPdfConversionOptions conversionOptions
            )
            : base(outputFileName, conversionOptions)
        {
            this.documentStream = documentStream;
        }

        /// <summary>
        /// Only a reference to the stream is stored, and this class never reads or disposes it.
        /// </summary>
        public Stream DocumentStream
        {
            get { return documentStream; }
            set { documentStream = value; }
        }
    }
}

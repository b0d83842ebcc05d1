/*
 * Base class for one package entry. It holds where the converted output goes, either a file name
 * or a stream, plus optional PDF conversion options. Each constructor sets only one output target
 * and leaves the other null. Options stay null unless they are passed in. The settable properties
 * let either target be changed later, so both may end up set.
 */
using System.IO;

namespace Aspose.Pub
{
    public abstract class PackageDocumentItem
    {
        private string outputFileName;
        private Stream outputStream = null;
        private PubToPdfConversionOptions conversionOptions;
        
        public PackageDocumentItem(string outputFileName)
        {
            this.outputFileName = outputFileName;
        }

        public PackageDocumentItem(string outputFileName, PubToPdfConversionOptions conversionOptions)
        {
            this.outputFileName = outputFileName;
            this.conversionOptions = conversionOptions;
        }

        public PackageDocumentItem(Stream outputStream)
        {
            this.outputStream = outputStream;
        }

        public PackageDocumentItem(Stream outputStream, PubToPdfConversionOptions conversionOptions)
        {
            this.outputStream = outputStream;
            this.conversionOptions = conversionOptions;
        }

        public string OutputFileName
        {
            get { return outputFileName; }
            set { outputFileName = value; }
        }

        public Stream OutputStream
        {
            get { return outputStream; }
            set { outputStream = value; }
        }

        /// <summary>
        /// This is null when no options were given to the constructor and none were set afterwards.
        /// </summary>
        public PubToPdfConversionOptions ConversionOptions
        {
            get { return conversionOptions; }
            set { conversionOptions = value; }
        }
    }
}

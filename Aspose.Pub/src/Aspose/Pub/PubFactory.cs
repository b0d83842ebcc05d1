/*
 * Builds parsers and converters. Each parser call creates a new storage reader, and ProcessStream
 * opens a named stream in it, checks a two-byte signature and reads a version byte that picks the
 * parser. Converters created without options, and the package converter, are built once on first
 * request and then shared through static fields. The overload that takes options builds a new
 * converter on every call.
 */
using System;
using System.IO;

namespace Aspose.Pub
{
    public static class PubFactory
    {
        static IPdfConverter pdfConverter = null;
        static IPubConverter pubConverter = null;
        static IPubPackageConverter pubPackageConverter = null;

        public static IPubParser CreateParser(string fileName)
        {
            return ProcessStream(PubSourceFactory.Create(fileName));
        }

        public static IPubParser CreateParser(Stream pubStream)
        {
            return ProcessStream(PubSourceFactory.Create(pubStream));
        }

        public static IPdfConverter CreatePdfConverter()
        {
            if (pdfConverter == null)
                pdfConverter = new DefaultPdfConverter();

            return pdfConverter;
        }

        public static IPubConverter CreatePubConverter()
        {
            if (pubConverter == null)
                pubConverter = new DefaultPubConverter();

            return pubConverter;
        }

        public static IPdfConverter CreatePdfConverter(PubToPdfConversionOptions conversionOptions)
        {
            return new DefaultPdfConverter(conversionOptions);
        }

        static IPubParser ProcessStream(IStorageReader reader)
        {
            Stream fs = SourceStreams.Open(reader, ResourceStrings.LookupString(1770629742), true);
            byte byteOrderHi = (byte)fs.ReadByte();
            byte byteOrderLo = (byte)fs.ReadByte();
            byte version = (byte)fs.ReadByte();

            // If the signature does not match, the source is rejected, and the opened stream is
            // disposed before the throw.
            if ((byteOrderHi != 0xE8) || (byteOrderLo != 0xAC))
            {
                fs.Dispose();
                throw ExceptionFactory.Create(FieldKind.Code09, Array.Empty<object>());
            }

            Document doc = new Document();
            doc.SetColorDepth(version);
            // Version 34 gets the legacy parser and 44 the modern one, and each takes over the
            // reader and the open stream. Any other value disposes the stream and throws.
            if (version == 34)
            {
                return new LegacyPubParser(reader, fs, doc);
            }
            if (version == 44)
            {
                return new ModernPubParser(reader, fs, doc);
            }

            fs.Dispose();
            throw ExceptionFactory.Create(FieldKind.Code01, Array.Empty<object>());
        }

        public static IPubPackageConverter CreatePubPackageConverter()
        {
            if (pubPackageConverter == null)
                pubPackageConverter = new DefaultPackageConverter();

            return pubPackageConverter;
        }
    }
}

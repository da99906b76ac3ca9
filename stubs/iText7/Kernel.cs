// Stands in for iText 7's iText.Kernel.Pdf (not served by any registry here): only the members
// Firmadoc calls, each handing the work to iTextSharp.LGPLv2.Core.
using System.IO;
using Sharp = iTextSharp.text.pdf;

namespace iText.Kernel.Pdf
{
    /// <summary>Opens a PDF. The file is read into memory, so it is not kept open or locked.</summary>
    public class PdfReader
    {
        internal Sharp.PdfReader Inner { get; }

        public PdfReader(string filename)
        {
            Inner = new Sharp.PdfReader(File.ReadAllBytes(filename));
        }

        public PdfReader(FileInfo file)
            : this(file.FullName)
        {
        }

        public void Close() => Inner.Close();
    }

    /// <summary>A document opened for reading.</summary>
    public class PdfDocument
    {
        internal PdfReader Reader { get; }

        public PdfDocument(PdfReader reader)
        {
            Reader = reader;
        }

        public void Close() => Reader.Close();
    }

    /// <summary>Options for PdfSigner; only append mode is offered.</summary>
    public class StampingProperties
    {
        internal bool AppendMode { get; private set; }

        public StampingProperties UseAppendMode()
        {
            AppendMode = true;
            return this;
        }
    }

    public class PdfName
    {
        public static readonly PdfName Reason = new PdfName(Sharp.PdfName.Reason);
        public static readonly PdfName Location = new PdfName(Sharp.PdfName.Location);
        public static readonly PdfName M = new PdfName(Sharp.PdfName.M);

        internal Sharp.PdfName Inner { get; }

        internal PdfName(Sharp.PdfName inner)
        {
            Inner = inner;
        }

        public override string ToString() => Inner.ToString();
    }

    /// <summary>Any value read from a dictionary. ToString() of a string value is its text.</summary>
    public class PdfObject
    {
        internal Sharp.PdfObject Inner { get; }

        internal PdfObject(Sharp.PdfObject inner)
        {
            Inner = inner;
        }

        public override string ToString() =>
            Inner is Sharp.PdfString s ? s.ToUnicodeString() : Inner.ToString();
    }

    public class PdfDictionary
    {
        internal Sharp.PdfDictionary Inner { get; }

        internal PdfDictionary(Sharp.PdfDictionary inner)
        {
            Inner = inner;
        }

        /// <summary>The value under the key, or null when the key is absent.</summary>
        public PdfObject Get(PdfName key)
        {
            Sharp.PdfObject value = Sharp.PdfReader.GetPdfObject(Inner.Get(key.Inner));
            return value == null ? null : new PdfObject(value);
        }
    }
}

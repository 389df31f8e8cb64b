// Stand-in for iTextSharp 5's iTextSharp.text.pdf.PdfReader, with only the members 006 calls.
// It hands the work on to the PdfPig package: the document is opened with PdfPig and kept until Close.
using System.IO;
using UglyToad.PdfPig;

namespace iTextSharp.text.pdf
{
    public class PdfReader
    {
        public PdfReader(Stream stream)
        {
            Document = PdfDocument.Open(stream);
        }

        internal PdfDocument Document { get; private set; }

        /// <summary>Pages are numbered from 1 to NumberOfPages.</summary>
        public int NumberOfPages
        {
            get { return Document.NumberOfPages; }
        }

        public void Close()
        {
            Document.Dispose();
        }
    }
}

// Stand-in for iTextSharp 5's iTextSharp.text.pdf.parser.PdfTextExtractor, with only the member 006 calls.
// It hands the work on to PdfPig, which gives the page's words in reading order, lines split by "\n".
using iTextSharp.text.pdf;
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;

namespace iTextSharp.text.pdf.parser
{
    public static class PdfTextExtractor
    {
        public static string GetTextFromPage(PdfReader reader, int pageNumber)
        {
            return ContentOrderTextExtractor.GetText(reader.Document.GetPage(pageNumber));
        }
    }
}

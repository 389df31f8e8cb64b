/*
 * Pulls text and embedded images out of PDF bytes with two libraries: iTextSharp reads the text
 * page by page, and Aspose.Pdf enumerates each page's image resources. Extracted text then goes
 * through four regex passes in a fixed order, each taking the previous pass's output, to collapse
 * doubled characters. Images are re-encoded as JPEG byte arrays with their dimensions.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using Aspose.Pdf;
using Garlavik.DocumentExtractService.Contract;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.parser;

namespace Garlavik.DocumentExtractService.Extractor
{
    internal class PdfExtractor : DocumentExtractor
    {
        static PdfExtractor()
        {
            // Used by the first pass: a character immediately repeated is reduced to one copy, so
            // "HHeelllloo" becomes "Hello".
            _DuplicateRegex = new Regex(@"([a-zA-z])\1", RegexOptions.Compiled);
            _DuplicateRegex3 = new Regex(@"(.)(.)\1\2+", RegexOptions.Compiled);
            _DuplicateRegex4 = new Regex(@"([a-zA-Z])([^a-zA-Z])\1(?=\w)", RegexOptions.Compiled);
            _DuplicateRegex2 = new Regex(@"(..)\1+", RegexOptions.Compiled);
        }
        protected override bool CanBeExtracted(string extensionName, byte[] data)
        {
            // Any other extension throws instead of returning false, so non-PDF input stops the
            // extraction with an exception.
            if (!extensionName.Equals(".pdf", StringComparison.OrdinalIgnoreCase)) throw new Exception("شما فقط می توانید فایل پی دی اف تهیه کنید");
            return true;
        }
        protected override string ExtractText(string extensionName, byte[] data)
        {
            var result = default(string);
            var file = default(StringBuilder);
            var reader = default(PdfReader);
            if (true)
            {
                if (file == null) file = new StringBuilder();
                try
                {
                    using (var ms = new MemoryStream(data))
                    {
                        // iTextSharp numbers pages from 1, hence i + 1 when reading page i.
                        reader = new PdfReader(ms);
                        for (int i = 0; i < reader.NumberOfPages; i++)
                        {
                            var item = PdfTextExtractor.GetTextFromPage(reader, i + 1);

                            if (true) file.AppendLine(item);
                        }
                    }
                }
                finally
                {
                    // Runs even when parsing fails, so the reader is closed on every path.
                    if (reader != null) reader.Close();
                }
                result = _DuplicateRegex.Replace(file.ToString(), e => e.Groups[1].Value);
            }
            if (true)
            {
                // A two-character unit repeated back to back is replaced by one copy, so "abab"
                // becomes "ab".
                result = _DuplicateRegex2.Replace(result, e => e.Groups[1].Value);
            }
            if (true)
            {
                // Replaces x y x followed by one or more y with x alone, dropping the rest of the
                // run.
                result = _DuplicateRegex3.Replace(result, e => e.Groups[1].Value);
            }
            if (true)
            {
                // Matches a letter, a non-letter and the same letter followed by a word character,
                // keeping only even-index characters, so "a.ab" becomes "aab".
                result = _DuplicateRegex4.Replace(result, e => new String(e.Groups[0].Value.Where((c, i) => (i % 2 == 0)).ToArray()));
            }
            return result;
        }
        /// <summary>
        /// Built once in the static constructor with RegexOptions.Compiled and shared by every
        /// instance.
        /// </summary>
        private static readonly Regex _DuplicateRegex, _DuplicateRegex2, _DuplicateRegex3, _DuplicateRegex4;
        protected override Picture[] ExtractImages(string extensionName, byte[] data)
        {
            var result = default(List<Picture>);
            var images = default(List<XImage>);
            if (true)
            {
                if (result == null) result = new List<Picture>();
                if (images == null) images = new List<XImage>();
            }
            var file = default(MemoryStream);
            try
            {
                file = new MemoryStream(data);
                if (true)
                {
                    var doc = new Document(file);
                    foreach (Page page in doc.Pages)
                    {
                        if (page.Resources.Images.Count > 0)
                        {
                            foreach (XImage img in page.Resources.Images)
                            {
                                result.Add(new Picture()
                               {
                                   Data = GetImageData(img),
                                   Extension = ImageFormat.Jpeg.ToString(),
                                   Width = img.Width,
                                   Height = img.Height,
                               });
                                images.Add(img);
                            }
                        }
                    }
                }
            }
            finally
            {
                // Disposed only after the loop, because every image on every page is saved while
                // the document still reads from this stream.
                if (file != null) file.Dispose();
            }
            return result.ToArray();
        }

        private byte[] GetImageData(XImage img)
        {
            using (var ms = new MemoryStream())
            {
                // Each image is re-encoded as JPEG, whatever format it had inside the PDF.
                img.Save(ms, ImageFormat.Jpeg);
                if (true)
                {
                    ms.Position = 0;
                }
                if (true)
                {
                    return ms.ToArray();
                }
            }
        }
    }
}

/*
 * Sends the file bytes to an external PDF extraction service client for text and accepts every
 * extension.
 */
using System;
using System.Runtime.CompilerServices;
using Aspose.Pdf;
using Garlavik.DocumentExtractService.Contract;
using Garlavik.DocumentExtractService.PDFExtractionSevice;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.parser;

namespace Garlavik.DocumentExtractService.Extractor
{
    class PdfServiceExtractor : DocumentExtractor
    {
        protected override bool CanBeExtracted(string extensionName, byte[] data)
        {
            return true;
        }
        protected override string ExtractText(string extensionName, byte[] data)
        {
            using (var extractor = new PDFExtractClient())
            {
                // A new GUID plus the extension gives every upload a distinct file name; the
                // client is disposed after each call.
                return extractor.ExtractTextFromFileData(Guid.NewGuid().ToString() + extensionName, data);
            }
        }
    }
}

// Stand-in for Aspose.Pdf's Document, Page, Resources and XImage, with only the members 006 calls.
// It hands the work on to PdfPig: each page's images are read when the document is opened; a JPEG
// image keeps its own bytes, any other kind is decoded to PNG, and Save writes it through System.Drawing.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;

namespace Aspose.Pdf
{
    public class Document
    {
        public Document(Stream stream)
        {
            using (var document = PdfDocument.Open(stream))
            {
                Pages = document.GetPages().Select(page => new Page(page)).ToList();
            }
        }

        public IList<Page> Pages { get; private set; }
    }

    public class Page
    {
        internal Page(UglyToad.PdfPig.Content.Page page)
        {
            Resources = new Resources { Images = page.GetImages().Select(image => new XImage(image)).ToList() };
        }

        public Resources Resources { get; private set; }
    }

    public class Resources
    {
        public IList<XImage> Images { get; internal set; }
    }

    public class XImage
    {
        private readonly byte[] _Data;

        internal XImage(IPdfImage image)
        {
            Width = image.WidthInSamples;
            Height = image.HeightInSamples;
            byte[] png;
            _Data = image.TryGetPng(out png) ? png : image.RawBytes.ToArray();
        }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public void Save(Stream stream, ImageFormat format)
        {
            using (var source = new MemoryStream(_Data))
            using (var image = Image.FromStream(source))
            {
                image.Save(stream, format);
            }
        }
    }
}

/*
 * Runs the document extraction services in a separate AppDomain that uses the example host's
 * configuration file, and checks their results. DocumentExtractDomain builds that domain once for
 * the test class through xUnit's class fixture, creates a DocumentExtractCalls inside it, and
 * unloads the domain on Dispose. DocumentExtractCalls is a MarshalByRefObject, so the tests hold a
 * proxy and every call runs in the other domain. There each service result is turned into a tuple
 * of code, message and text before it crosses back. The PDFs under test are built in memory with
 * PdfPig: two lines of Helvetica text, and optionally a JPEG.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Garlavik.DocumentExtractService;
using Garlavik.DocumentExtractService.Contract;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using Xunit;

namespace Resume.Tests
{
    /// <summary>
    /// Runs 006's two services in an AppDomain that reads the example host's configuration
    /// (examples/DocumentExtractHost/App.config), as the host does.
    /// </summary>
    public sealed class DocumentExtractDomain : IDisposable
    {
        public DocumentExtractDomain()
        {
            // CodeBase gives the assembly's original location as a file URI, and LocalPath turns
            // it into a folder path; this can differ from Location when the runner shadow-copies
            // assemblies.
            string folder = Path.GetDirectoryName(new Uri(typeof(DocumentExtractDomain).Assembly.CodeBase).LocalPath);
            Domain = AppDomain.CreateDomain("DocumentExtract", null, new AppDomainSetup
            {
                ApplicationBase = folder,
                ConfigurationFile = Path.Combine(folder, "DocumentExtractHost.config"),
            });
            // The test assembly is loaded into the new domain. Because the class is a
            // MarshalByRefObject, only a proxy is handed back, so the services run under that
            // domain's configuration file.
            Services = (DocumentExtractCalls)Domain.CreateInstanceAndUnwrap(typeof(DocumentExtractCalls).Assembly.FullName, typeof(DocumentExtractCalls).FullName);
        }

        public AppDomain Domain { get; private set; }

        public DocumentExtractCalls Services { get; private set; }

        public void Dispose()
        {
            // Unloading the domain discards every object the services created inside it.
            AppDomain.Unload(Domain);
        }
    }

    /// <summary>
    /// Calls the services inside the domain and hands back plain values.
    /// </summary>
    public class DocumentExtractCalls : MarshalByRefObject
    {
        public Tuple<int, string, string> Extract(string extensionName, byte[] data)
        {
            var result = new ExtractService().Extract(extensionName, data);
            return Tuple.Create(result.Code, result.Message, result.Value);
        }

        /// <summary>
        /// The text, then a line for each picture: category and size, and for each related picture
        /// its tag, recorded size and the size of its bytes as an image.
        /// </summary>
        public Tuple<int, string, string> ExtractDocument(string path, ExtractOption[] options)
        {
            var result = new DocumentExtractService().Extract(path, options);
            if (result.Value == null)
                return Tuple.Create(result.Code, result.Message, (string)null);
            // Each picture becomes "category WxH:", followed by " tag WxH size" for each related
            // picture, where size is what Image.FromStream decodes from its bytes, such as
            // "{Width=90, Height=120}". A null Images gives no picture lines.
            var pictures = (result.Value.Images ?? new Picture[0]).Select(p => string.Format("{0} {1}x{2}:{3}", p.PictureCategory, p.Width, p.Height,
                string.Concat(p.RelatedPictures.Select(r => string.Format(" {0} {1}x{2} {3}", r.Tag, r.Width, r.Height, Image.FromStream(new MemoryStream(r.Data)).Size)))));
            // The picture lines are joined by "\n" and appended straight after the text, with no
            // separator between them and the text.
            return Tuple.Create(result.Code, result.Message, result.Value.Text + string.Join("\n", pictures));
        }

        public string ExtractTextFromHtmlSource(string htmlSource)
        {
#pragma warning disable 618
            // Warning 618 is for a member marked Obsolete, and it is turned off around this one
            // call only.
            return new ExtractService().ExtractTextFromHtmlSource(htmlSource);
#pragma warning restore 618
        }
    }

    /// <summary>
    /// xUnit creates one DocumentExtractDomain for all tests in this class and disposes it after
    /// the last one, so the domain is built and unloaded once.
    /// </summary>
    public class DocumentExtractTests : IClassFixture<DocumentExtractDomain>
    {
        private readonly DocumentExtractCalls _Services;

        public DocumentExtractTests(DocumentExtractDomain domain)
        {
            _Services = domain.Services;
        }

        /// <summary>
        /// A one-page PDF with two lines of text and, when asked, a 150x200 JPEG picture.
        /// </summary>
        private static byte[] MakePdf(bool withPicture)
        {
            var builder = new PdfDocumentBuilder();
            var page = builder.AddPage(PageSize.A4);
            var font = builder.AddStandard14Font(Standard14Font.Helvetica);
            // PDF coordinates start at the bottom left, so the line at y 750 sits above the line
            // at y 730 and should come first in reading order.
            page.AddText("Jane Doe", 12, new PdfPoint(50, 750), font);
            page.AddText("Senior Developer at Acme", 12, new PdfPoint(50, 730), font);
            if (withPicture)
            {
                using (var bitmap = new Bitmap(150, 200))
                using (var jpeg = new MemoryStream())
                {
                    using (var graphics = Graphics.FromImage(bitmap))
                        graphics.Clear(Color.SteelBlue);
                    bitmap.Save(jpeg, ImageFormat.Jpeg);
                    // The rectangle runs from (50, 400) to (200, 600), which is 150 by 200 points
                    // and matches the bitmap's 150x200 pixels.
                    page.AddJpeg(jpeg.ToArray(), new PdfRectangle(50, 400, 200, 600));
                }
            }
            return builder.Build();
        }

        [Fact]
        public void ExtractGivesThePdfsText()
        {
            var result = _Services.Extract(".pdf", MakePdf(false));

            Assert.Equal(200, result.Item1);
            // Splitting on both CR and LF and dropping empty entries makes the check ignore the
            // line-ending style and any blank lines.
            Assert.Equal(new[] { "Jane Doe", "Senior Developer at Acme" }, result.Item3.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void ExtractDocumentGivesTheTextAndThePortraitWithItsConfiguredSize()
        {
            // ExtractDocument takes a path, so the PDF must exist on disk; a Guid name keeps
            // parallel or repeated runs from sharing a file.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            File.WriteAllBytes(path, MakePdf(true));
            try
            {
                var result = _Services.ExtractDocument(path, new[] { ExtractOption.Text, ExtractOption.Image });

                Assert.Equal(200, result.Item1);
                // The portrait is found at 150x200, and its related PortraitSmall is both recorded
                // and decoded as 90x120.
                Assert.Equal(new[] { "Jane Doe", "Senior Developer at Acme", "Portrait 150x200: PortraitSmall 90x120 {Width=90, Height=120}" },
                    result.Item3.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void AnExtensionWithNoExtractorGetsTheErrorResult()
        {
            var extracted = _Services.Extract(".docx", new byte[] { 1, 2, 3 });
            // This file is never created, and the expected result is the same unsupported-type
            // error that the in-memory bytes get.
            var document = _Services.ExtractDocument(Path.Combine(Path.GetTempPath(), "resume.docx"), new[] { ExtractOption.Text });

            Assert.Equal(Tuple.Create(400, "不支持当前文件类型！", (string)null), extracted);
            Assert.Equal(Tuple.Create(400, "不支持当前文件类型！", (string)null), document);
        }

        [Fact]
        public void ExtractTextFromHtmlSourceKeepsTheVisibleTextByLine()
        {
            // The input covers a title, a script, an entity, a run of spaces and a br tag inside a
            // block element.
            string text = _Services.ExtractTextFromHtmlSource("<html><head><title>CV</title></head><body><p>Jane &amp; Doe</p><script>run()</script><div>Senior   Developer<br/>Acme</div></body></html>");

            Assert.Equal("Jane & Doe\nSenior Developer\nAcme", text);
        }
    }
}

/*
 * Decodes Data and scales it to fit inside the requested width and height. It redraws the image
 * with high-quality interpolation, smoothing and compositing, then encodes the copy in the
 * source's format.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

namespace Garlavik.DocumentExtractService.Compressors
{
    /// <summary>
    /// Resizes with bicubic interpolation and keeps the aspect ratio, so the copy fits within the
    /// size asked for.
    /// </summary>
    class HighQualityPictureCompressor : PictureCompressor
    {
        public HighQualityPictureCompressor(byte[] data) : base(data)
        {
        }

        public override byte[] GetCompressedImageBytes(int width, int height)
        {
            using (var source = Image.FromStream(new MemoryStream(Data)))
            {
                // The smaller ratio makes the copy fit: 800x600 into 200x200 gives scale 0.25 and
                // a 200x150 copy. Ratios above 1 enlarge, so 100x100 into 200x200 gives 200x200.
                double scale = Math.Min((double)width / source.Width, (double)height / source.Height);
                // Sizes are truncated, and Max keeps each side at least 1 pixel. 1000x4 into
                // 100x100 gives 100x0.4, so the copy is 100x1. A zero width or height gives 1x1.
                var size = new Size(Math.Max(1, (int)(source.Width * scale)), Math.Max(1, (int)(source.Height * scale)));
                using (var target = new Bitmap(size.Width, size.Height))
                using (var graphics = Graphics.FromImage(target))
                using (var result = new MemoryStream())
                {
                    graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    graphics.SmoothingMode = SmoothingMode.HighQuality;
                    graphics.CompositingQuality = CompositingQuality.HighQuality;
                    graphics.DrawImage(source, 0, 0, size.Width, size.Height);
                    target.Save(result, source.RawFormat);
                    return result.ToArray();
                }
            }
        }
    }
}

/*
 * Resizes, scales and crops images held in streams using System.Drawing. New images are drawn over
 * white and encoded as JPEG at quality 95; when drawing or encoding fails, the input stream is
 * returned instead. ScaleImage computes a size that keeps the aspect ratio and delegates to
 * ResizeImage, and CropImage can run ResizeImage before cutting its rectangle. The returned
 * MemoryStream is left positioned after the written data, so callers need to rewind it before
 * reading.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;

namespace Garlavik.Image
{
    /// <summary>
    /// 图片帮助类
    /// </summary>
    public static class ImageHelper
    {
        /// <summary>
        /// 缩放图片
        /// </summary>
        /// <param name="orgImageStream">原始图片流</param>
        /// <param name="width">宽度</param>
        /// <param name="height">高度</param>
        /// <returns></returns>
        public static Stream ResizeImage(Stream orgImageStream, int width, int height)
        {
            // The input is rewound before decoding in case it has already been read.
            orgImageStream.Position = 0;

            MemoryStream result = new MemoryStream();

            // Decoding and bitmap allocation happen before the try, so an unreadable image or an
            // invalid size throws instead of returning the original stream.
            System.Drawing.Image img = System.Drawing.Image.FromStream(orgImageStream);
            Bitmap imgNew = new Bitmap(width, height);
            Graphics gNew = null;
            try
            {
                var iSource = img.Width;
                var jSource = img.Height;

                gNew = Graphics.FromImage(imgNew);

                Rectangle rnew = new Rectangle(0, 0, width, height);
                //重绘图像，清除原来的图像，避免出现生成图片底色为透明或黑色清空
                gNew.Clear(Color.White);

                // The whole source rectangle is stretched to width by height, so the aspect ratio
                // is not preserved here.
                gNew.DrawImage(img,
                        rnew,
                        0, 0,
                        iSource, jSource,
                        GraphicsUnit.Pixel);

                EncoderParameters ep = new EncoderParameters(1);
                EncoderParameter p = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 95L);
                ep.Param[0] = p;

                // The output is JPEG whatever the input format was.
                imgNew.Save(result, GetCodecInfo("image/jpeg"), ep);

                return result;
            }
            catch (Exception)
            {
                // Any drawing or encoding error returns the input stream unchanged.
                return orgImageStream;
            }
            finally
            {
                if (gNew != null) gNew.Dispose();
                // The bitmaps are disposed even on success, because the returned MemoryStream
                // already holds the encoded bytes.
                imgNew.Dispose();
                img.Dispose();
            }
        }
        
        /// <summary>        
        ///  图片等比缩放                        
        /// </summary>                 
        /// <param name="orgImageStream">原始图片路径名</param>        
        /// <param name="maxWidth">生成图宽度</param>       
        /// <param name="maxHeight">生成图高度</param>
        /// <returns></returns>
        public static Stream ScaleImage(Stream orgImageStream, int maxWidth, int maxHeight)
        {
            orgImageStream.Position = 0;

            MemoryStream result = new MemoryStream();
            System.Drawing.Image img = System.Drawing.Image.FromStream(orgImageStream);

            int width = img.Width;
            int height = img.Height;

            double scale = 0;

            // Only an image larger than the box in at least one dimension is shrunk; an image that
            // fits is never enlarged.
            if (width > maxWidth || height > maxHeight)
            {
                // The smaller ratio makes both sides fit. For example, 1000x500 into 200x200 gives
                // min(0.2, 0.4) = 0.2, so the result is 200x100.
                scale = Math.Min(maxWidth * 1.0 / width, maxHeight * 1.0 / height);
            }
            else
            {
                // An image that already fits is returned as the original stream, not re-encoded.
                return orgImageStream;
            }

            int newWidth = (int)Math.Round(width * scale);
            int newHeight = (int)Math.Round(height * scale);

            return ResizeImage(orgImageStream, newWidth, newHeight);
        }              

        /// <summary>
        /// 剪切图片
        /// </summary>
        /// <param name="orgImageStream"></param>
        /// <param name="cropParameter"></param>
        /// <param name="resizeImage">是否先缩放</param>
        /// <returns></returns>
        public static Stream CropImage(Stream orgImageStream, CropParameter cropParameter, bool resizeImage = false)
        {
            // With resizeImage set and both TW and TH positive, the crop coordinates apply to the
            // resized image, not the original.
            if (resizeImage && cropParameter.TW > 0 && cropParameter.TH > 0)
            {
                orgImageStream = ResizeImage(orgImageStream, cropParameter.TW, cropParameter.TH);
            }

            orgImageStream.Position = 0;

            MemoryStream result = new MemoryStream();
            
            System.Drawing.Image img = System.Drawing.Image.FromStream(orgImageStream);
            Bitmap imgNew = new Bitmap(cropParameter.W, cropParameter.H);
            Graphics gNew = null;
            try
            {
                gNew = Graphics.FromImage(imgNew);

                Rectangle rnew = new Rectangle(0, 0, cropParameter.W, cropParameter.H);
                // Copies the W by H block whose top-left corner is at X1, Y1 one-to-one. X2 and Y2
                // are not used here.
                Rectangle rold = new Rectangle(cropParameter.X1, cropParameter.Y1, cropParameter.W, cropParameter.H);

                gNew.Clear(Color.White);

                gNew.DrawImage(img,
                        rnew,
                        rold,
                        GraphicsUnit.Pixel);

                EncoderParameters ep = new EncoderParameters(1);
                EncoderParameter p = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 95L);
                ep.Param[0] = p;

                imgNew.Save(result, GetCodecInfo("image/jpeg"), ep);

                return result;
            }
            catch
            {
                // On failure, the stream returned is the input, or the resized stream if a resize
                // ran first.
                return orgImageStream;
            }
            finally
            {
                if (gNew != null) gNew.Dispose();
                imgNew.Dispose();
                img.Dispose();
            }
        }

        /// <summary>
        /// Searches the installed encoders by MIME type and returns null if none matches.
        /// </summary>
        private static System.Drawing.Imaging.ImageCodecInfo GetCodecInfo(string mimeType)
        {
            System.Drawing.Imaging.ImageCodecInfo[] CodecInfo = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
            foreach (System.Drawing.Imaging.ImageCodecInfo ici in CodecInfo)
            {
                if (ici.MimeType == mimeType)
                {
                    return ici;
                }
            }

            return null;
        }
    }
}

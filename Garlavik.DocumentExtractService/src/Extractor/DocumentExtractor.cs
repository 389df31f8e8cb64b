using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using Garlavik.DocumentExtractService.Compressors;
using Garlavik.DocumentExtractService.Configuration;
using Garlavik.DocumentExtractService.Contract;
using Garlavik.DocumentExtractService.ExtractedFilters;
using Garlavik.DocumentExtractService.PictureRecognizers;
using Garlavik.Infrastructure.Logging;

namespace Garlavik.DocumentExtractService.Extractor
{
    /// <summary>
    /// Base class of all extractors
    /// </summary>
    abstract class DocumentExtractor
    {
        // Key: PictureType, value: array of corresponding ImageSize
        // we need this dictionary, since in an uploaded document
        // for each PictureType there may exist more than one suitable
        // picture, with different sizes. A single ImageSize element
        // cannot stands for this (many ISEs ~> one PictureType)
        private static Dictionary<PictureCategory, List<ImageSizeElement>> _CacheImageSizePictureTypes;
        private static object _SupportImageTypes;

        /// <summary>
        /// Whether the document extractor by specified 
        /// extensionName can be used to extract data.
        /// </summary>
        protected abstract bool CanBeExtracted(string extensionName, byte[] data);

        /// <summary>
        /// Extracts the text from the extractable data
        /// </summary>
        /// <param name="extensionName"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        protected abstract string ExtractText(string extensionName, byte[] data);

        /// <summary>
        /// Runs once per AppDomain, so changes to the section or the setting take effect only after
        /// a restart.
        /// </summary>
        static DocumentExtractor()
        {
            var section = DocumentExtractorSection.Current;
            _CacheImageSizePictureTypes = new Dictionary<PictureCategory, List<ImageSizeElement>>();

            // Groups configured sizes by category, keeping config order within each list, so two
            // entries of one category give one key with two sizes.
            foreach (ImageSizeElement ise in section.ImageCompressors)
            {
                if (_CacheImageSizePictureTypes.ContainsKey(ise.PictureCategory))
                {
                    _CacheImageSizePictureTypes[ise.PictureCategory].Add(ise);
                    continue;
                }

                _CacheImageSizePictureTypes.Add(ise.PictureCategory, new List<ImageSizeElement>(new[] { ise }));
            }

            _SupportImageTypes = System.Configuration.ConfigurationManager.AppSettings["SupportImageTypes"];
        }

        /// <summary>
        /// Extracts the text and the images from the extractable data
        /// </summary>
        /// <param name="extensionName"></param>
        /// <param name="data"></param>
        /// <param name="extractOptions"></param>
        /// <returns></returns>
        public ExtractedResult Extract(string extensionName, byte[] data, ExtractOption extractOptions)
        {
            // Null means this extractor does not handle the input, and callers must check for it.
            if (!CanBeExtracted(extensionName, data))
                return null;

            ExtractedResult result = new ExtractedResult();

            if ((extractOptions & ExtractOption.Text) == ExtractOption.Text)
            {
                try
                {
                    result.Text = ExtractText(extensionName, data);
                }
                catch (Exception ex)
                {
                    Logger.WriteError("Error when extracting text with extractor: ", ex);
                    // A text failure discards the whole result, while an image failure below only
                    // logs and still returns the text.
                    return null;
                }
            }

            if ((extractOptions & ExtractOption.Image) == ExtractOption.Image)
            {
                try
                {
                    result.Images = ExtractAndCompressImages(extensionName, data);
                }
                catch (Exception ex)
                {
                    Logger.WriteError("Error when extracting and/or compressing images with extractor: ", ex);
                }
            }

            // Filters run even when image extraction failed and Images was left unassigned.
            ExtractedFilterFactory.Filter(result);

            return result;
        }

        /// <summary>
        /// Extracts the images from the extractable data. This method
        /// does not compress images.
        /// </summary>
        /// <param name="extensionName"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        protected virtual Picture[] ExtractImages(string extensionName, byte[] data)
        {
            return null; // not support
        }

        /// <summary>
        /// Extracts and compresses images from the extractable data
        /// </summary>
        /// <param name="extensionName"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private Picture[] ExtractAndCompressImages(string extensionName, byte[] data)
        {
            Picture[] pics = ExtractImages(extensionName, data);

            // A null or empty array from ExtractImages is returned as it is.
            if (pics != null && pics.Length > 0)
            {
                // Classification happens inside the filter, and ToArray runs it once per supported
                // picture before compression reads the category.
                pics = pics.Where(pic => {
                    if (CheckImageType(pic.Extension))
                    {
                        pic.PictureCategory = PictureRecognizers.PictureRecognizers.GetPictureType(pic);
                        return true;
                    }
                    return false;
                }).ToArray();
                pics = CompressImages(pics);
            }

            return pics;
        }

        /// <summary>
        /// Gets the size from a stream of an image
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        protected Size GetImageSize(Stream stream)
        {
            var img = Image.FromStream(stream);
            return new Size(img.Width, img.Height);
        }

        /// <summary>
        /// Checks if the type can be supported before compression
        /// </summary>
        /// <param name="imageType"></param>
        /// <returns></returns>
        protected virtual bool CheckImageType(string imageType)
        {
            if (string.IsNullOrWhiteSpace(imageType))
                return false;

            // The extension, with dots removed and lowercased, is matched as a substring of the
            // raw SupportImageTypes setting text, so ".PNG" is checked as "png".
            return _SupportImageTypes.ToString().Contains(imageType.Replace(".", "").ToLower());
        }

        /// <summary>
        /// Compresses images to support
        /// </summary>
        /// <param name="images"></param>
        /// <returns></returns>
        /// <remarks>
        /// Steps
        /// <para>1. For each source image as input, check its type whether it is a type which can be found in the config</para>
        /// <para>2. If yes, for each size which has the same type (since for a type, there may be more than one size in config)</para>
        /// <para>3. Compress the source image to a new image with specified size and attach it as a related picture of the source image</para>
        /// </remarks>
        private Picture[] CompressImages(Picture[] images)
        {
            // With no sizes configured, every supported picture is returned unchanged and without
            // related copies.
            if (DocumentExtractorSection.Current.ImageCompressors.Count <= 0)
                return images;

            List<Picture> newImgs = new List<Picture>();
            Picture[] sources = images;
            Picture pic;

            for (int i = 0; i < sources.Length; i++)
            {
                pic = sources[i];

                // Pictures whose category has no configured size are dropped from the result
                // entirely, not passed through without copies.
                if (!_CacheImageSizePictureTypes.ContainsKey(pic.PictureCategory))
                    continue;

                // A picture that recurs in the input is added to the result only once, but its
                // copies are added again on each occurrence.
                if (!newImgs.Contains(pic))
                    newImgs.Add(pic);

                foreach (ImageSizeElement ise in _CacheImageSizePictureTypes[pic.PictureCategory])
                {
                    // A fresh compressor per size resizes each copy from the source bytes, never
                    // from an earlier copy.
                    PictureCompressor compressor = new HighQualityPictureCompressor(pic.Data);
                    byte[] compressed = compressor.GetCompressedImageBytes(ise.Width, ise.Height);
                    Picture newImg = new Picture();
                    newImg.Data = compressed;
                    // Width and height record the configured size, not dimensions measured from
                    // the compressed bytes.
                    newImg.Width = ise.Width;
                    newImg.Height = ise.Height;
                    newImg.PictureCategory = ise.PictureCategory;
                    newImg.Tag = ise.Name;
                    newImg.Extension = pic.Extension;

                    pic.RelatedPictures.Add(newImg);
                }
            }

            return newImgs.ToArray();
        }
    }
}

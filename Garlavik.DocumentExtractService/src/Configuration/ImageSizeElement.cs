/*
 * Maps one add entry of imageCompressors to a target width, a target height and a picture
 * category, each read from that entry's configuration attributes.
 */
using System.Configuration;
using Garlavik.DocumentExtractService.Contract;

namespace Garlavik.DocumentExtractService.Configuration
{
    /// <summary>
    /// One size that pictures of a category are compressed to; its name becomes the copy's Tag.
    /// </summary>
    internal class ImageSizeElement : ConfigurationElement
    {
        [ConfigurationProperty("name")]
        internal string Name
        {
            get { return (string)this["name"]; }
        }

        /// <summary>
        /// IsRequired makes the configuration system reject an entry that leaves out width, and
        /// height is checked the same way.
        /// </summary>
        [ConfigurationProperty("width", IsRequired = true)]
        internal int Width
        {
            get { return (int)this["width"]; }
        }

        [ConfigurationProperty("height", IsRequired = true)]
        internal int Height
        {
            get { return (int)this["height"]; }
        }

        /// <summary>
        /// An entry that leaves out pictureCategory counts as PictureCategory.Unknown.
        /// </summary>
        [ConfigurationProperty("pictureCategory", DefaultValue = PictureCategory.Unknown)]
        internal PictureCategory PictureCategory
        {
            get { return (PictureCategory)this["pictureCategory"]; }
        }
    }
}

/*
 * Sorts a picture into a category by running it through a fixed list of recognizers, of which only
 * PortraitRecognizer is shown. That recognizer accepts pictures whose width, height and
 * height-to-width ratio fall within limits read once from app settings into static fields.
 */
namespace Garlavik.DocumentExtractService.PictureRecognizers
{
    public static class PictureRecognizers
    {
        private static IPictureRecognizer[] m_Recognizers = new IPictureRecognizer[] 
        { 
            new PortraitRecognizer()
        };

        /// <summary>
        /// Recognizers are tried in array order and the first non-Unknown category wins, so order
        /// sets priority. With none matching, Unknown is returned.
        /// </summary>
        public static Contract.PictureCategory GetPictureType(Contract.Picture picture)
        {
            foreach (var pictureRecongnizer in m_Recognizers)
            {
                Contract.PictureCategory category = pictureRecongnizer.Recongize(picture);
                if (category != Contract.PictureCategory.Unknown)
                {
                    return category;
                }
            }

            return Contract.PictureCategory.Unknown;
        }
    }

    public class PortraitRecognizer : IPictureRecognizer
    {
        /// <summary>
        /// int.Parse and double.Parse throw if a key is missing or not numeric, and because these
        /// are static initializers the error surfaces as a TypeInitializationException on first use
        /// of the class.
        /// </summary>
        private static readonly int _MinWidth = int.Parse(System.Configuration.ConfigurationManager.AppSettings["PortraitRecognizer_MinWidth"]);
        private static readonly int _MinHeight = int.Parse(System.Configuration.ConfigurationManager.AppSettings["PortraitRecognizer_MinHeight"]);
        private static readonly double _MinRateHeightDivideWidth = double.Parse(System.Configuration.ConfigurationManager.AppSettings["PortraitRecognizer_MinRateHeightDivideWidth"]);
        private static readonly double _MaxRateHeightDivideWidth = double.Parse(System.Configuration.ConfigurationManager.AppSettings["PortraitRecognizer_MaxRateHeightDivideWidth"]);

        public Contract.PictureCategory Recongize(Contract.Picture picture)
        {
            if (IsValidPortraitBySize(picture.Width, picture.Height))
            {
                return Contract.PictureCategory.Portrait;
            }

            return Contract.PictureCategory.Unknown;
        }

        /// <summary>
        /// Bounds are inclusive: a value equal to a minimum or maximum passes, and a square (width
        /// equal to height) counts as upright.
        /// </summary>
        protected bool IsValidPortraitBySize(double width, double height)
        {
            if (width < _MinWidth)
            {
                return false;
            }

            if (height < _MinHeight)
            {
                return false;
            }

            if (width > height)
            {
                return false;
            }

            // Doubles divided by zero give Infinity or NaN rather than throwing, so both zeros are
            // rejected before the ratio is taken.
            if (height == 0)
            {
                return false;
            }

            if (width == 0)
            {
                return false;
            }

            // For example, width 300 and height 450 give 1.5, which passes only if the configured
            // minimum is at most 1.5 and the maximum is at least 1.5.
            double rateHeightDivideWidth = height / width;
            if (rateHeightDivideWidth < _MinRateHeightDivideWidth)
            {
                return false;
            }

            if (rateHeightDivideWidth > _MaxRateHeightDivideWidth)
            {
                return false;
            }

            return true;
        }
    }
}

namespace Garlavik.DocumentExtractService.Compressors
{
    /// <summary>
    /// Compresses one picture, given as the bytes of an image file, to a new size.
    /// </summary>
    abstract class PictureCompressor
    {
        protected PictureCompressor(byte[] data)
        {
            Data = data;
        }

        protected byte[] Data { get; private set; }

        /// <summary>
        /// Returns the bytes of the picture resized to fit within width x height, in the picture's own format.
        /// </summary>
        public abstract byte[] GetCompressedImageBytes(int width, int height);
    }
}

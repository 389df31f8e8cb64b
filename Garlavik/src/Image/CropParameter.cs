/*
 * Holds the values that ImageHelper.CropImage uses: X1 and Y1 give the crop origin, W and H the
 * crop size, and TW and TH the size to resize to before cropping.
 */
namespace Garlavik.Image
{
    /// <summary>
    /// 图片剪切参数，用于保存图片剪切相关的特征值
    /// </summary>
    public class CropParameter
    {
        public int X1 { get; set; }
        public int Y1 { get; set; }
        public int X2 { get; set; }
        public int Y2 { get; set; }
        public int W { get; set; }
        public int H { get; set; }
        public int TW { get; set; }
        public int TH { get; set; }

        public bool IsEmpty()
        {
            // Either a zero width or height, or all four corner coordinates at zero, counts as no
            // crop.
            if (W == 0 || H == 0) return true;

            if (X1 == 0 && Y1 == 0 && X2 == 0 && Y2 == 0) return true;

            return false;
        }
    }
}

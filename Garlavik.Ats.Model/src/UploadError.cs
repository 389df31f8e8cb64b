/*
 * Records one failed file upload, holding the file name, its size and the reason in public fields
 * set by the constructor.
 */
namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 上传文件错误信息
    /// </summary>
    public class UploadError
    {
        public string FileName;
        public long FileSize;
        public string ErrorReason;

        public UploadError(string fileName, long fileSize, string errorReason)
        {
            FileName = fileName;
            FileSize = fileSize;
            ErrorReason = errorReason;
        }
    }
}

using System;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 用户上传的图片（职位的图片）
    /// </summary>
    [Serializable]
    public class UserImage
    {
    }
}

/*
 * Describes a file stored for an employer: its name, storage key, URL, a use flag documented as 0
 * for public and 1 for a specified use, and who created it and when.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Garlavik.Ats.Model
{
    public class StandardDoc
    {
        public int Id { get; set; }
        /// <summary>
        /// 图片名
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// 文件key
        /// </summary>
        public string FileKey { get; set; }
        public string Url { get; set; }
        public int EmployerId { get; set; }
        /// <summary>
        /// 默认0为公共，1为指定用途(扩展，暂时无用)
        /// </summary>
        [Required(ErrorMessage = "请填写默认0为公共，1为指定用途(扩展，暂时无用)")]
        public int FileUse { get; set; }
        public int CreateUserId { get; set; }
        public string CreateBy { get; set; }
        public DateTime CreateDate { get; set; }
    }
}

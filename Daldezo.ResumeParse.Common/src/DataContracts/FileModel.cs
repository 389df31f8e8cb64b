/*
 * Serializable record of one resume file, holding its ID, raw text, file name, storage key and two
 * scores. Each is a public property marked for data-contract serialization.
 */
using System.Runtime.Serialization;
using System.ComponentModel;
using Daldezo.ResumeParse.CustomAttribute;

namespace Daldezo.ResumeParse.Common.DataContracts
{
    [DataContract]
    public class FileModel
    {
        /// <summary>
        /// 简历的编号ID
        /// </summary>
        [DataMember]
        [Description("简历ID")]
        public int Resume_Id { get; set; }

        [DataMember]
        [Description("简历文本")]
        public string OriginalText { get; set; }

        /// <summary>
        /// 文件名称
        /// </summary>
        [DataMember]
        [Description("文件名称")]
        public string FileName { get; set; }

        [DataMember]
        [Description("文件保存关键字")]
        public string FileKey { get; set; }

        /// <summary>
        /// 标记在V3解析模式下简历的质量信息
        /// </summary>
        [DataMember]
        [Description("在V3解析下的总分")]
        public decimal Score_V3 { get; set; }

        /// <summary>
        /// Held in parallel with Score_V3. Like it, this decimal stays 0 unless assigned.
        /// </summary>
        [DataMember]
        [Description("在V2解析下的总分")]
        public decimal Score_V2 { get; set; }
        /// <summary>
        /// Parameterless constructor with no body, so every property starts at its default: null
        /// strings and zero numbers.
        /// </summary>
        public FileModel()
        {
        }
    }
}

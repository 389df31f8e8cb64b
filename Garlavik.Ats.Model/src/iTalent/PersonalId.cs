using System;

namespace Garlavik.Ats.Model.iTalent
{
    /// <summary>
    /// 人才标识
    /// </summary>
    public class PersonalId
    {
        /// <summary>
        /// 人才标识ID
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 主邮箱,本段为平台邮箱
        /// </summary>
        public string PrimaryEmail { get; set; }

        /// <summary>
        /// 辅助邮箱,本段为第三方邮箱
        /// </summary>
        public string SecondaryEmail { get; set; }

        /// <summary>
        /// 特征码
        /// 目前支持5段特征码:  联系方式 | 姓名 | 学校 + 专业 + 学历 | 工作经验 + 职位 + 公司 | 语言 + 技能
        /// 使用范围是当第三方邮箱不存在时
        /// 会根据联系方式去匹配 | 联系方式和姓名 | 学校专业学历 | 工作经验职位公司 | 语言技能自动生成
        /// </summary>
        public string FeatureCode { get; set; }

        /// <summary>
        /// 修改标志
        /// </summary>
        public bool Modified { get; set; }

        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime CreatedDate { get; set; }

        /// <summary>
        /// 更新日期
        /// </summary>
        public DateTime UpdatedDate { get; set; }

        /// <summary>
        /// 企业Id
        /// </summary>
        public int EmployerId { get; set; }

    }
}

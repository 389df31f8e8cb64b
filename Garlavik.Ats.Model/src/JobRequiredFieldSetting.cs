using System;
using System.ComponentModel.DataAnnotations;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 职位必填项
    /// </summary> 
    public class JobRequiredFieldSetting
    {
        /// <summary>
        /// 职位必填项的Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 职位必填项的EmployerId
        /// </summary>
        public int EmployerId { get; set; }

        /// <summary>
        /// 字段名
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// 字段描述
        /// </summary>
        public string FieldDescription { get; set; }
 
        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime CreatedDate { get; set; }

        /// <summary>
        /// 是否必填，0不必填，1必填
        /// </summary>
        public bool IsRequired { get; set; }
    }
}

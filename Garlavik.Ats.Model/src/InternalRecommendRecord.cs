using System;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// One staff referral, linking the referring employee to a resume and a job.
    /// </summary>
    public class InternalRecommendRecord
    {
        /// <summary>
        /// 员工姓名
        /// </summary>
        public String Name { get; set; }
        
        /// <summary>
        /// 邮箱
        /// </summary>
        public String Email { get; set; }

        /// <summary>
        /// 部门 id
        /// </summary>
        public Nullable<Int32> DepartmentId { get; set; }
        
        /// <summary>
        /// 员工号
        /// </summary>
        public String StaffId { get; set; }

        /// <summary>
        /// 电话
        /// </summary>
        public String MobilePhone { get; set; }

        /// <summary>
        /// 关系
        /// </summary>
        public String EmploymentRelation { get; set; }

        /// <summary>
        /// 上级名称
        /// </summary>
        public String SupervisorsName { get; set; }
        
        /// <summary>
        /// 简历 Id
        /// </summary>
        public Int32 ResumeId { get; set; }

        /// <summary>
        /// 简历 姓名
        /// </summary>
        public String ResumeName { get; set; }
        
        /// <summary>
        /// 职位 id
        /// </summary>
        public Int32 JobId { get; set; }

        /// <summary>
        /// 职位 名称
        /// </summary>
        public String JobName { get; set; }
        
        /// <summary>
        /// Time the referral was recorded.
        /// </summary>
        public DateTime CreatedDate { get; set; }
    }
}

using System;
using System.ComponentModel.DataAnnotations;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 职位查询参数实体类
    /// </summary>
    [Serializable]
    public class JobQueryParameter
    {
        /// <summary>
        /// 职位名称
        /// </summary>
        public string jobName { get; set; }
        /// <summary>
        /// 职位负责人ID
        /// </summary>
        public int? postby { get; set; }
        /// <summary>
        /// 职位负责人用户名
        /// </summary>
        public string postByName { get; set; }
        /// <summary>
        /// 猎头职位创建人ID
        /// </summary>
        public int? recruiter { get; set; }
        /// <summary>
        /// 猎头职位创建人名称
        /// </summary>
        public string recruiterName { get; set; }
        /// <summary>
        /// 职位关键字
        /// </summary>
        public string jobLabel { get; set; }
        /// <summary>
        /// 发布日期开始时间
        /// </summary>
        public string postDateL { get; set; }
        /// <summary>
        /// 发布日期结束时间
        /// </summary>
        public string postDateU { get; set; }
        /// <summary>
        /// 部门标识
        /// </summary>
        public string deptId { get; set; }

        /// <summary>
        /// Both have no documentation. Unlike most members here they start with a capital or mix
        /// casing, and the names are kept as they stand.
        /// </summary>
        public string DeptName { get; set; }
        public string jobCode { get; set; }
        /// <summary>
        /// 内部编码
        /// </summary>
        public string internalCode { get; set; }
        /// <summary>
        /// 职位状态
        /// </summary>
        public int? status { get; set; }
        /// <summary>
        /// 职位地区
        /// </summary>
        public int? areaId { get; set; }
        /// <summary>
        /// 截至日期开始时间
        /// </summary>
        public string endDateL { get; set; }
        /// <summary>
        /// 截至日期结束时间
        /// </summary>
        public string endDateU { get; set; }
        /// <summary>
        /// 招聘类型多选
        /// </summary>
        public int[] recruitType { get; set; }
        /// <summary>
        /// 前端判断的职位状态值：1-截止，2-关闭，257-截止，512-关闭，1022-关闭
        /// </summary>
        public int? publicStatus { get; set; }
        /// <summary>
        /// 职位类型下拉菜单选择的值
        /// </summary>
        public int? jobCategory { get; set; }
        /// <summary>
        /// 职位等级下拉菜单选择的值
        /// </summary>
        public int? jobGrade { get; set; }

        /// <summary>
        /// 是否展示暂停职位
        /// </summary>
        public bool isShowStop { get; set; }

        /// <summary>
        /// 是否匹配设置（hrWebsite查询）
        /// </summary>
        public int? hasMatchSetting { get; set; }

        /// <summary>
        /// 在服务器做分页功能的，每页请求几条数据
        /// </summary>
        public int? pageSize { get; set; }
        /// <summary>
        /// 在服务器做分页功能的，请求第几页数据
        /// </summary>
        public int? pageIndex { get; set; }
    }
}

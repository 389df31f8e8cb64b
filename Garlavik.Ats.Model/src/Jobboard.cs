using System;
using System.Collections.Generic;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// A job board definition: its name, the features it supports for posting and refreshing jobs
    /// and moving resumes, and the parameters used when posting.
    /// </summary>
    public class Jobboard
    {
        /// <summary>
        /// 编号
        /// </summary>
        public int Id { get; set; }
        
        /// <summary>
        /// 招聘网站名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 英文名称
        /// </summary>
        public string NameEn { get; set; }

        /// <summary>
        /// 招聘网站描述
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 招聘网站服务器下的图片地址
        /// </summary>
        public string LogoUrl { get; set; }

        /// <summary>
        /// 是否支持职位发布
        /// </summary>
        public bool SupportPost { get; set; }

        /// <summary>
        /// 职位发布的参数集合
        /// 1、Name:保存字段到对应的数据库发布表的中文名称
        /// 2、Value:保存字段到对应的数据库发布表的英文名称
        /// 3、Code:保存字段到对应的数据库发布表的字段类型：1(职位参数), 2(公司参数),3(联系人参数),4(其他参数)
        /// </summary>
        public IList<JobBoardPostParameter> PostParameters { get; set; }
        /// <summary>
        /// 发布字段层次结构：
        /// 1、工作城市 > 工作地区 > 不限
        /// 2、发布职位 > 主要工作职能 > 不限
        /// 3、教育程度 > 最低学历要求 > 不限
        /// 以上三个示例，表示三层结构，Parent类型只取发布职位的

        /// </summary>
        public string PostName { get; set; }

        /// <summary>
        /// 招聘类型：
        ///1 社会招聘，2 校园招聘，3 猎头职位，4 企业服务器
        /// </summary>
        public int RecruitType { get; set; }

        /// <summary>
        /// 招聘网站类型： 
        /// 1 ，综合招聘网站，
        ///2 专业网站
        /// </summary>
        public int JobboardType { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int Orders { get; set; }

        /// <summary>
        /// 支持职位更新
        /// </summary>
        public bool SupportRefresh { get; set; }

        /// <summary>
        /// 支持简历批量移动
        /// </summary>
        public bool SupportResumeMove { get; set; }

        /// <summary>
        /// 简历批量移动说明
        /// </summary>
        public string ResumeMoveDescription { get; set; }

        /// <summary>
        /// 是否是应聘站点
        /// </summary>
        public bool ApplicationSite { get; set; }


        /// <summary>
        /// 招聘网站渠道Id。用于简历的来源获取
        /// </summary>
        public string ApplicationId { get; set; }

        /// <summary>
        /// 允许客户自定义职位职能映射
        /// </summary>
        public bool EnalbedCustomJobFunctionMapping { get; set; } 
    }
}

using System.ComponentModel;

namespace Garlavik.Ats.Model.iPost
{
    /// <summary>
    /// Numbers are stored and shown through Description; 0 is not a member.
    /// </summary>
    public enum JobRangeFilterType
    {
        /// <summary>
        /// 年龄
        /// </summary>
        [Description("年龄")]
        Age = 1,

        /// <summary>
        /// 工作年限
        /// </summary>
        [Description("工作年限")]
        WorkYear = 2,

        /// <summary>
        /// 英语等级
        /// </summary>
        [Description("英语等级")]
        EnglishLevel = 3,

        /// <summary>
        /// 学历
        /// </summary>
        [Description("学历")]
        Degree = 4,

        /// <summary>
        /// 性别
        /// </summary>
        [Description("性别")]
        Gender = 5,


    }
}

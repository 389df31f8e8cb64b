using System;

namespace Garlavik.Ats.Model.iTalent
{
    /// <summary>
    /// 编辑简历中的类型枚举
    /// </summary>
    public enum PartType
    {
        /// <summary>
        /// 简历基本信息
        /// </summary>
        Primary = 0,

        /// <summary>
        /// 单个结构的块
        /// </summary>
        Single = 1,

        /// <summary>
        /// 可复制数行的块
        /// </summary>
        Repeatable = 2,

        /// <summary>
        /// 自定义块 结构自定义
        /// </summary>
        Other = 3
    }
}

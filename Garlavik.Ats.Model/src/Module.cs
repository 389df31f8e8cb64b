using System;
using System.Collections.Generic;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 模块
    /// </summary>
    [Serializable]
    public class Module
    {
        /// <summary>
        /// 模块Id
        /// </summary>
        public virtual Int32 Id { get; set; }

        /// <summary>
        /// 模块名称
        /// </summary>
        public virtual String ModuleName { get; set; }

        /// <summary>
        /// 模块标识
        /// </summary>
        public virtual String ModuleCode { get; set; }

        /// <summary>
        /// 父级模块Id
        /// </summary>
        public virtual int? ParentModuleId { get; set; }

        /// <summary>
        /// 操作权限列表
        /// </summary>
        public virtual IList<UsypermissionOper> Opers { get; set; }

        /// <summary>
        /// 排序号
        /// </summary>
        public virtual int Orders { get; set; }
    }
}

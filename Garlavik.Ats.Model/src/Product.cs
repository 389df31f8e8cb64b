using System;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 产品
    /// </summary>
    [Serializable]
    public class Product
    {
        /// <summary>
        /// 编号
        /// </summary>
        public virtual Int32 Id { get; set; }

        /// <summary>
        /// 产品名称
        /// </summary>
        public virtual String ProductName { get; set; }

        /// <summary>
        /// 创建日期
        /// </summary>
        public virtual DateTime CreatedDate { get; set; }

        /// <summary>
        /// 产品类型
        /// </summary>
        public ProductType ProductType { get; set; }
    }
}

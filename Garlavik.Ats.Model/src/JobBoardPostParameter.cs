namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 职位发布用到的参数对应实体
    /// </summary>
    public class JobBoardPostParameter
    {
        /// <summary>
        /// 参数ID
        /// </summary>
        public int JobBoardId { get; set; }
        /// <summary>
        /// 显示名称
        /// </summary>
        public string DisplayName { get; set; }
        /// <summary>
        /// 计算机名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 备注，参数的具体使用方法
        /// </summary>
        public string Remark { get; set; }
        /// <summary>
        /// 属性 0-帐户属性， 1-职位属性
        /// </summary>
        public bool AccountProperty { get; set; }
        /// <summary>
        /// 属性 0-帐户属性， 1-职位属性
        /// </summary>
        public bool JobBoardProperty { get; set; }

        /// <summary>
        /// 是否必填
        /// </summary>
        public bool RequiredProperty { get; set; }



        /// <summary>
        /// 刷新和更改时是否不更新改信息
        /// </summary>
        public bool ExcludeInResumeMove { get; set; }

        /// <summary>
        /// 输入类型 radioboolean|json|select|number|text
        /// </summary>
        public string InputType { get; set; }
    }
}

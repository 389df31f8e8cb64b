namespace Garlavik.Portal.Model
{
    /// <summary>
    /// Result of one posting task to one site. When PostedResult is true, FailedOrder is 0 and
    /// FailedReason is empty; otherwise FailedOrder names the step that failed.
    /// </summary>
    public class HipostResult
    {
        /// <summary>
        /// 简历ID
        /// </summary>
        /// <value></value>
        public int Id { get; set; }
        /// <summary>
        /// 职位发布网站ID
        /// </summary>
        /// <value></value>
        public int SiteId { get; set; }
        /// <summary>
        /// 用户ID
        /// </summary>
        /// <value></value>
        public int UserId { get; set; }
        /// <summary>
        /// 是否产生的一个结果。如果是一个结果时，表示发布成功，此时：FailedOrder＝0，FailedReason为空；如果是多个结果时：依赖FailedOrder
        /// </summary>
        /// <value></value>
       public bool PostedResult { get; set; }
        /// <summary>
        /// 发布失败位置
        /// 0:无法访问目标网站/无法回复职位发布状态
        /// 1:填写个人及联系信息
        /// 2:填写职位和要求
        /// 3：请求职位保存
        /// 4：向目标网站提交职位
        /// 5：设定目标网站的刷新方式
        /// 6：从目标网站回复的页面中获取发布结果
        /// 7：网站登录
        /// </summary>
        /// <value></value>
       public int FailedOrder { get; set; }
        /// <summary>
        /// 发布失败的原因
        /// </summary>
        /// <value></value>
       public string FailedReason { get; set; }
       /// <summary>
       /// 任务创建时间
       /// </summary>
       /// <value></value>
       public System.DateTime? CreateDate { get; set; }
    }
}

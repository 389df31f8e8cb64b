using System;
using System.Collections.Generic;
using System.Linq;

namespace Garlavik.Ats.Model.iTalent
{
    /// <summary>
    /// 座位查阅 任务
    /// </summary>
    public class EnterpriseResumeMoveTask : BaseModel
    {
        /// <summary>
        /// 座位类型
        /// </summary>
        public string Site { get; set; }
        /// <summary>
        /// 任务状态
        /// </summary>
        public ResumeMoveTaskStatus Status { get; set; }
        /// <summary>
        /// 提交用户账号
        /// </summary>
        public string SubmitUserAccount { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
        /// <summary>
        /// Carries no documentation of its own; its content and format are set by whoever fills the
        /// task.
        /// </summary>
        public string EmployerName { get; set; }
        /// <summary>
        /// 调用获取任务实际完成的数量
        /// </summary>
        public int EstimateCount { get; set; }
        /// <summary>
        /// 任务参数
        /// </summary>
        public IList<EnterpriseResumeMoveTaskParameter> Parameters { get; private set; }
        /// <summary>
        /// 加入任务参数
        /// </summary>
        public void AddParameter(string name, string value)
        {
            // Parameters starts null and has a private setter, so this is the only place the list
            // gets created.
            if (Parameters == null)
            {
                Parameters = new List<EnterpriseResumeMoveTaskParameter>();
            }
            // Name matching is ordinal and case-sensitive, and a null Name on a stored parameter
            // would throw here.
            EnterpriseResumeMoveTaskParameter parameter = Parameters.FirstOrDefault(x => x.Name.Equals(name));
            // An existing entry with the same name is replaced rather than duplicated, so each
            // name keeps one value.
            if (parameter != null)
            {
                Parameters.Remove(parameter);
            }
            // The replacement goes to the end of the list, so calling AddParameter again on an
            // existing name changes parameter order.
            Parameters.Add(new EnterpriseResumeMoveTaskParameter { Name = name, Value = value });
        }
    }
    /// <summary>
    /// 座位查阅任务查询参数
    /// </summary>
    public class EnterpriseResumeMoveTaskParameter
    {
        /// <summary>
        /// 参数ID
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 任务ID
        /// </summary>
        public int TaskId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 参数
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// 企业Id
        /// </summary>
        public int EmployerId { get; set; }
    }
}

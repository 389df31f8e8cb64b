/*
 * Describes a user's account on a job board, with its parameters keyed by name. The second
 * constructor turns a plain name-to-value dictionary into parameter objects that carry the same
 * user and board ids.
 */
using System;
using System.Collections.Generic;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 职位发布帐号
    /// </summary>
    public class JobBoardAccount : BaseModel
    {
        /// <summary>
        /// 账户ID
        /// </summary>
        public int UserId { get; set; }

        /// <summary>
        /// 查询平台ID
        /// </summary>
        public int JobBoardId { get; set; }

        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime CreatedDate { get; set; }

        /// <summary>
        /// 账户的相关参数
        /// </summary>
        public Dictionary<string, JobBoardAccountParameter> AccountParameters { get; set; }

        /// <summary>
        /// This constructor leaves AccountParameters null.
        /// </summary>
        public JobBoardAccount()
        {
        }

        public JobBoardAccount(int userId, int jobBoardId, Dictionary<string, string> accountParameters)
        {
            UserId = userId;
            JobBoardId = jobBoardId;
            AccountParameters = new Dictionary<string, JobBoardAccountParameter>();
            // Each entry becomes a parameter stored under the same key. accountParameters must not
            // be null, and EmployerId on each created parameter keeps its default of 0.
            foreach (KeyValuePair<string, string> accPara in accountParameters)
            {
                AccountParameters.Add(accPara.Key, new JobBoardAccountParameter
                {
                    JobboardId = jobBoardId,
                    UserId = userId,
                    Name = accPara.Key,
                    Value = accPara.Value
                });
            }
        }
    }
}

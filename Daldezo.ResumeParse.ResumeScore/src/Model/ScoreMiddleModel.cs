using System.Collections.Generic;

namespace Daldezo.ResumeParse.ResumeScore.Model
{
    /// <summary>
    /// 用来保存标的具体分数和编号
    /// </summary>
    public class ScoreMiddleModel
    {
        /// <summary>
        /// 字段的id
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// 稍复杂的标的查询 这种情况是 具有字段数量不确定的情况  存在 多行数据的情况  并且每行数据的字段 都需要进行打分
        /// </summary>
        public bool Mul { get; set; }

        /// <summary>
        /// 中间模型
        /// </summary>
        public List<ResumeScoreModel> ScoreModel { get; set; }
    }
}

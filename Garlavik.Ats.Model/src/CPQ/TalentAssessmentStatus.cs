using System.ComponentModel;

namespace Garlavik.Ats.Model.CPQ
{
    /// <summary>
    /// unknown is 99, well apart from the progress values 0 to 3, so new progress states can be
    /// added below it.
    /// </summary>
    public enum TalentAssessmentStatus
    {
        /// <summary>
        /// 还未执行任何测评操作
        /// </summary>
        [Description("未测评")]
        NotTested = 0,
        /// <summary>
        /// 移入已测评的候选人，待评的测评
        /// </summary>
        [Description("人才测评进行中...")]
        Testing = 1,
        /// <summary>
        /// 所有的测评都已经完成
        /// </summary>
        [Description("人才测评完成")]
        Tested = 2,
        /// <summary>
        /// 部分测评的状态，待评状态下有已完成的测评
        /// </summary>
        [Description("人才测评部分完成...")]
        PartialTestComplete = 3,
        /// <summary>
        /// Not specific description
        /// </summary>
        [Description("未知状态")]
        unknown = 99
    }
}

using System;

namespace Daldezo.ResumeParse.ResumeParser
{
    /// <summary>
    /// 圧縮されたデータ
    /// </summary>
    struct CompressStruct
    {
        /// <summary>
        /// 存在位置
        /// </summary>
        public Int32[] IndexArrary;

        /// <summary>
        /// 確率値
        /// </summary>
        public double[] ProbabilityArrary;
    }
}

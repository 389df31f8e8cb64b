using System;
using System.Collections.Generic;
using System.Linq;
using Garlavik.Diagnostics;
using Daldezo.ResumeParse.BayesianMatrix.Util.Tokenizer;
using Daldezo.ResumeParse.BayesianMatrix.Util.PosteriorProbability;
using Daldezo.ResumeParse.Common.FloatingArithmetic;

namespace Daldezo.ResumeParse.BayesianMatrix.PhraseAnalysis.Token
{
    /// <summary>
    /// 片段分词概率分析器
    /// </summary>
    sealed class PhraseTokenAnalyzer
    {
        /// <summary>
        /// 获取片段分词在相应字段的概率
        /// </summary>
        /// <param name="phraseContext">短语文本</param>
        /// <param name="field">字段名称</param>
        /// <returns></returns>
        public static ComplexDouble GetPhraseTokenFieldProbability(string phraseContext, string field)
        {
            // Only a null token array returns the default value here; an empty array goes on and
            // the combination returns the default value.
            string[] tokens = TextTokenizer.GetTokens(phraseContext);
            if (tokens == null)
                return ComplexDouble.Default;

            return GetTokenFieldProbability(tokens, field);
        }

        /// <summary>
        /// 获取短语的分词列表在相应字段的概率
        /// </summary>
        /// <param name="tokens">短语分词列表</param>
        /// <param name="field">字段名称</param>
        /// <returns></returns>
        public static ComplexDouble GetTokenFieldProbability(string[] tokens, string field)
        {
            IList<ComplexDouble> probabilityList = new List<ComplexDouble>();

            foreach (var token in tokens)
            {
                if (!string.IsNullOrEmpty(token))
                {
                    ComplexDouble tokenFieldProbability = TokenFieldPosteriorProbabilityCache.Instance.GetTokenFieldProbability(token, field); 

                    probabilityList.Add(tokenFieldProbability);
                }
            }

            return CaculateCombinationProbability(probabilityList);
        }

        /// <summary>
        /// 计算语句属于垂直字段的概率
        /// </summary>
        /// <param name="probabilityList">各关键词的概率列表</param>
        /// <returns></returns>
        private static ComplexDouble CaculateCombinationProbability(IEnumerable<ComplexDouble> probabilityList)
        {
            // An empty list returns the default value, and a list of only empty strings reaches this
            // point empty as well.
            if (probabilityList == null || probabilityList.Count() == 0)
                return ComplexDouble.Default;

            Timing timer = Timing.Start("CaculateCombinationProbability");
            ComplexDouble molecule = new ComplexDouble(1.0);
            ComplexDouble denominator = new ComplexDouble(1.0);

            // This is the naive Bayes combination p1·p2… / (p1·p2… + (1−p1)(1−p2)…); for example,
            // 0.9 and 0.8 give 0.72 / (0.72 + 0.02) ≈ 0.973.
            foreach (ComplexDouble probability in probabilityList)
            {
                molecule *= probability;
                denominator *= new ComplexDouble(1.0) - probability;
            }
            Timing.Stop(timer);


            // If every probability is exactly zero or one in opposite directions, both products
            // are zero and this divides zero by zero.
            return molecule / (molecule + denominator);
        }
    }
}

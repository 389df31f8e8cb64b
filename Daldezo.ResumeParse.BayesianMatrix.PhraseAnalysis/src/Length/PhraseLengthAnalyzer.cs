/*
 * Scores how well a phrase's token count fits a field: the phrase is tokenized, and only the
 * number of tokens is looked up in the length posterior cache for that field.
 */
using Daldezo.ResumeParse.BayesianMatrix.Util.Tokenizer;
using Daldezo.ResumeParse.BayesianMatrix.Util.PosteriorProbability;
using Daldezo.ResumeParse.Common.FloatingArithmetic;

namespace Daldezo.ResumeParse.BayesianMatrix.PhraseAnalysis.Length
{
    /// <summary>
    /// 片段长度概率分析器
    /// </summary>
    sealed class PhraseLengthAnalyzer
    {
        /// <summary>
        /// 获取短语的长度在指定字段的概率
        /// </summary>
        /// <param name="phraseContext">短语文本</param>
        /// <param name="field">字段名称</param>
        /// <returns></returns>
        public static ComplexDouble GetPhraseLengthFieldProbability(string phraseContext, string field)
        {
            string[] tokens = TextTokenizer.GetTokens(phraseContext);
            // A null or empty token array returns the default value without reaching the cache.
            if (tokens == null || tokens.Length == 0)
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
            if (tokens == null || tokens.Length == 0)
                return ComplexDouble.Default;

            // Only the count matters: "senior java developer" gives three tokens and is scored as
            // length 3 for the field, whatever the words are.
            return LengthFieldPosteriorProbabilityCache.Instance.GetLengthFieldProbability(tokens.Length, field);
        }
    }
}

/*
 * Scores a phrase against every field in StatisticsFields.Fields and normalizes the scores across
 * fields. The text is lower-cased and tokenized, and tokens missing from the posterior matrix are
 * recorded as unknown. Each field's score is the token-combination probability from
 * PhraseTokenAnalyzer times the length probability from PhraseLengthAnalyzer. The plain path uses
 * GetTokens; the tokenized path uses GetTokenizedStringTokens, floors tiny scores and records
 * timings. The ordered methods sort the result by probability and convert it to double.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garlavik.Diagnostics;
using Daldezo.ResumeParse.BayesianMatrix.Dal;
using Daldezo.ResumeParse.BayesianMatrix.PhraseAnalysis.Length;
using Daldezo.ResumeParse.BayesianMatrix.PhraseAnalysis.Token;
using Daldezo.ResumeParse.BayesianMatrix.Util.PosteriorProbability;
using Daldezo.ResumeParse.BayesianMatrix.Util.Tokenizer;
using Daldezo.ResumeParse.BayesianMatrix.Util.TokenRecorder;
using Daldezo.ResumeParse.Common.FloatingArithmetic;

namespace Daldezo.ResumeParse.BayesianMatrix.PhraseAnalysis
{
    /// <summary>
    /// 片段分词分析器
    /// </summary>
    public static class PhraseAnalyzer
    {
        static PhraseAnalyzer()
        {
           // Runs one full scoring pass on the text "0" when the class is first used, so the
           // tokenizer and caches are reached before any caller's request; a "0" token missing
           // from the matrix is recorded as unknown here too.
           GetOrderedPhraseFieldProbabilityDic("0");
        }

        /// <summary>
        /// 获取短语各字段的概率
        /// </summary>
        /// <param name="phraseContext">短语文本</param>
        /// <returns></returns>
        public static Dictionary<string, ComplexDouble> GetPhraseFieldProbability(string phraseContext)
        {
            // Raw scores are kept apart from the normalized ones because the sum is only known
            // after every field is scored.
            var fieldProbabilityResultDic = new Dictionary<string, ComplexDouble>();
            var normalFieldProbabilityResultDic = new Dictionary<string, ComplexDouble>();
            ComplexDouble fieldProbabiltySum = ComplexDouble.Default;

            // ToLower throws on a null phrase; a phrase with no tokens returns an empty
            // dictionary, not one with a key per field.
            string[] tokens = TextTokenizer.GetTokens(phraseContext.ToLower());
            if (tokens == null || tokens.Count() == 0)
                return normalFieldProbabilityResultDic;

            foreach (var token in tokens)
            {
                // Unknown tokens are only recorded; they still go through the scoring below.
                if (!TokenFieldPosteriorProbabilityCache.Instance.MatrixContainToken(token))
                    UnknownTokenRecorder.Instance.AddUnknownToken(token);
            }

            foreach (var field in StatisticsFields.Fields)
            {
                ComplexDouble tokenProbability = PhraseTokenAnalyzer.GetTokenFieldProbability(tokens, field);
                ComplexDouble lengthProbability = PhraseLengthAnalyzer.GetTokenFieldProbability(tokens, field);
                ComplexDouble fieldProbability = tokenProbability*lengthProbability;
                fieldProbabiltySum += fieldProbability;
                // Add throws if StatisticsFields.Fields holds a repeated name.
                fieldProbabilityResultDic.Add(field, fieldProbability);
            }

            foreach (var field in fieldProbabilityResultDic.Keys)
            {
                // Raw scores 0.2 and 0.6 sum to 0.8 and become 0.25 and 0.75. When the sum equals
                // the default value, every field gets the default value instead of being divided.
                if (fieldProbabiltySum == ComplexDouble.Default)
                    normalFieldProbabilityResultDic[field] = ComplexDouble.Default;
                else
                    normalFieldProbabilityResultDic[field] = fieldProbabilityResultDic[field]/fieldProbabiltySum;
            }

            return normalFieldProbabilityResultDic;
        }
        /// <summary>
        /// 获取排序后的字段概率字典
        /// </summary>
        /// <param name="phraseContext">短语文本</param>
        /// <returns></returns>
        public static Dictionary<string, double> GetOrderedPhraseFieldProbabilityDic(string phraseContext)
        {
            var result = from kp in GetPhraseFieldProbability(phraseContext)
                         orderby kp.Value descending
                         select kp;

            var fdp = new Dictionary<string, double>();
            foreach (var kp in result)
            {
                fdp.Add(kp.Key, kp.Value.ToDouble());
            }

            return fdp;
        }

        /// <summary>
        /// 获取短语各字段的概率
        /// </summary>
        /// <param name="phraseContext">短语文本</param>
        /// <returns></returns>
        public static Dictionary<string, ComplexDouble> GetTokenizedPhraseFieldProbability(string phraseContext)
        {
            var fieldProbabilityResultDic = new Dictionary<string, ComplexDouble>();
            var normalFieldProbabilityResultDic = new Dictionary<string, ComplexDouble>();
            ComplexDouble fieldProbabiltySum = ComplexDouble.Default;

            var timer1 = Timing.Start("GetTokenizedStringTokens");
            // Uses GetTokenizedStringTokens instead of GetTokens, and times it under its own
            // label.
            string[] tokens = TextTokenizer.GetTokenizedStringTokens(phraseContext.ToLower());

            Timing.Stop(timer1);

            if (tokens == null || tokens.Count() == 0)
                return normalFieldProbabilityResultDic;

            foreach (var token in tokens)
            {
                if (!TokenFieldPosteriorProbabilityCache.Instance.MatrixContainToken(token))
                    UnknownTokenRecorder.Instance.AddUnknownToken(token);
            }

            foreach (var field in StatisticsFields.Fields)
            {
                ComplexDouble tokenProbability = PhraseTokenAnalyzer.GetTokenFieldProbability(tokens, field);
                ComplexDouble lengthProbability = PhraseLengthAnalyzer.GetTokenFieldProbability(tokens, field);
                ComplexDouble fieldProbability = tokenProbability * lengthProbability;
                // Any exponent below -1022 is raised to -1022. This gives the field an extremely
                // small but floored score before summing; GetPhraseFieldProbability has no such
                // floor.
                if(fieldProbability.Power < -1022)
                    fieldProbability.Power = -1022;
                fieldProbabiltySum += fieldProbability;
                fieldProbabilityResultDic.Add(field, fieldProbability);
            }

            foreach (var field in fieldProbabilityResultDic.Keys)
            {
                if (fieldProbabiltySum == ComplexDouble.Default)
                    normalFieldProbabilityResultDic[field] = ComplexDouble.Default;
                else
                    normalFieldProbabilityResultDic[field] = fieldProbabilityResultDic[field] / fieldProbabiltySum;
            }

            return normalFieldProbabilityResultDic;
        }
        /// <summary>
        /// 获取排序后的字段概率字典
        /// </summary>
        /// <param name="phraseContext">短语文本</param>
        /// <returns></returns>
        public static Dictionary<string, double> GetOrderedTokenizedPhraseFieldProbabilityDic(string phraseContext)
        {
            // This timer spans the whole call, so it includes the nested GetTokenizedStringTokens
            // timing.
            var timer = Timing.Start("GetOrderedTokenizedPhraseFieldProbabilityDic");

            var result = from kp in GetTokenizedPhraseFieldProbability(phraseContext)
                         orderby kp.Value descending
                         select kp;

            var fdp = new Dictionary<string, double>();
            foreach (var kp in result)
            {
                fdp.Add(kp.Key, kp.Value.ToDouble());
            }

            Timing.Stop(timer);

            return fdp;
        }
    }
}

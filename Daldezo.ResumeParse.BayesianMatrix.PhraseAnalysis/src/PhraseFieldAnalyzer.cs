/*
 * Builds a plain-text diagnostic report for one phrase and one field. Each token gets a
 * tab-separated row with its count in the field, the field's phrase count, and its prior and
 * posterior probabilities from the DAL dictionaries. The report then adds the field's average
 * length and the field's normalized score from PhraseAnalyzer. Tokens here are not lower-cased,
 * but the final score is computed on lower-cased text. Indexing that score by field throws if the
 * field is absent from the score dictionary, which is the case for any phrase with no tokens.
 */
using System.Text;
using Daldezo.ResumeParse.BayesianMatrix.Dal;
using Daldezo.ResumeParse.BayesianMatrix.Util.FieldProbability;
using Daldezo.ResumeParse.BayesianMatrix.Util.Statistics;
using Daldezo.ResumeParse.BayesianMatrix.Util.Tokenizer;
using Daldezo.ResumeParse.Common.FloatingArithmetic;

namespace Daldezo.ResumeParse.BayesianMatrix.PhraseAnalysis
{
    public sealed class PhraseFieldAnalyzer
    {
        public static string GenerateAnalyzeReport(string phraseContent, string field)
        {
            var result = new StringBuilder();
            
            string[] tokens = TextTokenizer.GetTokens(phraseContent);
            // Only a null token array returns null; an empty one goes on with no token rows.
            if (tokens == null)
                return null;

            long fieldPhraseCount = FieldProbabilityCache.Instance.GetFieldFhraseCount(field);
            ComplexDouble fieldAvgLength = FieldLengthStatisticsCache.Instance.GetFieldAverageLength(field);

            var fieldTokenPriorProbabilities = FieldTokenPriorProbabilityDal.GetFieldTokenPriorProbabilityDic(field);
            var fieldTokenPosteriorProbabilities = TokenFieldPosteriorProbabilityDal.GetTokenFieldPosteriorProbabilityDic(field);

            foreach (var token in tokens)
            {
                int fieldTokenCount = FieldTokenStatisticsCache.Instance.GetFieldTokenCount(field, token);
                // A token absent from either dictionary is shown with the default value.
                ComplexDouble fieldTokenPriorProbability = fieldTokenPriorProbabilities.ContainsKey(token) ? fieldTokenPriorProbabilities[token] : ComplexDouble.Default;
                ComplexDouble fieldTokenPosteriorProbability = fieldTokenPosteriorProbabilities.ContainsKey(token) ? fieldTokenPosteriorProbabilities[token] : ComplexDouble.Default;

                result.AppendLine(string.Format("{0} \t {1} \t {2} \t {3} \t {4} ", token, fieldTokenCount, fieldPhraseCount, fieldTokenPriorProbability, fieldTokenPosteriorProbability));
            }

            // 总概率
            double fieldTotalProbability = PhraseAnalyzer.GetOrderedPhraseFieldProbabilityDic(phraseContent)[field];

            result.AppendLine();
            result.AppendFormat("Avg Length : {0}", fieldAvgLength);
            result.AppendLine();
            result.AppendFormat("Result : {0}", fieldTotalProbability);

            return result.ToString();
        }
    }
}

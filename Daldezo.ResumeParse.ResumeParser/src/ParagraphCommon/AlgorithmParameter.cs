/*
 * Holds tuning thresholds for paragraph splitting and pattern recognition as public static fields
 * rather than constants, so any code can change them at run time and the new value is seen
 * everywhere in the process. The empty constructor sets up no per-instance state, since every
 * value lives on the type itself.
 */
namespace Daldezo.ResumeParse.ResumeParser.ParagraphCommon
{
    public class AlgorithmParameter
    {
       
        public AlgorithmParameter()
        {
           
        }

        public static double LargeParagraph_DevideProbability=0.9;
        /// <summary>
        /// 概率和CareerObjective阈值
        /// </summary>
        public  static double CareerObjective_Confirm_KeyProbabilitySum_ThreshHold=1.5;

        /// <summary>
        /// 概率和FieldDuplicate阈值
        /// </summary>
        public  static double FieldDuplicate_Confirm_Probability=0.5;

        /// <summary>
        /// 概率和重复阈值(重复模式判断)
        /// </summary>
        public  static double Duplicate_ThreshHold_DivideSubParagraph= 1.3;
       
        /// <summary>
        /// 子段落匹配最后一个模式匹配率阈值
        /// </summary>
        public  static double SubParagraph_LastMatchModel_Ratio_ThreshHold=0.9;

        /// <summary>
        /// Pattern Recognition字段概率值的阈值
        /// </summary>
        public  static double PatternRecognition_FieldProbability_ThreshHold=0.1;
    }
}

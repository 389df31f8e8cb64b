/*
 * Builds and caches lookup tables that say which resume fields belong to which paragraphs and
 * sub-paragraphs, reading the field lists from the AnalyseRawResume and KeyResume types through
 * ReflectHelper. The static constructor fills ParagraphKeyList and ShowFieldList eagerly. Every
 * other table is built on the first read of its property and then kept in a private static field,
 * so later reads return that same mutable dictionary. SubParagraphFieldListDic and
 * LargeParagraphFieldListDic both start from the paragraph field lists but add or keep COMMON
 * entries by different rules. The two field-keyed tables invert the paragraph and sub-paragraph
 * lists into a field-to-parent index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Daldezo.ResumeParse.Service.Common;
using Daldezo.ResumeParse.Common.DataContracts;



namespace Daldezo.ResumeParse.NewResumeParser.OldHelper
{
    public sealed class ParagraphFieldHelper
    {
        /// <summary>
        /// Runs once before first use of the class, so both lists below are ready before any lazy
        /// table is read.
        /// </summary>
        static ParagraphFieldHelper()
        {
            // The dictionary values are flattened into one list, and Distinct keeps a field that
            // appears under several keys only once.
            ParagraphKeyList = ReflectHelper.GetAllField(typeof(KeyResume), "Paragraph").Values.SelectMany(fields => fields).Distinct().ToList();
            // The resource string is split on commas with no trimming, so any spaces around the
            // commas stay in the entries.
            ShowFieldList = ResourceStrings.StringLookup.Lookup(5398).Split(',').ToList();
        }
        /// <summary>
        /// 显示的字段列表
        /// </summary>
        public static List<string> ShowFieldList;

        /// <summary>
        /// Flattened, duplicate-free field names taken from KeyResume under the "Paragraph"
        /// selector; it is not used by the tables below.
        /// </summary>
        public static List<string> ParagraphKeyList;

        #region 按照类型划分字段解析

        /// <summary>
        /// Null until ParserFieldDic is first read; after that the same instance is returned and
        /// never rebuilt.
        /// </summary>
        private static Dictionary<string, List<string>> parserFieldDic;
        /// <summary>
        /// 简历解析字段列表按类型划分
        /// </summary>
        public static Dictionary<string, List<string>> ParserFieldDic
        {
            get
            {
                if (parserFieldDic == null)
                {
                    // Fixed, hand-written map with three keys (Name, Email, PersonalSituation);
                    // ChineseCity is listed under all three.
                    parserFieldDic = new Dictionary<string, List<string>>();

                    //姓名列表
                    parserFieldDic.Add(FieldNameDefine.Name, new List<string>() { FieldNameDefine.MainCity, FieldNameDefine.ForeignCity, FieldNameDefine.AccountLocation, FieldNameDefine.OtherCity, FieldNameDefine.ChineseCity, FieldNameDefine.Gender, FieldNameDefine.Nationality, FieldNameDefine.Ethnicity, FieldNameDefine.Brith });

                    parserFieldDic.Add(FieldNameDefine.Email, new List<string>() { FieldNameDefine.ChineseCity, FieldNameDefine.CurrentIndustry, FieldNameDefine.TargetArea, FieldNameDefine.TargetFunction});

                    parserFieldDic.Add(FieldNameDefine.PersonalSituation, new List<string>() { FieldNameDefine.ChineseCity, FieldNameDefine.MonthlySalary, FieldNameDefine.CurrentProvince, FieldNameDefine.TargetProvince,FieldNameDefine.ForeignProvinceTo,FieldNameDefine.ManyambitowNarodowosci,FieldNameDefine.MaritalStatus,FieldNameDefine.OutsideContact,FieldNameDefine.OutsidePhone ,FieldNameDefine.AccountLocationTo});
                }

                return parserFieldDic;

            }
        }
        #endregion

        #region SubParagraphFieldListDic

        /// <summary>
        /// Cache for InitializeSubDic; the dictionary and its lists are shared by every caller
        /// after the first read.
        /// </summary>
        private static Dictionary<string, List<string>> subParagraphFieldListDic;

        public static Dictionary<string, List<string>> SubParagraphFieldListDic
        {
            get
            {
                if (subParagraphFieldListDic == null)
                {
                    subParagraphFieldListDic = InitializeSubDic();
                }
                return subParagraphFieldListDic;
            }
        }
        /// <summary>
        /// 获取除大段落外的所有字段列表 大段落EmploymentExperienceParagraph EducationExperienceParagraph TrainingExperienceParagraph TargetParagraph
        /// ProjectParagraph以及LargeIndustryParagraph需要特殊处理(EducationExperience等以及相应的类型的字段数量需补足)
        /// </summary>
        /// <returns></returns>
        private static Dictionary<string, List<string>> InitializeSubDic()
        {
            Dictionary<string, List<string>> dic = new Dictionary<string, List<string>>();
            // First pass: top-level paragraphs from AnalyseRawResume, each mapped to its field
            // list.
            var dicSingleParagraph = ReflectHelper.GetAllParagraphField(typeof(AnalyseRawResume));
            foreach (var album in dicSingleParagraph.Keys)
            {
                // These four paragraphs are skipped here; AwardExperienceParagraph and
                // TopKeywordParagraph can still be added by the sub-paragraph pass below.
                if (!string.Equals(album, FieldNameDefine.AlbumParagraph, StringComparison.Ordinal) && !string.Equals(album, FieldNameDefine.OriginalIndustryParagraph, StringComparison.Ordinal) && !string.Equals(album, FieldNameDefine.AwardExperienceParagraph, StringComparison.Ordinal) && !string.Equals(album, FieldNameDefine.TopKeywordParagraph, StringComparison.Ordinal))
                {
                    // Copies the list so that the reflected data is not changed by the completion
                    // step.
                    var fieldList = new List<string>(dicSingleParagraph[album]);
                    fieldList = GetParagraphCompleteFieldList(fieldList, album);
                    dic.Add(album, fieldList);
                }
            }
            // Second pass: sub-paragraph field lists, which fill in keys the first pass skipped or
            // did not have.
            var proDic = ReflectHelper.GetAllSubParagraphField(typeof(AnalyseRawResume));
            foreach (var album in proDic.Keys)
            {
                //AlbumParagraph的子段落属性下 防止重复
                if (!string.Equals(album, FieldNameDefine.AlbumParagraph, StringComparison.Ordinal) && !string.Equals(album, FieldNameDefine.CertificateParagraph, StringComparison.Ordinal))
                {
                    // AwardExperienceParagraph is never added by the first pass, so the Add below
                    // cannot hit an existing key unless proDic repeats it.
                    if (string.Equals(album, FieldNameDefine.AwardExperienceParagraph, StringComparison.Ordinal))
                    {
                        List<string> fieldList = new List<string>();
                        // Keeps only the first half, using integer division: 5 entries give 2, 1
                        // entry gives 0 and then only padding remains.
                        for (int i = 0; i < proDic[album].Count / 2; i++)
                        {
                            fieldList.Add(proDic[album][i]);
                        }
                        fieldList = GetParagraphCompleteFieldList(fieldList, album);
                        dic.Add(album, fieldList);
                    }
                    //添加其他的字段
                    else if (!dic.ContainsKey(album))
                    {
                        // Reached only for keys the first pass did not add, so an entry from the
                        // first pass wins over the sub-paragraph list.
                        List<string> fieldList = new List<string>(proDic[album]);
                        fieldList = GetParagraphCompleteFieldList(fieldList, album);
                        dic.Add(album, fieldList);

                    }
                }
            }
            return dic;
        }

        /// <summary>
        /// 针对某些需要特殊补全的字段列表 补全到两个字段
        /// </summary>
        /// <param name="fieldList"></param>
        /// <param name="paragraph"></param>
        /// <returns></returns>
        private static List<string> GetParagraphCompleteFieldList(List<string> fieldList, object paragraph)
        {
           // Works on a copy; the caller's list is returned unchanged if the paragraph matches
           // neither group below.
           List<string> list=new List<string>(fieldList);
            if ((string)paragraph == FieldNameDefine.EducationExperienceParagraph ||
                (string)paragraph == FieldNameDefine.TargetParagraph
                || (string)paragraph == FieldNameDefine.ProjectParagraph
              || (string)paragraph == FieldNameDefine.TrainingExperienceParagraph
                || (string)paragraph == FieldNameDefine.AwardExperienceParagraph
                || (string)paragraph == FieldNameDefine.TopKeywordParagraph
                )
            {
                //找到默认类型字段数量
                int num = fieldList.Where(t => t == FieldNameDefine.COMMON).Count();
                // Pads COMMON up to two occurrences: with [A, COMMON], num is 1 and one COMMON is
                // added, giving [A, COMMON, COMMON]; with two or more, nothing is added.
                for (int i = 0; i < 2 - num; i++)
                {
                    list.Add(FieldNameDefine.COMMON);
                }
            }
            else if ((string)paragraph == FieldNameDefine.EmploymentExperienceParagraph || (string)paragraph == FieldNameDefine.SelfEvaluationParagraph ||
                 (string)paragraph == FieldNameDefine.ProfessionalInformationParagraph)
            {
                // For this group a single COMMON is enough, so one is added only when none is
                // present.
                if (fieldList.Where(t => t == FieldNameDefine.COMMON).Count() == 0)
                {
                    list.Add(FieldNameDefine.COMMON);
                }
            }
            // The cast above throws if paragraph is not a string; both callers pass the string
            // keys of the reflected dictionaries.
            return list;
        }
        #endregion

        #region LargeParagraphFieldListDic

        private static IDictionary<string, List<string>> largeParagraphFieldListDic;

        public static IDictionary<string, List<string>> LargeParagraphFieldListDic
        {
            get
            {
                if (largeParagraphFieldListDic == null)
                {
                    largeParagraphFieldListDic = InitializeLargeDic();
                }
                return largeParagraphFieldListDic;
            }
        }

        /// <summary>
        /// 获取EmploymentExperienceParagraph、EducationExperienceParagraph、TrainingExperienceParagraph以及ProjectParagraph这两个大型字段集合 自动去除重复元素
        /// </summary>
        /// <returns></returns>
        private static IDictionary<string, List<string>> InitializeLargeDic()
        {
            // Starts from the same top-level paragraph lists as InitializeSubDic, but removes
            // duplicates instead of padding.
            var dic = GetParagraphNonDuplicateTypeFieldList(ReflectHelper.GetAllParagraphField(typeof(AnalyseRawResume)));
            // Remove returns false rather than throwing when a key is absent, so each of these
            // three paragraphs is dropped only if present.
            dic.Remove(FieldNameDefine.AlbumParagraph);
            dic.Remove(FieldNameDefine.OriginalIndustryParagraph);
            dic.Remove(FieldNameDefine.AwardExperienceParagraph);

            return dic;
        }

        /// <summary>
        /// 获取大型段落字段列表:去除重复的元素
        /// </summary>
        /// <param name="dic"></param>
        /// <returns></returns>
        private static IDictionary<string, List<string>> GetParagraphNonDuplicateTypeFieldList(IDictionary<string, List<string>> dic)
        {
            Dictionary<string, List<string>> dicList = new Dictionary<string, List<string>>();

            foreach (string para in dic.Keys)
            {
                List<string> list = dic[para];
                // The HashSet uses the default string comparer, so duplicates are found by
                // ordinal, case-sensitive match.
                HashSet<string> set = new HashSet<string>();
                foreach (var temp in list)
                {
                    if (!set.Contains(temp))
                    {
                        set.Add(temp);
                    }
                }
                // Built from the set, so each field appears once and the order follows the set's
                // enumeration.
                List<string> newList = new List<string>(set);
                //检测common类型是否有多个
                int num = 0;
                foreach (var type in list)
                {
                    if (string.Equals(type, FieldNameDefine.COMMON))
                        num++;
                }
                // Restores a second COMMON when the source had more than one: [COMMON, X, COMMON,
                // X] becomes two unique items plus COMMON, so three entries; three or more COMMONs
                // still give exactly two.
                if (num > 1)
                {
                    newList.Add(FieldNameDefine.COMMON);
                }
                dicList.Add(para, newList);
            }
            return dicList;
        }
        #endregion

        private static Dictionary<string, List<string>> fieldParagraphListDic;

        /// <summary>
        /// 各字段对应的父段落列表
        /// </summary>
        public static Dictionary<string, List<string>> FieldParagraphListDic
        {
            get
            {
                if (fieldParagraphListDic == null)
                {
                    fieldParagraphListDic = InitializeFieldParagraphDic();
                }
                return fieldParagraphListDic;
            }
        }

        /// <summary>
        /// 获取各字段所在的父段落列表 大段抽取必要的
        /// </summary>
        /// <returns></returns>
        private static Dictionary<string, List<string>> InitializeFieldParagraphDic()
        {
            Dictionary<string, List<string>> dic = new Dictionary<string, List<string>>();

            // Unlike the sub-paragraph table, no paragraphs are excluded, so every reflected
            // paragraph appears in the index.
            var mergeDic = ReflectHelper.GetAllParagraphField(typeof(AnalyseRawResume));
            foreach (var paragraph in mergeDic.Keys)
            {
                foreach (var field in mergeDic[paragraph])
                {
                    // Inverts paragraph to fields into field to paragraphs, creating each field's
                    // list on its first sighting.
                    if (!dic.ContainsKey(field))
                    {
                        dic.Add(field, new List<string>());
                    }
                    // A field listed twice in one paragraph is recorded against that paragraph
                    // only once; paragraphs keep the order in which they were met.
                    if (!dic[field].Contains(paragraph))
                    {
                        dic[field].Add(paragraph);
                    }
                }
            }
            return dic;
        }

        private static Dictionary<string, List<string>> fieldSubParagraphListDic;

        /// <summary>
        /// 各字段对应的二级段落列表
        /// </summary>
        public static Dictionary<string, List<string>> FieldSubParagraphListDic
        {
            get
            {
                if (fieldSubParagraphListDic == null)
                {
                    fieldSubParagraphListDic = InitializeFieldSubParagraphDic();
                }
                return fieldSubParagraphListDic;
            }
        }

        /// <summary>
        /// 获取所有字段所在的二级段落列表 大段抽取必要的
        /// </summary>
        /// <returns></returns>
        private static Dictionary<string, List<string>> InitializeFieldSubParagraphDic()
        {
            Dictionary<string, List<string>> dic = new Dictionary<string, List<string>>();

            // Same inversion as InitializeFieldParagraphDic but over the sub-paragraph lists,
            // again with no keys excluded.
            var dicSubParagraph = ReflectHelper.GetAllSubParagraphField(typeof(AnalyseRawResume));
            foreach (var key in dicSubParagraph.Keys)
            {
                foreach (var field in dicSubParagraph[key])
                {
                    if (!dic.ContainsKey(field))
                    {
                        dic.Add(field, new List<string>());
                    }
                    if (!dic[field].Contains(key))
                    {
                        dic[field].Add(key);
                    }
                }
            }
            return dic;
        }

    }
}

/*
 * Builds and caches, for each resume paragraph name, the list of field types that paragraph can
 * hold, taken by reflection over AnalyseRawResume through ReflectHelper. Two static dictionaries
 * are built on first read and reused afterwards. The sub-paragraph map pads each list with the
 * "Date" entries its paragraph needs. The large-paragraph map removes duplicate field types but
 * keeps a second "KeyDate" when the source had more than one. Fixed display lists of field names
 * and the ParagraphKey names of KeyResume are also held as static fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Daldezo.ResumeParse.Common.Util;
using Daldezo.ResumeParse.Common.DataContracts;
using System.Collections;
using Daldezo.ResumeParse.Service.Common;

namespace Daldezo.ResumeParse.ResumeParser.Helper
{
    public sealed class ParagraphFieldHelper
    {
        /// <summary>
        /// Stays null until SubParagraphFieldListDic is first read, then holds the built map.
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
        /// Fills the map in two passes. The first takes paragraph fields, skipping Default, Date,
        /// ProjectExperience and JobInfo. The second adds sub-paragraph fields, skipping Default
        /// and InternShipExperience. Every list goes through GetParagraphCompleteFieldList before
        /// it is stored.
        /// </summary>
        private static Dictionary<string, List<string>> InitializeSubDic()
        {
            Dictionary<string, List<string>> dic = new Dictionary<string, List<string>>();

            //add worl experience , certification ,trainning ,education , email address , website , basic info
            IDictionary<string, List<string>> paragraphFieldDic = ReflectHelper.GetAllParagraphField(typeof(AnalyseRawResume));
            foreach (string paragraph in paragraphFieldDic.Keys)
            {
                if (paragraph != "Default" && paragraph != "Date" 
                    && paragraph != "ProjectExperience" && paragraph != "JobInfo")
                {
                    // The list is copied so the reflected source list is never changed.
                    List<string> fieldList = new List<string>(paragraphFieldDic[paragraph]);
                    fieldList = GetParagraphCompleteFieldList(fieldList, paragraph);
                    dic.Add(paragraph, fieldList);
                }
            }

            //add single sub paragrap fieldlist
            IDictionary<string, List<string>> subParagraphFieldDic = ReflectHelper.GetAllSubParagraphField(typeof(AnalyseRawResume));

            foreach (string paragraph in subParagraphFieldDic.Keys)
            {
                if (paragraph != "Default" && paragraph != "InternShipExperience")
                {
                    // ProjectExperience was skipped in the first pass, so adding it here without a
                    // key check cannot hit a duplicate key.
                    if (paragraph == "ProjectExperience")
                    {
                        List<string> fieldList = new List<string>();
                        // Only the first half of the list is kept, using integer division, so 6
                        // entries keep 3 and 7 entries also keep 3.
                        for (int i = 0; i < subParagraphFieldDic[paragraph].Count/2; i++)
                        {
                            fieldList.Add(subParagraphFieldDic[paragraph][i]);
                        }
                        fieldList = GetParagraphCompleteFieldList(fieldList, paragraph);
                        dic.Add(paragraph, fieldList);
                    }
                    else if (!dic.ContainsKey(paragraph))
                    {
                        List<string> fieldList = new List<string>(subParagraphFieldDic[paragraph]);
                        fieldList = GetParagraphCompleteFieldList(fieldList, paragraph);
                        dic.Add(paragraph, fieldList);
                    }
                }
            }
            return dic;
        }

        /// <summary>
        /// Returns a new list and leaves the input untouched. Date-range paragraphs get "Date"
        /// added until there are at least two, so one Date gains one more and three stay three.
        /// CurrentJob, AppliedPosition and PersonalInfomation get a single "Date" only when they
        /// have none. Any other paragraph is returned unchanged.
        /// </summary>
        private static List<string> GetParagraphCompleteFieldList(List<string> fieldList, string paragraph)
        {
            List<string> completeFieldList = new List<string>(fieldList);

            if (paragraph == "WorkExperience" || paragraph == "Certification"
                || paragraph == "Education" || paragraph == "TraingInfo"
                || paragraph == "ProjectExperience" || paragraph == "JobInfo")
            {
                int dateCount = fieldList.Where(t => t == "Date").Count();
                for (int i = 0; i < 2 - dateCount; i++)//there is two date range field : start year /month and end year / month
                {
                    completeFieldList.Add("Date");
                }
            }
            else if (paragraph == "CurrentJob" || paragraph == "AppliedPosition" 
                || paragraph == "PersonalInfomation")
            {
                if (fieldList.Where(t => t == "Date").Count() == 0)
                {
                    completeFieldList.Add("Date");
                }
            }
            return completeFieldList;
        }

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
        /// Unlike the sub-paragraph map, JobInfo is kept here. Remove on a missing key just returns
        /// false.
        /// </summary>
        private static IDictionary<string, List<string>> InitializeLargeDic()
        {
            IDictionary<string, List<string>> dic = GetParagraphNonDuplicateTypeFieldList(ReflectHelper.GetAllParagraphField(typeof(AnalyseRawResume)));
            dic.Remove("Default");
            dic.Remove("Date");
            dic.Remove("ProjectExperience");
          
            return dic;
        }

        /// <summary>
        /// Each list is reduced to its distinct field types, in HashSet enumeration order, which
        /// need not match the source order.
        /// </summary>
        private static IDictionary<string, List<string>> GetParagraphNonDuplicateTypeFieldList(IDictionary<string, List<string>> dic)
        {
            Dictionary<string, List<string>> nonDuplicateDic = new Dictionary<string, List<string>>();
            foreach (string key in dic.Keys)
            {
                List<string> fieldList = dic[key];
                HashSet<string> nonDuplicateTypeSet = new HashSet<string>();
                foreach (string fieldType in fieldList)
                {
                    if (!nonDuplicateTypeSet.Contains(fieldType))
                    {
                        nonDuplicateTypeSet.Add(fieldType);
                    }
                }
                List<string> nonDuplicateTypeList = new List<string>(nonDuplicateTypeSet);
                int keyDateCount = 0;
                foreach (string fieldType in fieldList)
                {
                    if (fieldType == "KeyDate")
                    {
                        keyDateCount++;
                    }
                }
                // Any count of KeyDate above one yields exactly two entries. For example,
                // ["KeyDate","Company","KeyDate","KeyDate"] becomes
                // ["KeyDate","Company","KeyDate"].
                if (keyDateCount > 1)
                {
                    nonDuplicateTypeList.Add("KeyDate");//is there is two keydate field,add extra  <keydate field> as two of them
                }

                nonDuplicateDic.Add(key, nonDuplicateTypeList);

            }

            return nonDuplicateDic;
        }

        /// <summary>
        /// Holds the basic-info, education and work-experience lists below, joined in that order.
        /// </summary>
        public static List<string> ShowFieldList = ("Name,Gender,Email,Phone,Date,MaritalStatus,HuKou,Address,YearsOfWorkExperience,School,Major,Degree,Company,CompanyType,Industry,JobTitle,JobDescription,Location,Currency,Salary,DirectReportTo,Subordinates").Split(',').ToList();

        public static List<string> ShowBasicInfoFieldList = ("Name,Gender,Email,Phone,Date,MaritalStatus,HuKou,Address,YearsOfWorkExperience").Split(',').ToList();

        public static List<string> ShowEducationFieldList = ("School,Major,Degree").Split(',').ToList();

        public static List<string> ShowWorkExperienceFieldList = ("Company,CompanyType,Industry,JobTitle,JobDescription,Location,Currency,Salary,DirectReportTo,Subordinates").Split(',').ToList();

        /// <summary>
        /// Computed once, when the class's static fields are initialized.
        /// </summary>
        public static List<string> ParagraphKeyList = ParagraphHelper.GetParagraphFieldNameList(typeof(KeyResume), "ParagraphKey");
    }
}

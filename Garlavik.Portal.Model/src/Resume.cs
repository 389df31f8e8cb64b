/*
 * Holds one resume as a graph of sections and copies text from Chinese fields into their English
 * counterparts by reflection. CnFieldsToEnFields hands the root to CnFieldsToEn. That method walks
 * the object's properties and copies each string into the property of the same name plus "En". It
 * recurses into nested objects and into each element of enumerable values, and can clear the
 * source string after copying.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace Garlavik.Portal.Model
{
    public class Resume
    {
        /// <summary>
        /// 基本信息
        /// </summary>
        /// <value></value>
        public UserInfo UserInfo { get; set; }

        /// <summary>
        /// 教育经历
        /// </summary>
        /// <value></value>      
        public IEnumerable<ResumeEducational> EducationExperiences { get; set; }

        /// <summary>
        /// 工作经历
        /// </summary>
        /// <value></value>      
        public IEnumerable<ResumeExperience> WorkExperiences { get; set; }

        #region 求职意向

        /// <summary>
        /// 求职地区
        /// </summary>
        /// <value></value>
        public IEnumerable<ResumeIntentionLocation> IntentionLocations { get; set; }
        /// <summary>
        /// 意向职位类型
        /// </summary>
        /// <value></value>
        public IEnumerable<ResumeIntentionRole> IntentionRoles { get; set; }
        /// <summary>
        /// 行业
        /// </summary>
        /// <value></value>
        public IEnumerable<ResumeIntentionIndustry> IntentionIndustries { get; set; }
        /// <summary>
        /// 语言能力
        /// </summary>
        /// <value></value>
        public IEnumerable<ResumeLanguage> LanguageInfoes { get; set; }
        /// <summary>
        /// Skills
        /// </summary>
        /// <value></value>
        public IEnumerable<ResumeSkill> Skills { get; set; }

        #endregion

        #region 其他
        /// <summary>
        /// 资格证
        /// </summary>
        /// <value></value>        
        public IEnumerable<ResumeCertification> Certifications { get; set; }
        /// <summary>
        /// 培训经历
        /// </summary>
        /// <value></value>          
        public IEnumerable<ResumeTraining> TrainExperiences { get; set; }
        /// <summary>
        /// 自我评价
        /// </summary>
        /// <value></value>
        public ResumeOther Other { get; set; }
        /// <summary>
        /// 扩展数据
        /// </summary>
        /// <value></value>
        public ExtendData ExtendData { get; set; }

        #endregion

        #region Helper
        /// <summary>
        /// 把所有中文字段 转 移 到 英文字段 ，删除原始中文数据
        /// </summary>
        /// <param name="resume"></param>
        /// <returns></returns>
        public static Resume CnFieldsToEnFields(Resume resume)
        {
            // Defaults to clearing the sources, so afterwards only the En properties hold the
            // copied text.
            return CnFieldsToEnFields(resume, true);
        }

        /// <summary>
        /// 把所有中文字段 转 移 到 英文字段
        /// </summary>
        /// <param name="resume"></param>
        /// <param name="deleteOriginal">指示是否删除原始的中文字段.<see langword="true"/>若要删除.</param>
        /// <returns></returns>
        public static Resume CnFieldsToEnFields(Resume resume, bool deleteOriginal)
        {
            // Works in place on the same instance it returns; a null resume throws at the first
            // GetType call inside CnFieldsToEn.
            CnFieldsToEn<Resume>(resume, deleteOriginal);
            return resume;
        }

        static void CnFieldsToEn<T>(T t, bool deleteOriginal)
        {
            // Strings and value types have no properties worth walking; this also stops recursion
            // when an enumerable yields plain strings, as a string[] does.
            if (t.GetType().IsValueType || t.GetType() == typeof(string))
                return;

            var properties = t.GetType().GetProperties();

            foreach (var p in properties)
            {
                // Skipping the En targets keeps them from being treated as sources, so MajorEn is
                // never looked up as MajorEnEn.
                if (p.Name.EndsWith("En")) continue;

                var v = p.GetValue(t, null);

                if (v == null) continue;

                // Example: School = "X" with SchoolEn present ends with SchoolEn = "X" and, when
                // deleteOriginal is true, School = null; a string without an En sibling, such as
                // Phone, is left untouched.
                if (v.GetType() == typeof(string))
                {
                    var enP = t.GetType().GetProperty(p.Name + "En");
                    if (enP == null) continue;
                    if (deleteOriginal)
                    {
                        p.SetValue(t, null, null);
                    }
                    enP.SetValue(t, v, null);
                }
                else if (v is IEnumerable)
                {
                    // Each element is walked on its own. String arrays such as EmployerList arrive
                    // here, and their elements return at once, so EmployerListEn is left as it
                    // was.
                    foreach (var t1 in (IEnumerable)v)
                    {
                        CnFieldsToEn(t1, deleteOriginal);
                    }
                }
                else
                {
                    // Single nested objects such as UserInfo, Other and ExtendData are walked the
                    // same way; DateTime and enum values come here and return at once.
                    CnFieldsToEn(v, deleteOriginal);
                }
            }
        }

        #endregion
    }
}

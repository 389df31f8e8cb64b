/*
 * Fills parts of a parsed resume (additional information, other information, language, IT skill,
 * certification, training and project entries) from parsed paragraphs or text blocks, and derives
 * years of work experience from the work history dates. Most setters build new raw and key objects
 * and hand each one, with the same source, to ParagraphHelper or TextHelper.SetPropertyValue. The
 * list-based setters keep an entry only when at least one of those calls reports a value. The
 * static constructor prepares shared regexes and key lists, and small object-typed accessors at
 * the end cast their arguments to the concrete resume types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.Common.ViewModel;
using Daldezo.ResumeParse.NewResumeParser.OldHelper;
using TextHelper = Daldezo.ResumeParse.NewResumeParser.Helper.TextHelper;

namespace Daldezo.ResumeParse.NewResumeParser.ResumeBuilder
{
    public partial class IterativeResumeBuilder
    {

        static IterativeResumeBuilder()
        {
            // Split(',') breaks only on the ASCII comma. This text uses the ideographic comma and
            // spaces instead, so the resulting list holds a single element containing the whole
            // string.
            descriptionFieldKeyList = "特長、追加情報   志望動機".Split(',').ToList();
            nameBoundary = 0;
            // Matches a date written as year 年, month 月, day 日, then a parenthesised number and a
            // second parenthesised group with an optional prefix, digits and an optional suffix.
            // Each digit run has its own capture group.
            BirthRegex = new Regex("((\\d*)年(\\d*)月(\\d*)日\\(\\d+\\)[(](満|达到）?(\\d+)(歳达)?[)(]?.*)");
            // Matches a year-month range such as "2015年4月～2018年3月 営業". Groups 1 and 2 capture 2015
            // and 4, group 3 the separator, groups 4 and 5 capture 2018 and 3, and group 6
            // captures the trailing " 営業". The range may use any of three separators and may have
            // spaces around it.
            regex1 = new Regex("(\\d*)年(\\d*)月 *(～|〜|-) *(\\d*)年(\\d*)月(.+)");
            // Matches a start year-month, a separator, then any text that ends in 退社 or この仕事. It
            // has no end year-month.
            regex2 = new Regex("(\\d*)年(\\d*)月 *(～|〜|-) *.+(退社|この仕事)");
        }

        /// <summary>
        /// 根据一个段落上的属性描述判定设置基本个人信息
        /// </summary>
        /// <param name="resume">需要做的一个data model中相关字段的赋值</param>
        /// <param name="paragraph"></param>
        public static void SetAdditionalInformation(AnalyseRawResume resume, Paragraph paragraph)
        {
            if (resume == null)
                resume = new AnalyseRawResume();
            // Each call installs new, empty additional-information objects, so whatever a previous
            // call filled is discarded rather than merged.
            SetAdditionalInformation2(resume, new AditionalInfomationViewModel());
            SetAddInfo(GetAdditionalInformation(resume), new RawAdditionalInformation());
            SetAddKey(GetAdditionalInformation(resume), new KeyAdditionalInformation());

            // Both the raw object and the key object are filled from the same paragraph. Their
            // getters read back the objects installed just above, so the setters must run first.
            ParagraphHelper.SetPropertyValue(GetAddInfo(GetAdditionalInformation(resume)), paragraph);
            ParagraphHelper.SetPropertyValue(GetAddKey(GetAdditionalInformation(resume)), paragraph);
        }

        /// <summary>
        /// 根据一个文字格段落判定设置基本个人信息
        /// </summary>
        /// <param name="resume"></param>
        /// <param name="text"></param>
        public static void SetAdditionalInformation(AnalyseRawResume resume, Text text)
        {
            if (resume == null)
                resume = new AnalyseRawResume();
            SetAdditionalInformation2(resume, new AditionalInfomationViewModel());
            SetAddInfo(GetAdditionalInformation(resume), new RawAdditionalInformation());
            SetAddKey(GetAdditionalInformation(resume), new KeyAdditionalInformation());

            // The same two-target fill as the paragraph overload, but driven by TextHelper over a
            // Text block.
            TextHelper.SetPropertyValue(GetAddInfo(GetAdditionalInformation(resume)), text);
            TextHelper.SetPropertyValue(GetAddKey(GetAdditionalInformation(resume)), text);
        }

        /// <summary>
        /// 根据一个段落上的属性描述判定设置基本个人信息
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static void SetOtherInfomation(AnalyseRawResume resume, Paragraph paragraph)
        {
            if (resume == null)
                resume = new AnalyseRawResume();
            // Any earlier OtherInfomation is replaced, not merged, before the paragraph's values
            // are copied onto the new object.
            resume.OtherInfomation = new RawOtherInfomation();
            ParagraphHelper.SetPropertyValue(resume.OtherInfomation, paragraph);
        }

        /// <summary>
        /// 根据一个文字格段落判定设置基本个人信息
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static void SetOtherInfomation(AnalyseRawResume resume, Text text)
        {
            if (resume == null)
                resume = new AnalyseRawResume();
            resume.OtherInfomation = new RawOtherInfomation();
            TextHelper.SetPropertyValue(resume.OtherInfomation, text);
        }

        /// <summary>
        /// 根据段妥事判定设置传入的 resume赋值
        /// </summary>
        /// <param name="resume">需要被赋值的值</param>
        /// <param name="paragraph">从中抽去属性进行赋值的数据源</param>
        public static void SetLanguageSkill(AnalyseRawResume resume, List<Paragraph> languageParagraphs)
        {
            if (resume == null)
                resume = new AnalyseRawResume();
            // The dictionary is always reset, so a null or empty list leaves the resume with an
            // empty language map.
            resume.LanguageSkill = new Dictionary<int, LanguageSkillViewModel>();

            if (languageParagraphs != null)
                if (languageParagraphs.Count > 0)
                {
                    int i = 0;
                    foreach (var p in languageParagraphs)
                    {
                        LanguageSkillViewModel vm = new LanguageSkillViewModel();
                        vm.LanguageKey = new KeyLanguageSkill();
                        vm.LanguageList = new RawLanguageSkill();

                        // Both SetPropertyValue calls run before the test, with no short-circuit,
                        // so both objects get filled even when the first one already finds a
                        // value.
                        bool hasValue1 = ParagraphHelper.SetPropertyValue(vm.LanguageKey, p);
                        bool hasValue2 = ParagraphHelper.SetPropertyValue(vm.LanguageList, p);

                        if (hasValue1 || hasValue2)
                            resume.LanguageSkill.Add(i, vm);
                        // The index advances for every paragraph, including the ones that are
                        // skipped. Three paragraphs whose second one yields nothing produce keys 0
                        // and 2.
                        i++;
                    }
                }
        }

        /// <summary>
        /// 根据段妥事判定设置传入的 resume赋值
        /// </summary>
        /// <param name="resume">需要被赋值的值</param>
        /// <param name="paragraph">从中抽去属性进行赋值的数据源</param>
        public static void SetITSkill(AnalyseRawResume resume, List<Paragraph> skillParagraphs)
        {
            if (resume == null)
                resume = new AnalyseRawResume();
            // Same pattern as SetLanguageSkill: the IT skill map is reset, then each paragraph
            // fills a raw object and a key object.
            resume.ITSkill = new Dictionary<int, ITSkillViewModel>();

            if (skillParagraphs != null)
                if (skillParagraphs.Count > 0)
                {
                    int i = 0;
                    foreach (var p in skillParagraphs)
                    {
                        ITSkillViewModel vm = new ITSkillViewModel();
                        vm.ITInfo = new RawSkill();
                        vm.ITKey = new KeySkill();

                        bool hasValue1 = ParagraphHelper.SetPropertyValue(vm.ITInfo, p);
                        bool hasValue2 = ParagraphHelper.SetPropertyValue(vm.ITKey, p);

                        if (hasValue1 || hasValue2)
                            resume.ITSkill.Add(i, vm);
                        // Like the language setter, the index counts every paragraph, so skipped
                        // paragraphs leave gaps in the keys.
                        i++;
                    }
                }
        }

        /// <summary>
        /// 根据段妥事判定设置传入的 resume赋值
        /// </summary>
        /// <param name="resume">需要被赋值的值</param>
        /// <param name="paragraph">从中抽去属性进行赋值的数据源</param>
        public static void SetCertifications(AnalyseRawResume resume, List<Paragraph> certificationParagraphs)
        {
            if (resume == null)
                resume = new AnalyseRawResume();
            resume.Certifications = new Dictionary<int, CertificationViewModel>();

            if (certificationParagraphs != null)
                if (certificationParagraphs.Count > 0)
                {
                    int i = 0;
                    foreach (var p in certificationParagraphs)
                    {
                        CertificationViewModel vm = new CertificationViewModel();
                        vm.certificationInfo = new RawCertification();
                        vm.certificationKey = new KeyCertification();

                        bool hasValue1 = ParagraphHelper.SetPropertyValue(vm.certificationInfo, p);
                        bool hasValue2 = ParagraphHelper.SetPropertyValue(vm.certificationKey, p);

                        if (hasValue1 || hasValue2)
                        {
                            resume.Certifications.Add(i, vm);
                            // Here the index advances only when an entry is added, so
                            // certification keys run 0, 1, 2 with no gaps.
                            i++;
                        }
                    }
                }
        }

        /// <summary>
        /// 根据段妥事判定设置传入的 resume赋值
        /// </summary>
        /// <param name="resume">需要被赋值的值</param>
        /// <param name="paragraph">从中抽去属性进行赋值的数据源</param>
        public static void SetTraingInfo(AnalyseRawResume resume, List<Paragraph> trainingParagraphs)
        {
            if (resume == null)
                resume = new AnalyseRawResume();
            resume.TraingInfo = new Dictionary<int, TrainingViewModel>();

            if (trainingParagraphs != null)
                if (trainingParagraphs.Count > 0)
                {
                    int i = 0;
                    foreach (var p in trainingParagraphs)
                    {
                        TrainingViewModel vm = new TrainingViewModel();
                        vm.trainInfo = new RawTraining();
                        vm.trainKey = new KeyTraining();

                        bool hasValue1 = ParagraphHelper.SetPropertyValue(vm.trainInfo, p);
                        bool hasValue2 = ParagraphHelper.SetPropertyValue(vm.trainKey, p);

                        if (hasValue1 || hasValue2)
                        {
                            // The first date phrase found in the paragraph becomes the start date
                            // and the second becomes the end date. With a single date, the end
                            // date is an empty string. ToShortDateString formats each date with
                            // the current culture.
                            var dateList = ParagraphHelper.GetParagraphDatePhraseList(p);
                            if (dateList != null && dateList.Count > 0)
                            {
                                var dates = dateList.Select(d => d.Date).ToList();
                                if (dateList != null && dateList.Count > 0)
                                {
                                    vm.trainInfo.StartingDate = dates[0].ToShortDateString();
                                    vm.trainInfo.EndingDate = dates.Count > 1 ? dates[1].ToShortDateString() : "";
                                }
                            }

                            // These fallbacks run only for fields that SetPropertyValue left
                            // blank. Each looks the field up by its property name together with
                            // the given label text.
                            if (string.IsNullOrWhiteSpace(vm.trainInfo.AchievedCertification))
                                vm.trainInfo.AchievedCertification = ParagraphHelper.GetFieldValueByKey(p, "AchievedCertification", "命令资/获得资格");

                            if (string.IsNullOrWhiteSpace(vm.trainInfo.Course))
                                vm.trainInfo.Course = ParagraphHelper.GetFieldValueByKey(p, "Course", "教育、研修名");
                            if (string.IsNullOrWhiteSpace(vm.trainInfo.TrainingLocation))
                                vm.trainInfo.TrainingLocation = ParagraphHelper.GetFieldValueByKey(p, "TrainingLocation", "教育、研修地");
                            if (string.IsNullOrWhiteSpace(vm.trainInfo.TrainingInstitution))
                                vm.trainInfo.TrainingInstitution = ParagraphHelper.GetFieldValueByKey(p, "TrainingInstitution", "教育、研修机构");



                            resume.TraingInfo.Add(i, vm);
                            // Training keys advance only for kept paragraphs, so they are
                            // contiguous.
                            i++;
                        }
                    }
                }
        }

        /// <summary>
        /// 根据段妥事判定设置传入的 resume赋值
        /// </summary>
        /// <param name="resume">需要被赋值的值</param>
        /// <param name="paragraph">从中抽去属性进行赋值的数据源</param>
        public static void SetProjectExperience(AnalyseRawResume resume, List<Paragraph> projectParagraphs)
        {
            if (resume == null)
                resume = new AnalyseRawResume();
            resume.ProjectExperience = new Dictionary<int, ProjectExperienceViewModel>();

            if (projectParagraphs != null)
                if (projectParagraphs.Count > 0)
                {
                    int i = 0;
                    foreach (var p in projectParagraphs)
                    {
                        ProjectExperienceViewModel vm = new ProjectExperienceViewModel();
                        vm.proExpInfo = new RawProjectExperience();
                        vm.proExpKey = new KeyProjectExperience();

                        bool hasValue1 = ParagraphHelper.SetPropertyValue(vm.proExpInfo, p);
                        bool hasValue2 = ParagraphHelper.SetPropertyValue(vm.proExpKey, p);

                        if (hasValue1 || hasValue2)
                        {
                            //必须至少有项目名称和职责中的一个才算项目经历
                            int validFieldCount = 0;
                            // An entry survives only if it has a non-blank ProjectName or JobDuty,
                            // whatever other fields were filled. validFieldCount ends at 0, 1 or
                            // 2, and only 0 drops the entry.
                            if (!string.IsNullOrWhiteSpace(vm.proExpInfo.ProjectName))
                                validFieldCount++;
                            if (!string.IsNullOrWhiteSpace(vm.proExpInfo.JobDuty))
                                validFieldCount++;

                            if (validFieldCount > 0)
                            {
                                // The post-increment makes project keys contiguous: the first kept
                                // paragraph gets 0 and the next gets 1.
                                resume.ProjectExperience.Add(i++, vm);
                            }
                        }
                    }
                }
        }

        public static void SetOtherInfo(AnalyseRawResume resume, Text text)
        {
            if (resume == null)
                resume = new AnalyseRawResume();

            // Takes the value of the field labelled 希望年収 from the text and passes it to
            // SetOtherInfo2.
            SetOtherInfo2(resume, GetTextFieldValue(text, "希望年収"));
        }

        /// <summary>
        /// 计算其他属性，尤其从与工作经历相关的数据中生成
        /// </summary>
        /// <param name="resume"></param>
        public static void CalculateOtherInfo(AnalyseRawResume resume)
        {

            // Runs only when base info exists, its years-of-work value is empty, and at least one
            // work experience is present. An existing value is never overwritten.
            if (resume.PersonalInfomation != null && resume.PersonalInfomation.BaseInfo != null &&
                IsEmptyText(GetYearsOfWorkExperience(resume.PersonalInfomation.BaseInfo)) &&
                (resume.WorkExperiences != null && resume.WorkExperiences.Count > 0))
            {
                // The search for the earliest date starts from the current time. If no start or
                // end date parses, the minimum stays at now, the span below is about zero, and
                // nothing is set.
                DateTime minDatetime = DateTime.Now;
                DateTime dt = DateTime.Now;

                foreach (WorkExperienceViewModel e in resume.WorkExperiences.Values)
                {
                    if (e.workExpInfo == null)
                        continue;

                    if (!string.IsNullOrEmpty(e.workExpInfo.StartingDate))
                    {
                        if (DateTime.TryParse(e.workExpInfo.StartingDate, out dt))
                        {
                            if (dt < minDatetime)
                                minDatetime = dt;
                        }
                    }

                    // End dates are compared as well, so an end date earlier than every start date
                    // would become the minimum. Dates that fail DateTime.TryParse are skipped.
                    if (!string.IsNullOrEmpty(e.workExpInfo.EndingDate))
                    {
                        if (DateTime.TryParse(e.workExpInfo.EndingDate, out dt))
                        {
                            if (dt < minDatetime)
                                minDatetime = dt;
                        }
                    }
                }
                TimeSpan tt = DateTime.Now - minDatetime;
                // Requires more than 365 days since the earliest date. The stored value is a
                // calendar-year difference, not elapsed years: an earliest date in September of
                // year Y with today in March of year Y+9 gives 9, although about 8.5 years have
                // passed.
                if (tt.TotalDays > 365)
                {
                    SetYearsOfWorkExperience(resume.PersonalInfomation.BaseInfo, (DateTime.Now.Year - minDatetime.Year).ToString());
                }
            }
        }

        /// <summary>
        /// The object-typed accessors below cast to the concrete types. An argument of another type
        /// throws InvalidCastException, and a null resume throws NullReferenceException.
        /// </summary>
        internal static void SetResumeKey(object resume, object key)
        {
            ((AnalyseRawResume)resume).Resume = (KeyResume)key;
        }

        internal static object GetResumeKey(object resume)
        {
            return ((AnalyseRawResume)resume).Resume;
        }

        /// <summary>
        /// Expects a List&lt;Line&gt;. A null argument throws, while an empty list returns 0.
        /// </summary>
        internal static int GetLineCount(object lines)
        {
            return ((List<Line>)lines).Count;
        }

        internal static void SetPersonalInfo(object resume, object personalInfo)
        {
            ((AnalyseRawResume)resume).PersonalInfomation = (BaseInfoViewModel)personalInfo;
        }

        internal static object GetPersonalInfo(object resume)
        {
            return ((AnalyseRawResume)resume).PersonalInfomation;
        }

        /// <summary>
        /// Assigns the base info onto a BaseInfoViewModel passed in as object, with the same cast
        /// rules as the accessors above.
        /// </summary>
        internal static void SetBaseInfo(object personalInfo, object baseInfo)
        {
            ((BaseInfoViewModel)personalInfo).BaseInfo = (RawPersonalInformation)baseInfo;
        }

    }
}

/*
 * Turns a resume's recognised text and its named paragraphs into one AnalyseRawResume by running a
 * fixed sequence of section setters, each of which replaces one section of the result. GetResume
 * finds paragraphs by case-insensitive name. Repeating sections such as education, work, skills,
 * certificates, training and projects get one entry per paragraph. Single sections such as
 * personal data, objective and current job first merge all their paragraphs into one. The personal
 * section runs first because its results feed later steps. The position of the found name sets the
 * per-thread nameBoundary that the education setter reads, and the parsed birth date filters
 * education dates. Text-wide setters fill the remaining sections straight from the whole text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.Common.ViewModel;
using Daldezo.ResumeParse.Common.Util;
using Daldezo.ResumeParse.ResumeParser.Helper;

namespace Daldezo.ResumeParse.ResumeParser
{
    /// <summary>
    /// Every member is static, and the only state kept between calls is the thread-static
    /// nameBoundary field.
    /// </summary>
    public class ResumeBuilder
    {
        /// <summary>
        /// Returns null when the text is null or has no lines. Otherwise it returns a new result,
        /// even when no paragraph name matches any section key. The setters must run in the order
        /// shown, because later steps read values that earlier ones wrote.
        /// </summary>
        public static AnalyseRawResume GetResume(Text text, List<Paragraph> paragraphList)
        {
            if (text == null || text.Lines == null || text.Lines.Count <= 0)
            {
                return null;
            }
            AnalyseRawResume resume = new AnalyseRawResume();
            // The boundary is per thread and outlives a call, so it is cleared here. Without this,
            // a previous resume's boundary could make SetEducations drop paragraphs of this one.
            nameBoundary = 0;

            // Collects every paragraph whose Name equals the key ignoring case, in the order of
            // paragraphList. The result is an empty list when nothing matches.
            Func<string, List<Paragraph>> FindParagraphFunc = (paragraphKey) =>
            {
                return paragraphList.Where((item) => { return item.Name.Equals(paragraphKey, StringComparison.OrdinalIgnoreCase); }).ToList();
            };

            // Merges several paragraphs into a new one that takes its name, type and FieldList
            // from the first item. Its lines are the union of all items' lines in first-seen
            // order, with lines deduplicated by Index. For example, lines indexed [3,4] and [4,5]
            // become [3,4,5]. A null or empty input gives null, which the callers pass on to their
            // setters.
            Func<List<Paragraph>, Paragraph> ParagraphUniteFunc = (list) =>
            {
                if (list != null && list.Count > 0)
                {
                    Paragraph paragraph = new Paragraph(list[0].Name, list[0].Type);
                    paragraph.FieldList = list[0].FieldList;
                    paragraph.Lines = new List<Line>();
                    foreach (var item in list)
                    {
                        foreach (var line in item.Lines)
                        {
                            // A line can belong to more than one matched paragraph, and the Index
                            // check keeps it from appearing twice in the merged paragraph.
                            if (!paragraph.Lines.Exists(l => { return l.Index == line.Index; }))
                            {
                                paragraph.Lines.Add(line);
                            }
                        }
                    }
                    return paragraph;
                }
                return null;
            };

            // Used for sections that form one record. The list-based lookup is used where each
            // paragraph becomes its own entry.
            Func<string, Paragraph> FindAndUniteParagraphFunc = (paragraphKey) =>
            {
                var paragraphs = FindParagraphFunc(paragraphKey);
                return ParagraphUniteFunc(paragraphs);
            };

            // Fills resume.Resume from the whole text before any section is read, and replaces any
            // value already there.
            SetParagraphKey(resume, text);

            // The key is matched ignoring case against paragraph names exactly as spelled here.
            var personalInfomationParagraph = FindAndUniteParagraphFunc("PersonalInfomation");
            SetPersonalInfomation(resume, personalInfomationParagraph);

            // Finds which line holds the name so that nameBoundary can mark where the personal
            // block ends. This only runs when SetPersonalInfomation produced a non-blank name, and
            // that happens only when the merged personal paragraph had lines, so the paragraph is
            // not null here.
            if (resume != null
                && resume.PersonalInfomation != null
                && resume.PersonalInfomation.BaseInfo != null
                && !string.IsNullOrWhiteSpace(resume.PersonalInfomation.BaseInfo.Name))
            {
                // For each line, finds the first phrase whose whole content equals the chosen name
                // ignoring case, and keeps that line's Index. Lines without such a phrase are
                // dropped, so the count is the number of lines that contain the name.
                var nameLines = personalInfomationParagraph.Lines.Select(line => new { p = line.Phreses.Find((p) => p.Content.Equals(resume.PersonalInfomation.BaseInfo.Name, StringComparison.OrdinalIgnoreCase)), line.Index }).Where(item => item.p != null).ToList();
                if (nameLines != null && nameLines.Count > 0)
                {
                    if (nameLines.Count == 1)
                    {
                        //若名字只有一行匹配项，说明出现在P1段的第一行
                        nameBoundary = nameLines[0].Index;
                    }
                    else
                    {
                        //若名字看着不像是P1，则使用姓名名称的索引计算与性别出现行索引的间隔，寻找间隔最小的，作为P1的最后一行
                        var genderLines = personalInfomationParagraph.Lines.Select(line => new { p = line.Phreses.Find((p) => p.FieldName.Equals("Gender", StringComparison.OrdinalIgnoreCase)), line.Index }).Where(item => item.p != null).ToList();
                        if (genderLines != null && genderLines.Count > 0)
                        {
                            var genderIndex = genderLines[0].Index;
                            nameBoundary = nameLines.Select(item => new { space = Math.Abs(item.Index - genderIndex), nameItem = item }).OrderBy(item2 => item2.space).First().nameItem.Index;
                        }
                        else
                        {
                            // With no gender phrase to measure against, the first line holding the
                            // name is used.
                            nameBoundary = nameLines[0].Index;
                        }
                    }
                }
            }

            // Each education paragraph is kept separate, because SetEducations turns each one into
            // its own entry.
            var educationParagraphs = FindParagraphFunc("Education");
            SetEducations(resume, educationParagraphs);

            var workParagraphs = FindParagraphFunc("WorkExperience");
            // Work paragraphs go through SetWorkExperiencesNew, which builds each entry with
            // GetWorkExperience and does not read nameBoundary.
            SetWorkExperiencesNew(resume, workParagraphs);

            var careerObjectiveParagraph = FindAndUniteParagraphFunc("CareerObjective");
            SetCareerObjective(resume, careerObjectiveParagraph);

            var currentJobParagraph = FindAndUniteParagraphFunc("CurrentJob");
            SetCurrentJob(resume, currentJobParagraph);

            // This replaces resume.AdditionalInformation with objects filled from the whole text.
            // It has to come before the self-assessment block below, which writes into
            // AdditionalInformation.AddInfo.
            SetAdditionalInformation(resume, text);

            // Self-assessment phrases are gathered from the merged paragraphs. A phrase is taken
            // when "SelfAssessment" is among the first three keys its FieldProbabilityDic
            // enumerates. Each phrase is followed by a newline, so the joined text also ends with
            // one.
            var additionalInformationParagraph = FindAndUniteParagraphFunc("SelfAssessment");
            if (additionalInformationParagraph != null
                && additionalInformationParagraph.Lines != null
                && additionalInformationParagraph.Lines.Count > 0)
            {
                StringBuilder sbAssessment = new StringBuilder();
                foreach (var line in additionalInformationParagraph.Lines)
                {
                    foreach (var phrase in line.Phreses)
                    {
                        if (phrase.FieldProbabilityDic.Keys.Take(3).ToList().Exists(key => key.Equals("SelfAssessment")))
                        {
                            sbAssessment.Append(phrase.Content + Environment.NewLine);
                        }
                    }
                }
                // The value set from the whole text is overwritten only when at least one phrase
                // qualified. If none did, the text-based value stays.
                if (sbAssessment.Length > 0)
                {
                    resume.AdditionalInformation.AddInfo.SelfAssessment = sbAssessment.ToString();
                }
            }

            // Fills resume.OtherInfomation from the whole text. This is separate from SetOtherInfo
            // at the end, which fills resume.OtherInfo.
            SetOtherInfomation(resume, text);

            var langueageParagraphs = FindParagraphFunc("LanguageSkill");
            SetLanguageSkill(resume, langueageParagraphs);

            var skillParagraphs = FindParagraphFunc("ITSkill");
            SetITSkill(resume, skillParagraphs);

            var certificationParagraphs = FindParagraphFunc("Certification");
            SetCertifications(resume, certificationParagraphs);

            // The key is spelled as it must appear in paragraph names.
            var trainingParagraphs = FindParagraphFunc("TraingInfo");
            SetTraingInfo(resume, trainingParagraphs);

            var projectParagraphs = FindParagraphFunc("ProjectExperience");
            SetProjectExperience(resume, projectParagraphs);

            // Runs last. It only sets resume.OtherInfo, so its position does not affect the other
            // sections.
            SetOtherInfo(resume, text);

            return resume;
        }

        /// <summary>
        /// The field names that mark a phrase as description text in SetWorkExperiences. A phrase
        /// counts when any of its first three probability keys is in this list.
        /// </summary>
        private static List<string> descriptionFieldKeyList = "Achievement,JobDescription,ProjectName,JobDuty,Description,SelfAssessment".Split(',').ToList();
        /// <summary>
        /// Line index where the personal block is judged to end. 0 means unknown and turns off the
        /// paragraph skipping in the education and work setters. This value is kept per thread,
        /// is reset at the start of each GetResume call and is only set when a name is found.
        /// </summary>
        [ThreadStatic]
        private static int nameBoundary = 0;

        /// <summary>
        /// Always replaces resume.Resume with a new KeyResume that TextHelper fills from the whole
        /// text.
        /// </summary>
        public static void SetParagraphKey(AnalyseRawResume resume, Text text)
        {
            if (resume == null)
            {
                resume = new AnalyseRawResume();
            }
            resume.Resume = new KeyResume();
            TextHelper.SetPropertyValue(resume.Resume, text);
        }

        #region 属性赋值
        /// <summary>
        /// 设置个人信息
        /// </summary>
        /// <param name="resume">简历结果</param>
        /// <param name="paragraph">个人信息段落</param>
        public static void SetPersonalInfomation(AnalyseRawResume resume, Paragraph paragraph)
        {
            // With no usable paragraph, resume.PersonalInfomation is left untouched, so on a fresh
            // result it stays null. GetResume and the education and work date filters check for
            // that null.
            if (paragraph == null || paragraph.Lines == null || paragraph.Lines.Count <= 0)
            {
                return;
            }
            if (resume == null)
            {
                resume = new AnalyseRawResume();
            }
            // The generic setters below fill BaseInfo and KeyBase first. The regions that follow
            // then overwrite Phone, Gender, Name, Email and the other listed fields with more
            // specific picks.
            resume.PersonalInfomation = new BaseInfoViewModel();
            resume.PersonalInfomation.BaseInfo = new RawPersonalInformation();
            resume.PersonalInfomation.KeyBase = new KeytPersonalInformation();
            
            ParagraphHelper.SetPropertyValue(resume.PersonalInfomation.BaseInfo, paragraph);
            ParagraphHelper.SetPropertyValue(resume.PersonalInfomation.KeyBase, paragraph);

            #region 处理出生年月日
            Phrase birthDayPhrase = null;

            // Looks for the birthday label phrase (the "KeyBirthday" field) and takes the
            // candidate with the highest FieldProbability, the first one on ties. The value is
            // then taken to be the phrase whose Index is exactly one below that label's Index,
            // searched across all lines.
            var birthdayPhraseList = ParagraphHelper.GetTargetPhrases(paragraph, "KeyBirthday", 1, 0.8);
            if (birthdayPhraseList != null && birthdayPhraseList.Count > 0)
            {
                var maxProbilityPhrase = birthdayPhraseList.OrderByDescending(item => item.FieldProbability).First();
                if (maxProbilityPhrase != null)
                {
                    foreach (Line line in paragraph.Lines)
                    {
                        foreach (Phrase phrase in line.Phreses)
                        {
                            if (phrase.Index == maxProbilityPhrase.Index - 1)
                            {
                                birthDayPhrase = phrase;
                                break;
                            }
                        }
                    }

                    if (birthDayPhrase != null)
                    {
                        DateTime keyDatetime = DateTimeConverter.ParseDate(birthDayPhrase.Content);
                        // The value is rejected when it does not parse (the default DateTime) or
                        // when its year is later than the current year minus 15. So a year 10
                        // years back is rejected and one 20 years back is kept. When the phrase
                        // passes, DateOfBirth is not reassigned here and keeps the value from
                        // SetPropertyValue.
                        if (keyDatetime == default(DateTime) || keyDatetime.Year > DateTime.Now.AddYears(-15).Year)
                        {
                            birthDayPhrase = null;
                        }
                    }
                }
            }
            // Fallback: every date phrase in the paragraph is parsed. Only dates whose year is
            // strictly below the current year minus 15 are kept, so that exact year passes the
            // check above but fails here. The earliest surviving date becomes DateOfBirth, and
            // SetEducations and SetWorkExperiences later compare their dates against it.
            if (birthDayPhrase == null)
            {
                var phrases = ParagraphHelper.GetDatePhrases(paragraph);
                if (phrases != null && phrases.Count > 0)
                {
                    var datePhrase = phrases.Select(item => new { Phrase = item, DateTime = DateTimeConverter.ParseDate(item.Content) }).ToList();
                    if (datePhrase != null && datePhrase.Count > 0)
                    {
                        datePhrase = datePhrase.Where(item => { return item.DateTime != default(DateTime) && item.DateTime.Year < DateTime.Now.AddYears(-15).Year; }).ToList();
                        if (datePhrase != null && datePhrase.Count > 0)
                        {
                            birthDayPhrase = datePhrase.OrderBy(item => item.DateTime).First().Phrase;
                            resume.PersonalInfomation.BaseInfo.DateOfBirth = birthDayPhrase.Content;
                        }
                    }
                }
            }
            #endregion

            #region 处理手机号码和座机号码

            Phrase phonePhrase = null;
            Phrase alternativePhonePhrase = null;

            // Phone candidates are phrases scored for the "Phone" field or tagged mobile_phone or
            // phone. The numeric and flag arguments are ParagraphHelper's selection settings.
            var phones = ParagraphHelper.GetTargetPhrases(paragraph, "Phone", "mobile_phone,phone".Split(','), 1, 0.3, true);

            if (phones != null && phones.Count > 0)
            {
                // A single candidate is the phone; it is checked by regex at the end.
                if (phones.Count == 1)
                {
                    phonePhrase = phones[0];
                    resume.PersonalInfomation.BaseInfo.Phone = phonePhrase.Content;
                }
                else
                {
                    //电话号码、手机号码和邮箱信息相邻得更加准确
                    var result = phones.Select(item => new { existEmail = paragraph.Lines.Exists(line => line.Index >= item.LineIndex - 1 && line.Index <= item.LineIndex + 1 && line.Phreses.Exists(p => p.Tags.Contains("email"))), phone = item }).ToList();
                    if (result != null && result.Count > 0)
                    {
                        result = result.Where(item => item.existEmail && item.phone != null).ToList();
                        if (result != null && result.Count > 0)
                        {
                            result = result.OrderBy(item => item.phone.Index).ToList();
                            phonePhrase = result[0].phone;
                        }
                    }
                    if (phonePhrase != null)
                    {
                        resume.PersonalInfomation.BaseInfo.Phone = phonePhrase.Content;
                        // The first candidate within one line of the chosen phone becomes the
                        // alternative. This can be the chosen phone itself at distance 0, and the
                        // equality check further down then clears it.
                        alternativePhonePhrase = phones.FirstOrDefault((item) => { return System.Math.Abs(item.LineIndex - phonePhrase.LineIndex) <= 1; });
                        if (alternativePhonePhrase != null)
                        {
                            resume.PersonalInfomation.BaseInfo.AlternativePhone = alternativePhonePhrase.Content;
                        }
                    }
                }
            }
            if (string.IsNullOrWhiteSpace(resume.PersonalInfomation.BaseInfo.Phone))
            {
                // The last resort is the value found through the "KeyPhone" label.
                resume.PersonalInfomation.BaseInfo.Phone = ParagraphHelper.GetFieldValueByKey(paragraph, "Phone", "KeyPhone");
            }
            if (!string.IsNullOrWhiteSpace(resume.PersonalInfomation.BaseInfo.AlternativePhone)
                && resume.PersonalInfomation.BaseInfo.AlternativePhone.Equals(resume.PersonalInfomation.BaseInfo.Phone, StringComparison.OrdinalIgnoreCase))
            {
                resume.PersonalInfomation.BaseInfo.AlternativePhone = "";
            }

            #endregion

            resume.PersonalInfomation.BaseInfo.Gender = ParagraphHelper.GetFieldValueByKey(paragraph, "Gender", "KeyGender");

            #region 处理姓名

            // Name is cleared first, so the value from SetPropertyValue survives only if the key
            // lookup below returns it again. With exactly one name candidate this block is
            // skipped, and the "PersonalInformationKeyName" lookup decides.
            resume.PersonalInfomation.BaseInfo.Name = "";
            var namePhrases = ParagraphHelper.GetFieldPhraseList(paragraph, "Name", 0.8);
            if (namePhrases != null && namePhrases.Count > 1)
            {
                // The returned phrase holds a Name value despite the variable's name. The "Name"
                // and "Gender" fields are passed to GetFieldValueByCloserField, and if it gives
                // nothing, the first name candidate is used.
                var genderPhrase = ParagraphHelper.GetFieldValueByCloserField(paragraph, "Name", "Gender");
                if (genderPhrase != null)
                {
                    resume.PersonalInfomation.BaseInfo.Name = genderPhrase.Content;
                }
                if (string.IsNullOrWhiteSpace(resume.PersonalInfomation.BaseInfo.Name))
                {
                    resume.PersonalInfomation.BaseInfo.Name = namePhrases.First().Content;
                }
            }
            if (string.IsNullOrWhiteSpace(resume.PersonalInfomation.BaseInfo.Name))
            {
                resume.PersonalInfomation.BaseInfo.Name = ParagraphHelper.GetFieldValueByKey(paragraph, "Name", "PersonalInformationKeyName");
            }
            #endregion

            // Email comes from the "KeyEmail" label first. Otherwise email-tagged phrases are
            // used: a single phrase is taken directly, and with several,
            // GetFieldValueByCloserField is asked with "Email" and "Phone". If that also gives
            // nothing, the field stays blank.
            resume.PersonalInfomation.BaseInfo.Email = ParagraphHelper.GetFieldValueByKey(paragraph, "Email", "KeyEmail");
            if (string.IsNullOrWhiteSpace(resume.PersonalInfomation.BaseInfo.Email))
            {
                var emailList = ParagraphHelper.GetTargetPhrasesFromTags(paragraph, "email", true);
                if (emailList != null && emailList.Count > 0)
                {
                    if (emailList.Count == 1)
                    {
                        resume.PersonalInfomation.BaseInfo.Email = emailList[0].Content;
                    }
                    else if (emailList.Count > 1)
                    {
                        //邮箱和电话相邻得更加准确
                        var closerEmailPhrase = ParagraphHelper.GetFieldValueByCloserField(paragraph, "Email", "Phone");
                        if (closerEmailPhrase != null)
                        {
                            resume.PersonalInfomation.BaseInfo.Email = closerEmailPhrase.Content;
                        }
                    }
                }
            }

            resume.PersonalInfomation.BaseInfo.MaritalStatus = ParagraphHelper.GetFieldValueByKey(paragraph, "MaritalStatus", "KeyMaritalStatus");
            resume.PersonalInfomation.BaseInfo.Height = ParagraphHelper.GetFieldValueByKey(paragraph, "Height", "KeyHeight");
            resume.PersonalInfomation.BaseInfo.Age = ParagraphHelper.GetFieldValueByKey(paragraph, "Age", "KeyAge");
            // The label field name is spelled "KeyHoKou" as the helper expects.
            resume.PersonalInfomation.BaseInfo.HuKou = ParagraphHelper.GetFieldValueByKey(paragraph, "HuKou", "KeyHoKou");

            #region 处理户籍和住址
            // huKouAndLocationList keeps the HuKou candidates whose content also appears, ignoring
            // case, among the Address candidates. These are texts that could fill either field.
            var huKouList = ParagraphHelper.GetFieldPhraseList(paragraph, "HuKou", 3);
            var addressList = ParagraphHelper.GetFieldPhraseList(paragraph, "Address", 3);
            List<Phrase> huKouAndLocationList = new List<Phrase>();
            if (huKouList != null)
            {
                huKouAndLocationList = huKouList.Where((item) => { return addressList != null && addressList.Exists(p => p.Content.Equals(item.Content, StringComparison.OrdinalIgnoreCase)); }).ToList();
            }
            // The shared list is narrowed and reassigned only when HuKou is still blank. The
            // Address step below reads whichever version remains.
            if (string.IsNullOrWhiteSpace(resume.PersonalInfomation.BaseInfo.HuKou) && huKouAndLocationList != null && huKouAndLocationList.Count > 0)
            {
                // Drops candidates whose FieldName is one of the paragraph's FieldList names. The
                // rest are then ordered ascending by their "HuKou" probability and the first one
                // is taken.
                huKouAndLocationList = huKouAndLocationList.Where((item) => { return !paragraph.FieldList.Exists(fname => fname.Equals(item.FieldName, StringComparison.OrdinalIgnoreCase)); }).ToList();
                if (huKouAndLocationList != null && huKouAndLocationList.Count > 0)
                {
                    huKouAndLocationList = huKouAndLocationList.OrderBy(item => item.FieldProbabilityDic["HuKou"]).ToList();
                    resume.PersonalInfomation.BaseInfo.HuKou = huKouAndLocationList[0].Content;
                }
            }
            if (string.IsNullOrWhiteSpace(resume.PersonalInfomation.BaseInfo.HuKou))
            {
                // If HuKou is still blank, Location-scored phrases are ordered by their "HuKou"
                // probability the same way, and the first one is used.
                var locationList = ParagraphHelper.GetTargetPhrases(paragraph, "Location", 1, 0.1);
                if (locationList != null && locationList.Count > 0)
                {
                    locationList = locationList.OrderBy(item => item.FieldProbabilityDic["HuKou"]).ToList();
                    resume.PersonalInfomation.BaseInfo.HuKou = locationList[0].Content;
                }
            }

            // Address comes from the "KeyAddress" label first. Next, the first shared candidate
            // whose content differs from the chosen HuKou is used. Last, the paragraph's
            // "Location" text value is tried.
            resume.PersonalInfomation.BaseInfo.Address = ParagraphHelper.GetFieldValueByKey(paragraph, "Address", "KeyAddress");
            if (string.IsNullOrWhiteSpace(resume.PersonalInfomation.BaseInfo.Address) && huKouAndLocationList != null && huKouAndLocationList.Count > 0)
            {
                var addressPhrase = huKouAndLocationList.FirstOrDefault(item => { return !item.Content.Equals(resume.PersonalInfomation.BaseInfo.HuKou, StringComparison.OrdinalIgnoreCase); });
                if (addressPhrase != null)
                {
                    resume.PersonalInfomation.BaseInfo.Address = addressPhrase.Content;
                }
            }
            if (string.IsNullOrWhiteSpace(resume.PersonalInfomation.BaseInfo.Address))
            {
                resume.PersonalInfomation.BaseInfo.Address = ParagraphHelper.GetTextFieldValue(paragraph, "Location", false);
            }
            #endregion

            resume.PersonalInfomation.BaseInfo.YearsOfWorkExperience = ParagraphHelper.GetFieldValueByKey(paragraph, "YearsOfWorkExperience", "KeyYearsOfWorkExperience");

            #region 处理正则表达式

            // Each contact and ID field that is filled is checked against its pattern and set to
            // an empty string if it fails. IDNumber and Postcode are only filled by
            // SetPropertyValue, but they are checked here as well.
            if (resume != null && resume.PersonalInfomation != null && resume.PersonalInfomation.BaseInfo != null)
            {
                if (!string.IsNullOrWhiteSpace(resume.PersonalInfomation.BaseInfo.Phone) && !RegexHelper.ISPhone(resume.PersonalInfomation.BaseInfo.Phone))
                {
                    resume.PersonalInfomation.BaseInfo.Phone = "";
                }
                if (!string.IsNullOrWhiteSpace(resume.PersonalInfomation.BaseInfo.AlternativePhone) && !RegexHelper.ISPhone(resume.PersonalInfomation.BaseInfo.AlternativePhone))
                {
                    resume.PersonalInfomation.BaseInfo.AlternativePhone = "";
                }
                if (!string.IsNullOrWhiteSpace(resume.PersonalInfomation.BaseInfo.Email) && !RegexHelper.ISEmail(resume.PersonalInfomation.BaseInfo.Email))
                {
                    resume.PersonalInfomation.BaseInfo.Email = "";
                }
                if (!string.IsNullOrWhiteSpace(resume.PersonalInfomation.BaseInfo.IDNumber) && !RegexHelper.ISIDCardNumber(resume.PersonalInfomation.BaseInfo.IDNumber))
                {
                    resume.PersonalInfomation.BaseInfo.IDNumber = "";
                }
                if (!string.IsNullOrWhiteSpace(resume.PersonalInfomation.BaseInfo.Postcode) && !RegexHelper.ISPostalcode(resume.PersonalInfomation.BaseInfo.Postcode))
                {
                    resume.PersonalInfomation.BaseInfo.Postcode = "";
                }
            }
            #endregion
        }

        /// <summary>
        /// 设置教育经历
        /// </summary>
        /// <param name="resume">简历结果</param>
        /// <param name="eduInfoParagraphs">教育经历段落</param>
        public static void SetEducations(AnalyseRawResume resume, List<Paragraph> eduInfoParagraphs)
        {
            // Always replaces resume.Educations. Keys run 0, 1, 2 and so on over the kept entries
            // only. Paragraphs are read in list order, and DateOfBirth must already be set for the
            // birth-date filter to apply.
            if (resume == null)
            {
                resume = new AnalyseRawResume();
            }
            resume.Educations = new Dictionary<int, EduInfoViewModel>();
            if (eduInfoParagraphs != null && eduInfoParagraphs.Count > 0)
            {
                int i = 0;
                foreach (var eduInfoParagraph in eduInfoParagraphs)
                {
                    if (nameBoundary > 0
                        && eduInfoParagraph.Lines.Last().Index <= nameBoundary
                        && eduInfoParagraphs[eduInfoParagraphs.Count - 1].Lines.Last().Index > nameBoundary)
                    {
                        continue;
                    }

                    // Paragraphs holding a career-objective, current-work or highest-education
                    // label above the 0.9 setting are treated as not being an education entry and
                    // are skipped.
                    var cLine = ParagraphHelper.GetTargetPhrases(eduInfoParagraph, "KeyCareerObjective", "currently_work".Split(',').ToList(), 1, 0.9, true);
                    var wLine = ParagraphHelper.GetTargetPhrases(eduInfoParagraph, "KeyCurrentWorkInfo", "currently_work".Split(',').ToList(), 1, 0.9, true);
                    var hLine = ParagraphHelper.GetTargetPhrases(eduInfoParagraph, "KeyHighestEducation", "tiptop_edu".Split(',').ToList(), 1, 0.9, true);
                    if (cLine != null && cLine.Count > 0)
                    {
                        continue;
                    }
                    else if (wLine != null && wLine.Count > 0)
                    {
                        continue;
                    }
                    else if (hLine != null && hLine.Count > 0)
                    {
                        continue;
                    }
                    EduInfoViewModel edu = new EduInfoViewModel();
                    edu.EduInfo = new RawEducation();
                    edu.KeyEduInfo = new KeyEducation();
                    // Work continues only if either setter returns true. Otherwise the paragraph
                    // adds nothing.
                    bool b1 = ParagraphHelper.SetPropertyValue(edu.EduInfo, eduInfoParagraph);
                    bool b2 = ParagraphHelper.SetPropertyValue(edu.KeyEduInfo, eduInfoParagraph);
                    if (b1 || b2)
                    {
                        #region 处理日期
                        Phrase beginDatePhrase = null;
                        Phrase endDatePhrase = null;

                        // School candidates are fetched before the dates, because with three or
                        // more dates the date choice prefers dates that share a line with a
                        // school.
                        var schoolPhraseList = ParagraphHelper.GetTargetPhrases(eduInfoParagraph, "School", "university".Split(',').ToList(), 2, 0.2, true);
                        var datePhraseList = ParagraphHelper.GetParagraphDatePhraseList(eduInfoParagraph);

                        if (datePhraseList != null && datePhraseList.Count > 0)
                        {
                            var educationDateList = datePhraseList.Select(item => new { Phrase = item, DateTime = DateTimeConverter.ParseDate(item.Content) }).ToList();
                            if (educationDateList != null && educationDateList.Count > 0)
                            {
                                // Dates that fail to parse, or whose year is before 1978, are
                                // dropped.
                                educationDateList = educationDateList.Where(item => { return item.DateTime != default(DateTime) && item.DateTime.Year >= 1978; }).ToList();
                            }

                            if (educationDateList != null && educationDateList.Count > 0
                                && resume.PersonalInfomation != null
                                && resume.PersonalInfomation.BaseInfo != null
                                && !string.IsNullOrWhiteSpace(resume.PersonalInfomation.BaseInfo.DateOfBirth))
                            {
                                DateTime bdt;
                                // When DateOfBirth parses, only dates strictly after it are kept.
                                // This depends on SetPersonalInfomation having run first.
                                if (DateTime.TryParse(resume.PersonalInfomation.BaseInfo.DateOfBirth, out bdt))
                                {
                                    educationDateList = educationDateList.Where(item =>  item.DateTime > bdt).ToList();
                                }
                            }

                            if (educationDateList != null && educationDateList.Count > 0)
                            {
                                // Dates are sorted ascending. With one date it is the start, and
                                // with two they are start and end. With three or more, dates on a
                                // school line are preferred.
                                educationDateList = educationDateList.OrderBy((item) => { return item.DateTime; }).ToList();

                                if (educationDateList.Count == 1)
                                {
                                    beginDatePhrase = educationDateList[0].Phrase;
                                }
                                else if (educationDateList.Count == 2)
                                {
                                    beginDatePhrase = educationDateList[0].Phrase;
                                    endDatePhrase = educationDateList[1].Phrase;
                                }
                                else
                                {
                                    // Dates on a line with a school phrase are tried first. If two
                                    // or more remain, the two earliest become start and end.
                                    var newEducationDateList = educationDateList.Where((item) => { return schoolPhraseList.Exists(p => p.LineIndex == item.Phrase.LineIndex); }).ToList();
                                    if (newEducationDateList != null && newEducationDateList.Count > 0)
                                    {
                                        newEducationDateList = newEducationDateList.OrderBy((item) => { return item.DateTime; }).ToList();
                                        if (newEducationDateList.Count >= 2)
                                        {
                                            beginDatePhrase = newEducationDateList[0].Phrase;
                                            endDatePhrase = newEducationDateList[1].Phrase;
                                        }
                                        else
                                        {
                                            // With only one school-line date, a date phrase
                                            // directly next to it (Index difference of 1) is
                                            // paired with it, and the earlier of the two becomes
                                            // the start. For example, the school-line date at
                                            // Index 12 and a later date at Index 13 give start 12
                                            // and end 13.
                                            var item = educationDateList.Find(p => System.Math.Abs(p.Phrase.Index - newEducationDateList[0].Phrase.Index) == 1);
                                            if (item != null)
                                            {
                                                beginDatePhrase = item.DateTime > newEducationDateList[0].DateTime ? newEducationDateList[0].Phrase : item.Phrase;
                                                endDatePhrase = item.DateTime < newEducationDateList[0].DateTime ? newEducationDateList[0].Phrase : item.Phrase;
                                            }
                                            else
                                            {
                                                beginDatePhrase = newEducationDateList[0].Phrase;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // With no date on a school line, the dates that have a
                                        // neighbouring date phrase are kept. Neighbours come in
                                        // pairs, so a non-empty result has at least two items and
                                        // reading index 1 is in range.
                                        newEducationDateList = educationDateList.Where((item) => { return educationDateList.Exists(p => System.Math.Abs(p.Phrase.Index - item.Phrase.Index) == 1); }).ToList();
                                        if (newEducationDateList != null && newEducationDateList.Count > 0)
                                        {
                                            newEducationDateList = newEducationDateList.OrderBy((item) => { return item.DateTime; }).ToList();
                                            beginDatePhrase = newEducationDateList[0].Phrase;
                                            endDatePhrase = newEducationDateList[1].Phrase;
                                        }
                                    }
                                    // If no rule picked a start, the earliest remaining date is
                                    // used and the end stays empty.
                                    if (beginDatePhrase == null)
                                    {
                                        beginDatePhrase = educationDateList[0].Phrase;
                                    }
                                }
                            }
                        }
                        edu.EduInfo.StartingDate = beginDatePhrase == null ? "" : beginDatePhrase.Content;
                        edu.EduInfo.EndingDate = endDatePhrase == null ? "" : endDatePhrase.Content;

                        #endregion

                        #region 处理学校
                        // One school candidate is used directly. With several, sorted by Index,
                        // the one on the start date's line is preferred. Next comes the one
                        // nearest the start date by phrase Index: schools at 5 and 20 with a start
                        // at 18 give distances 13 and 2, so 20 wins. If neither applies, the first
                        // by Index is used.
                        Phrase schoolPhrase = null;
                        if (schoolPhraseList != null && schoolPhraseList.Count > 0)
                        {
                            schoolPhraseList = schoolPhraseList.OrderBy(item => item.Index).ToList();

                            if (schoolPhraseList.Count == 1)
                            {
                                schoolPhrase = schoolPhraseList[0];
                            }
                            else
                            {
                                if (beginDatePhrase != null)
                                {
                                    schoolPhrase = schoolPhraseList.Find(item => { return item.LineIndex == beginDatePhrase.LineIndex; });
                                }
                                if (schoolPhrase == null && beginDatePhrase != null)
                                {
                                    var schools = schoolPhraseList.Select(item => new { space = System.Math.Abs(beginDatePhrase.Index - item.Index), schoolItem = item }).ToList();
                                    if (schools != null && schools.Count > 0)
                                    {
                                        schoolPhrase = schools.OrderBy((item) => { return item.space; }).First().schoolItem;
                                    }
                                }
                            }
                            if (schoolPhrase == null)
                            {
                                schoolPhrase = schoolPhraseList[0];
                            }
                        }
                        edu.EduInfo.School = schoolPhrase == null ? "" : schoolPhrase.Content;
                        #endregion

                        #region 处理学位
                        Phrase degreePhrase = null;
                        var degreePhraseList = ParagraphHelper.GetTargetPhrases(eduInfoParagraph, "Degree", "qualification".Split(',').ToList(), 2, 0.2, true);
                        if (degreePhraseList != null && degreePhraseList.Count > 0)
                        {
                            // The phrase already used as the school is excluded. With several
                            // degrees left and a school found, the one nearest the school by
                            // phrase Index wins. Otherwise the first in the helper's order is
                            // used.
                            degreePhraseList = degreePhraseList.Where(item => { return schoolPhrase == null || item.Index != schoolPhrase.Index; }).ToList();
                            if (degreePhraseList != null && degreePhraseList.Count > 0)
                            {
                                if (degreePhraseList.Count == 1)
                                {
                                    degreePhrase = degreePhraseList[0];
                                }
                                else if (schoolPhrase != null)
                                {
                                    var degrees = degreePhraseList.Select(item => new { space = System.Math.Abs(schoolPhrase.Index - item.Index), degreeItem = item }).ToList();
                                    if (degrees != null && degrees.Count > 0)
                                    {
                                        degrees = degrees.OrderBy((item) => { return item.space; }).ToList();
                                        degreePhrase = degrees.First().degreeItem;
                                    }
                                }
                                if (degreePhrase == null)
                                {
                                    degreePhrase = degreePhraseList[0];
                                }
                            }
                        }
                        edu.EduInfo.Degree = degreePhrase == null ? "" : degreePhrase.Content;
                        #endregion

                        #region 处理专业
                        Phrase majorPhrase = null;
                        var majorPhraseList = ParagraphHelper.GetTargetPhrases(eduInfoParagraph, "Major", "major".Split(',').ToList(), 2, 0.2, true);
                        if (majorPhraseList != null && majorPhraseList.Count > 0)
                        {
                            // Phrases already used as the school or degree are excluded, and the
                            // nearest-to-school rule applies as for the degree.
                            majorPhraseList = majorPhraseList.Where(item => { return (schoolPhrase == null || item.Index != schoolPhrase.Index) && (degreePhrase == null || item.Index != degreePhrase.Index); }).ToList();
                            if (majorPhraseList != null && majorPhraseList.Count > 0)
                            {
                                if (majorPhraseList.Count == 1)
                                {
                                    majorPhrase = majorPhraseList[0];
                                }
                                else if (schoolPhrase != null)
                                {
                                    var majors = majorPhraseList.Select(item => new { space = System.Math.Abs(schoolPhrase.Index - item.Index), majorItem = item }).ToList();
                                    if (majors != null && majors.Count > 0)
                                    {
                                        majors = majors.OrderBy((item) => { return item.space; }).ToList();
                                        majorPhrase = majors.First().majorItem;
                                    }
                                }
                                if (majorPhrase == null)
                                {
                                    majorPhrase = majorPhraseList[0];
                                }
                            }
                        }
                        edu.EduInfo.Major = majorPhrase == null ? "" : majorPhrase.Content;
                        #endregion

                        // The entry is kept at a score of 2 or more: school counts 2, and degree,
                        // major and any date count 1 each. So a school alone is kept, a degree and
                        // major without a school are kept, and a major alone is dropped.
                        if (
                            (string.IsNullOrWhiteSpace(edu.EduInfo.Degree) ? 0 : 1)
                            + (string.IsNullOrWhiteSpace(edu.EduInfo.School) ? 0 : 2)
                            + (string.IsNullOrWhiteSpace(edu.EduInfo.Major) ? 0 : 1)
                            + ((string.IsNullOrWhiteSpace(edu.EduInfo.StartingDate) && string.IsNullOrWhiteSpace(edu.EduInfo.EndingDate)) ? 0 : 1) >= 2)
                        {
                            resume.Educations.Add(i++, edu);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 设置工作经历
        /// </summary>
        /// <param name="resume">简历结果</param>
        /// <param name="workExperienceParagraphs">工作经历段落</param>
        public static void SetWorkExperiences(AnalyseRawResume resume, List<Paragraph> workExperienceParagraphs)
        {
            // Always replaces resume.WorkExperiences, with keys that run consecutively over the
            // kept entries. GetResume calls SetWorkExperiencesNew instead.
            if (resume == null)
            {
                resume = new AnalyseRawResume();
            }
            resume.WorkExperiences = new Dictionary<int, WorkExperienceViewModel>();
            if (workExperienceParagraphs != null && workExperienceParagraphs.Count > 0)
            {
                foreach (var item in workExperienceParagraphs)
                {
                    var fline = item.Lines.Find(line => line.Phreses.Exists(p => p.FieldName.Equals("Company", StringComparison.OrdinalIgnoreCase)));
                    if (fline != null)
                    {
                        item.Lines = item.Lines.Where(line => (fline.Index - line.Index) <= 2).ToList();
                    }
                }

                // After the filter on the third line, the list holds only entries equal to
                // "Achievement". Those phrases are then left out of the description.
                var workFieldNameList = ParagraphHelper.GetParagraphFieldNameList(typeof(RawWorkExperience), "Work");
                workFieldNameList.AddRange(ParagraphHelper.GetParagraphFieldNameList(typeof(KeyWorkExperience), "KeyWork"));
                workFieldNameList = workFieldNameList.Where(item => item.Equals("Achievement", StringComparison.OrdinalIgnoreCase)).ToList();
                int i = 0;
                foreach (var workParagraph in workExperienceParagraphs)
                {
                    // Paragraphs holding a career-objective or current-work label are skipped as
                    // not being past jobs.
                    var cLine = ParagraphHelper.GetTargetPhrases(workParagraph, "KeyCareerObjective", "currently_work".Split(',').ToList(), 1, 0.9, true);
                    var wLine = ParagraphHelper.GetTargetPhrases(workParagraph, "KeyCurrentWorkInfo", "currently_work".Split(',').ToList(), 1, 0.9, true);
                    if (cLine != null && cLine.Count > 0)
                    {
                        continue;
                    }
                    else if (wLine != null && wLine.Count > 0)
                    {
                        continue;
                    }

                    // RemoveOtherFieldLeniency's result drives the field setters and the dates.
                    // The description loop below still reads the untrimmed workParagraph.
                    var newPara = ParagraphHelper.RemoveOtherFieldLeniency(workParagraph);
                    if (newPara.Lines == null || newPara.Lines.Count == 0)
                    {
                        continue;
                    }

                    // The same boundary rule as in SetEducations, applied after the empty-lines
                    // check.
                    if (nameBoundary > 0
                        && workParagraph.Lines.Last().Index <= nameBoundary
                        && workExperienceParagraphs[workExperienceParagraphs.Count - 1].Lines.Last().Index > nameBoundary)
                    {
                        continue;
                    }

                    WorkExperienceViewModel workExperience = new WorkExperienceViewModel();
                    workExperience.workExpInfo = new RawWorkExperience();
                    workExperience.workExpKey = new KeyWorkExperience();
                    bool b3 = ParagraphHelper.SetPropertyValue(workExperience.workExpInfo, newPara, "JobDescription,JobTitle".Split(',').ToList());
                    bool b4 = ParagraphHelper.SetPropertyValue(workExperience.workExpKey, newPara);

                    if (b3 || b4)
                    {
                        #region 处理日期
                        // All dates are parsed, and when DateOfBirth parses, only later ones are
                        // kept. They are not sorted: the first in phrase order becomes the start
                        // and the last the end. A single date gets the fixed text 至今 as its end.
                        // ToShortDateString formats by the current culture.
                        var datePhraseList = ParagraphHelper.GetParagraphDatePhraseList(newPara);
                        List<DateTime> dateList = new List<DateTime>();
                        if (datePhraseList != null && datePhraseList.Count > 0)
                        {
                            dateList = datePhraseList.Select(item => DateTimeConverter.ParseDate(item.Content)).ToList();
                            if (resume.PersonalInfomation != null
                                && resume.PersonalInfomation.BaseInfo != null
                                && !string.IsNullOrWhiteSpace(resume.PersonalInfomation.BaseInfo.DateOfBirth))
                            {
                                DateTime bdt;
                                if (DateTime.TryParse(resume.PersonalInfomation.BaseInfo.DateOfBirth, out bdt))
                                {
                                    dateList = dateList.Where(item => item > bdt).ToList();
                                }
                            }
                        }
                        if (dateList != null && dateList.Count > 0)
                        {
                            workExperience.workExpInfo.StartingDate = dateList[0].ToShortDateString();
                            workExperience.workExpInfo.EndingDate = dateList.Count > 1 ? dateList[dateList.Count - 1].ToShortDateString() : "至今";
                        }
                        #endregion

                        #region 处理工作描述

                        bool start = false;
                        List<Phrase> otherList = new List<Phrase>();
                        foreach (var line in workParagraph.Lines)
                        {
                            foreach (var phrase in line.Phreses)
                            {
                                if (!start)
                                {
                                    if (phrase.FieldName.Equals("Date", StringComparison.OrdinalIgnoreCase) || phrase.FieldName.Equals("Company", StringComparison.OrdinalIgnoreCase))
                                    {
                                        start = true;
                                        break;
                                    }
                                    continue;
                                }
                                if (workFieldNameList.Contains(phrase.FieldName))
                                {
                                    continue;
                                }
                                if (phrase.FieldProbabilityDic.Keys.Take(3).ToList().Exists(key => descriptionFieldKeyList.Contains(key)))
                                {
                                    otherList.Add(phrase);
                                }
                            }
                        }
                        if (otherList != null && otherList.Count > 0)
                        {
                            workExperience.workExpInfo.JobDescription = string.Join(Environment.NewLine, otherList.Select(item => item.Content));
                        }
                        #endregion

                        // The entry is kept at a score above 2: company counts 2, and any date,
                        // title and description count 1 each. A company with a date scores 3 and
                        // is kept, while a company alone scores 2 and is dropped.
                        if ((string.IsNullOrWhiteSpace(workExperience.workExpInfo.EndingDate) && string.IsNullOrWhiteSpace(workExperience.workExpInfo.StartingDate) ? 0 : 1)
                        + (string.IsNullOrWhiteSpace(workExperience.workExpInfo.Company) ? 0 : 2)
                        + (string.IsNullOrWhiteSpace(workExperience.workExpInfo.JobTitle) ? 0 : 1)
                        + (string.IsNullOrWhiteSpace(workExperience.workExpInfo.JobDescription) ? 0 : 1) > 2)
                        {
                            resume.WorkExperiences.Add(i++, workExperience);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// 设置工作经历--新
        /// </summary>
        /// <param name="resume">简历结果</param>
        /// <param name="workExperienceParagraphs">工作经历段落</param>
        public static void SetWorkExperiencesNew(AnalyseRawResume resume, List<Paragraph> workExperienceParagraphs)
        {
            // Replaces resume.WorkExperiences, skips current-work and objective paragraphs, and
            // builds each remaining entry with GetWorkExperience. Keys are consecutive over the
            // kept entries.
            if (resume == null)
            {
                resume = new AnalyseRawResume();
            }
            resume.WorkExperiences = new Dictionary<int, WorkExperienceViewModel>();
            if (workExperienceParagraphs != null && workExperienceParagraphs.Count > 0)
            {
                int i = 0;
                foreach (var item in workExperienceParagraphs)
                {
                    var cLine = ParagraphHelper.GetTargetPhrases(item, "KeyCareerObjective", "currently_work".Split(',').ToList(), 1, 0.9, true);
                    var wLine = ParagraphHelper.GetTargetPhrases(item, "KeyCurrentWorkInfo", "currently_work".Split(',').ToList(), 1, 0.9, true);
                    if (cLine != null && cLine.Count > 0)
                    {
                        continue;
                    }
                    else if (wLine != null && wLine.Count > 0)
                    {
                        continue;
                    }
                    var workExperience = GetWorkExperience(item);
                    // The same score as SetWorkExperiences, but it must be above 3. A company,
                    // date and title score 4 and are kept, while a company and date alone score 3
                    // and are dropped.
                    if ((string.IsNullOrWhiteSpace(workExperience.workExpInfo.EndingDate) && string.IsNullOrWhiteSpace(workExperience.workExpInfo.StartingDate) ? 0 : 1)
                        + (string.IsNullOrWhiteSpace(workExperience.workExpInfo.Company) ? 0 : 2)
                        + (string.IsNullOrWhiteSpace(workExperience.workExpInfo.JobTitle) ? 0 : 1)
                        + (string.IsNullOrWhiteSpace(workExperience.workExpInfo.JobDescription) ? 0 : 1) > 3)
                    {
                        resume.WorkExperiences.Add(i++, workExperience);
                    }
                }
            }
        }

        /// <summary>
        /// Builds one work entry from a paragraph. It chooses a date pair first, then the company
        /// near the start date, then titles placed after those. The description starts from the
        /// line after the last of these, and Achievement is always cleared. Dates are kept as the
        /// raw phrase text, not parsed.
        /// </summary>
        public static WorkExperienceViewModel GetWorkExperience(Paragraph paragraph)
        {
            WorkExperienceViewModel workExperience = new WorkExperienceViewModel();
            workExperience.workExpInfo = new RawWorkExperience();
            workExperience.workExpKey = new KeyWorkExperience();
            ParagraphHelper.SetPropertyValue(workExperience.workExpInfo, paragraph, "JobDescription,JobTitle".Split(',').ToList());
            ParagraphHelper.SetPropertyValue(workExperience.workExpKey, paragraph);

            #region 处理日期
            Phrase sDatePhrase = null;
            Phrase eDatePhrase = null;
            bool sDatePhraseIsComplex = false;

            var datePhraseList = ParagraphHelper.GetDatePhrases(paragraph);
            if (datePhraseList != null && datePhraseList.Count > 0)
            {
                if (datePhraseList.Count >= 2)
                {
                    for (int k = 0; k < datePhraseList.Count - 1; k++)
                    {
                        sDatePhrase = datePhraseList[k];
                        eDatePhrase = datePhraseList[k + 1];
                        if (sDatePhrase.LineIndex == eDatePhrase.LineIndex || eDatePhrase.Index - sDatePhrase.Index <= 3)
                        {
                            sDatePhraseIsComplex = true;
                            break;
                        }
                    }

                    if (!sDatePhraseIsComplex)
                    {
                        sDatePhrase = datePhraseList[0];
                        eDatePhrase = datePhraseList[1];
                    }

                    workExperience.workExpInfo.StartingDate = sDatePhrase.Content;
                    workExperience.workExpInfo.EndingDate = eDatePhrase.Content;
                }
                else
                {
                    // A single date gives only a start, and the end is an empty string.
                    sDatePhrase = datePhraseList[0];
                    workExperience.workExpInfo.StartingDate = sDatePhrase.Content;
                    workExperience.workExpInfo.EndingDate = "";
                }
            }
            else
            {
                workExperience.workExpInfo.StartingDate = "";
                workExperience.workExpInfo.EndingDate = "";
            }
            #endregion

            #region 处理公司名称
            Phrase companyPhrase = null;
            var companyPhraseList = ParagraphHelper.GetTargetPhrases(paragraph, "Company", "Company".Split(',').ToList(), 1, 0.4, true);
            if (companyPhraseList != null && companyPhraseList.Count > 0)
            {
                // With several companies and a known start date, the first company on the start
                // date's line or an adjacent line is chosen. Otherwise the first candidate is
                // used.
                if (companyPhraseList.Count >= 2 && sDatePhrase != null)
                {
                    foreach (var item in companyPhraseList)
                    {
                        if (item.LineIndex == sDatePhrase.LineIndex || System.Math.Abs(item.LineIndex - sDatePhrase.LineIndex) <= 1)
                        {
                            companyPhrase = item;
                            break;
                        }
                    }
                }
                if (companyPhrase == null)
                {
                    companyPhrase = companyPhraseList[0];
                }
                workExperience.workExpInfo.Company = companyPhrase.Content;
            }
            #endregion

            #region 处理职位

            // Title candidates are narrowed to those whose Index follows the company, then the
            // start date, then the end date. Each filter runs only while the list is still
            // non-empty, so once a filter leaves nothing, the later ones are skipped.
            var titlePhraseList = ParagraphHelper.GetTargetPhrases(paragraph, "JobTitle", "title".Split(',').ToList(), 3, 0, true);

            if (titlePhraseList != null && titlePhraseList.Count > 0)
            {
                if (titlePhraseList != null && titlePhraseList.Count > 0 && companyPhrase != null)
                {
                    titlePhraseList = titlePhraseList.Where(item => item.Index > companyPhrase.Index).ToList();
                }
                if (titlePhraseList != null && titlePhraseList.Count > 0 && sDatePhrase != null)
                {
                    titlePhraseList = titlePhraseList.Where(item => item.Index > sDatePhrase.Index).ToList();
                }
                if (titlePhraseList != null && titlePhraseList.Count > 0 && eDatePhrase != null)
                {
                    titlePhraseList = titlePhraseList.Where(item => item.Index > eDatePhrase.Index).ToList();
                }
            }

            List<Phrase> titlePList = new List<Phrase>();
            int titleLineIndex = 0;
            if (titlePhraseList != null && titlePhraseList.Count > 0)
            {
                // With two or more titles and a company, every title within one line of the
                // company line is kept and joined with "/". Otherwise only the first title is
                // used. titleLineIndex stays 0 when there is no title.
                if (titlePhraseList.Count >= 2 && companyPhrase != null)
                {
                    foreach (var phrase in titlePhraseList)
                    {
                        if (phrase.LineIndex == companyPhrase.LineIndex || Math.Abs(phrase.LineIndex - companyPhrase.LineIndex) <= 1)
                        {
                            titlePList.Add(phrase);
                        }
                    }
                }
                if (titlePList == null || titlePList.Count == 0)
                {
                    titlePList = new List<Phrase>();
                    titlePList.Add(titlePhraseList[0]);
                }
                workExperience.workExpInfo.JobTitle = string.Join("/", titlePList.Select(item => item.Content));
                titleLineIndex = titlePList.Last().LineIndex;
            }

            #endregion

            #region 职位汇报对象，直接上级
            // DirectReportTo comes from SetPropertyValue and is cleared when the chosen title text
            // contains it.
            if (!string.IsNullOrWhiteSpace(workExperience.workExpInfo.JobTitle) && !string.IsNullOrWhiteSpace(workExperience.workExpInfo.DirectReportTo) && workExperience.workExpInfo.JobTitle.Contains(workExperience.workExpInfo.DirectReportTo))
            {
                workExperience.workExpInfo.DirectReportTo = "";
            }
            #endregion

            #region 工作描述
            int descriptionLineIndex = 0;
            if (companyPhrase != null && companyPhrase.LineIndex > descriptionLineIndex)
            {
                descriptionLineIndex = companyPhrase.LineIndex;
            }
            if (eDatePhrase != null && eDatePhrase.LineIndex > descriptionLineIndex)
            {
                descriptionLineIndex = eDatePhrase.LineIndex;
            }
            if (sDatePhrase != null && sDatePhrase.LineIndex > descriptionLineIndex)
            {
                descriptionLineIndex = sDatePhrase.LineIndex;
            }
            if (descriptionLineIndex - titleLineIndex <= 1)
            {
                descriptionLineIndex = titleLineIndex + 1;
            }
            else
            {
                descriptionLineIndex = descriptionLineIndex + 1;
            }

            // Every paragraph line at or after the start index is joined with newlines. Lines
            // before the start index are dropped even when they hold text.
            var descriptionList = paragraph.Lines.Where((line) => { return line.Index >= descriptionLineIndex; }).ToList();
            if (descriptionList != null && descriptionList.Count > 0)
            {
                workExperience.workExpInfo.JobDescription = string.Join(Environment.NewLine, descriptionList.Select(item => item.Content));
            }

            #endregion

            workExperience.workExpInfo.Achievement = "";

            return workExperience;
        }

        /// <summary>
        /// Uses the same date and company choice as the single-argument overload, but skips the
        /// title and description steps. fieldValueCount ends at 0, 1 or 2: one for any date found
        /// and one for a company.
        /// </summary>
        public static WorkExperienceViewModel GetWorkExperience(Paragraph paragraph, out int fieldValueCount)
        {
            fieldValueCount = 0;
            WorkExperienceViewModel workExperience = new WorkExperienceViewModel();
            workExperience.workExpInfo = new RawWorkExperience();
            workExperience.workExpKey = new KeyWorkExperience();
            ParagraphHelper.SetPropertyValue(workExperience.workExpInfo, paragraph, "JobDescription,JobTitle".Split(',').ToList());
            ParagraphHelper.SetPropertyValue(workExperience.workExpKey, paragraph);
            #region 处理日期
            Phrase sDatePhrase = null;
            Phrase eDatePhrase = null;
            bool sDatePhraseIsComplex = false;

            var datePhraseList = ParagraphHelper.GetDatePhrases(paragraph);
            if (datePhraseList != null && datePhraseList.Count > 0)
            {
                if (datePhraseList.Count >= 2)
                {
                    for (int k = 0; k < datePhraseList.Count - 1; k++)
                    {
                        sDatePhrase = datePhraseList[k];
                        eDatePhrase = datePhraseList[k + 1];
                        if (sDatePhrase.LineIndex == eDatePhrase.LineIndex || eDatePhrase.Index - sDatePhrase.Index <= 3)
                        {
                            sDatePhraseIsComplex = true;
                            break;
                        }
                    }

                    if (!sDatePhraseIsComplex)
                    {
                        sDatePhrase = datePhraseList[0];
                        eDatePhrase = datePhraseList[1];
                    }

                    workExperience.workExpInfo.StartingDate = sDatePhrase.Content;
                    workExperience.workExpInfo.EndingDate = eDatePhrase.Content;
                }
                else
                {
                    sDatePhrase = datePhraseList[0];
                    workExperience.workExpInfo.StartingDate = sDatePhrase.Content;
                    workExperience.workExpInfo.EndingDate = "";
                }
                fieldValueCount++;
            }
            else
            {
                workExperience.workExpInfo.StartingDate = "";
                workExperience.workExpInfo.EndingDate = "";
            }
            #endregion

            #region 处理公司名称
            Phrase companyPhrase = null;
            var companyPhraseList = ParagraphHelper.GetTargetPhrases(paragraph, "Company", "Company".Split(',').ToList(), 1, 0.4, true);
            if (companyPhraseList != null && companyPhraseList.Count > 0)
            {
                if (companyPhraseList.Count >= 2 && sDatePhrase != null)
                {
                    foreach (var item in companyPhraseList)
                    {
                        if (item.LineIndex == sDatePhrase.LineIndex || Math.Abs(item.LineIndex - sDatePhrase.LineIndex) <= 1)
                        {
                            companyPhrase = item;
                            break;
                        }
                    }
                }
                if (companyPhrase == null)
                {
                    companyPhrase = companyPhraseList[0];
                }
                fieldValueCount++;
                workExperience.workExpInfo.Company = companyPhrase.Content;
            }
            #endregion

            return workExperience;
        }

        /// <summary>
        /// 设置意向
        /// </summary>
        /// <param name="resume">简历结果</param>
        /// <param name="paragraph">意向及目标段落</param>
        public static void SetCareerObjective(AnalyseRawResume resume, Paragraph paragraph)
        {
            // Always replaces CareerObjective with new objects filled from the merged objective
            // paragraph, which is null when no paragraph matched.
            if (resume == null)
            {
                resume = new AnalyseRawResume();
            }
            resume.CareerObjective = new CareerIntensionViewModel();
            resume.CareerObjective.CareerInfo = new RawCareerIntension();
            resume.CareerObjective.CareerKey = new KeyCareerIntension();
            ParagraphHelper.SetPropertyValue(resume.CareerObjective.CareerInfo, paragraph);
            ParagraphHelper.SetPropertyValue(resume.CareerObjective.CareerKey, paragraph);
        }

        /// <summary>
        /// 设置在职状态
        /// </summary>
        /// <param name="resume">当前在职信息</param>
        /// <param name="paragraph">在职段落</param>
        public static void SetCurrentJob(AnalyseRawResume resume, Paragraph paragraph)
        {
            // Fills the current-job key and value objects generically. Then, for each of
            // CurrentCompany, CurrentTitle and CurrentSalary that is still blank, it tries the
            // value found beside that field's label.
            resume.CurrentJob = new CurrentJobViewModel();
            resume.CurrentJob.KeyInfo = new KeyCurrentWorkInfo();
            resume.CurrentJob.ValueInfo = new RawCurrentWorkInfo();
            ParagraphHelper.SetPropertyValue(resume.CurrentJob.KeyInfo, paragraph);
            ParagraphHelper.SetPropertyValue(resume.CurrentJob.ValueInfo, paragraph);

            #region 特殊处理
            if (string.IsNullOrWhiteSpace(resume.CurrentJob.ValueInfo.CurrentCompany))
            {
                resume.CurrentJob.ValueInfo.CurrentCompany = ParagraphHelper.GetFieldValueByKey(paragraph, "CurrentCompany", "KeyCurrentCompany");
            }
            if (string.IsNullOrWhiteSpace(resume.CurrentJob.ValueInfo.CurrentTitle))
            {
                resume.CurrentJob.ValueInfo.CurrentTitle = ParagraphHelper.GetFieldValueByKey(paragraph, "CurrentTitle", "KeyCurrentTitle");
            }
            if (string.IsNullOrWhiteSpace(resume.CurrentJob.ValueInfo.CurrentSalary))
            {
                resume.CurrentJob.ValueInfo.CurrentSalary = ParagraphHelper.GetFieldValueByKey(paragraph, "CurrentSalary", "KeyCurrentSalary");
            }
            #endregion
        }

        /// <summary>
        /// 设置附加信息
        /// </summary>
        /// <param name="resume">简历结果</param>
        /// <param name="paragraph">附加信息段落</param>
        public static void SetAdditionalInformation(AnalyseRawResume resume, Paragraph paragraph)
        {
            // This overload fills AdditionalInformation from a single paragraph. GetResume uses
            // the text overload below.
            if (resume == null)
            {
                resume = new AnalyseRawResume();
            }
            resume.AdditionalInformation = new AditionalInfomationViewModel();
            resume.AdditionalInformation.AddInfo = new RawAdditionalInformation();
            resume.AdditionalInformation.AddKey = new KeyAdditionalInformation();
            ParagraphHelper.SetPropertyValue(resume.AdditionalInformation.AddInfo, paragraph);
            ParagraphHelper.SetPropertyValue(resume.AdditionalInformation.AddKey, paragraph);
        }

        /// <summary>
        /// 设置附加信息
        /// </summary>
        /// <param name="resume">简历结果</param>
        /// <param name="text">简历文本</param>
        public static void SetAdditionalInformation(AnalyseRawResume resume, Text text)
        {
            // Replaces AdditionalInformation with objects filled from the whole text. GetResume
            // then may overwrite SelfAssessment.
            if (resume == null)
            {
                resume = new AnalyseRawResume();
            }
            resume.AdditionalInformation = new AditionalInfomationViewModel();
            resume.AdditionalInformation.AddInfo = new RawAdditionalInformation();
            resume.AdditionalInformation.AddKey = new KeyAdditionalInformation();
            TextHelper.SetPropertyValue(resume.AdditionalInformation.AddInfo, text);
            TextHelper.SetPropertyValue(resume.AdditionalInformation.AddKey, text);
        }

        /// <summary>
        /// 设置其他信息
        /// </summary>
        /// <param name="resume">简历结果</param>
        /// <param name="paragraph">附加信息段落</param>
        public static void SetOtherInfomation(AnalyseRawResume resume, Paragraph paragraph)
        {
            // The paragraph-based counterpart of the text overload below. Both replace
            // resume.OtherInfomation with a new object.
            if (resume == null)
            {
                resume = new AnalyseRawResume();
            }
            resume.OtherInfomation = new RawOtherInfomation();
            ParagraphHelper.SetPropertyValue(resume.OtherInfomation, paragraph);
        }

        public static void SetOtherInfomation(AnalyseRawResume resume, Text text)
        {
            // Called by GetResume with the whole text.
            if (resume == null)
            {
                resume = new AnalyseRawResume();
            }
            resume.OtherInfomation = new RawOtherInfomation();
            TextHelper.SetPropertyValue(resume.OtherInfomation, text);
        }

        /// <summary>
        /// 设置语言技能
        /// </summary>
        /// <param name="resume">简历结果</param>
        /// <param name="languageParagraphs">语言段落</param>
        public static void SetLanguageSkill(AnalyseRawResume resume, List<Paragraph> languageParagraphs)
        {
            // The counter advances for every paragraph, kept or not, so keys can have gaps. For
            // example, if paragraphs 0 and 2 are kept and 1 is not, the keys are 0 and 2.
            if (resume == null)
            {
                resume = new AnalyseRawResume();
            }
            resume.LanguageSkill = new Dictionary<int, LanguageSkillViewModel>();
            if (languageParagraphs != null && languageParagraphs.Count > 0)
            {
                int i = 0;
                foreach (var languageSkillParagraph in languageParagraphs)
                {
                    LanguageSkillViewModel language = new LanguageSkillViewModel();
                    language.LanguageKey = new KeyLanguageSkill();
                    language.LanguageList = new RawLanguageSkill();
                    bool b1 = ParagraphHelper.SetPropertyValue(language.LanguageKey, languageSkillParagraph);
                    bool b2 = ParagraphHelper.SetPropertyValue(language.LanguageList, languageSkillParagraph);
                    if (b1 || b2)
                    {
                        resume.LanguageSkill.Add(i, language);
                    }
                    i++;
                }
            }
        }

        /// <summary>
        /// 设置IT技能
        /// </summary>
        /// <param name="resume">简历结果</param>
        /// <param name="skillParagraphs">IT技能段落</param>
        public static void SetITSkill(AnalyseRawResume resume, List<Paragraph> skillParagraphs)
        {
            // Keys follow paragraph positions as in SetLanguageSkill, so dropped paragraphs leave
            // gaps.
            if (resume == null)
            {
                resume = new AnalyseRawResume();
            }
            resume.ITSkill = new Dictionary<int, ITSkillViewModel>();
            if (skillParagraphs != null && skillParagraphs.Count > 0)
            {
                int i = 0;
                foreach (var skillParagraph in skillParagraphs)
                {
                    ITSkillViewModel skill = new ITSkillViewModel();
                    skill.ITInfo = new RawSkill();
                    skill.ITKey = new KeySkill();
                    bool b3 = ParagraphHelper.SetPropertyValue(skill.ITInfo, skillParagraph);
                    bool b4 = ParagraphHelper.SetPropertyValue(skill.ITKey, skillParagraph);
                    if (b3 || b4)
                    {
                        resume.ITSkill.Add(i, skill);
                    }
                    i++;
                }
            }
        }

        /// <summary>
        /// 设置证书
        /// </summary>
        /// <param name="resume">简历结果</param>
        /// <param name="certificationParagraphs">证书段落</param>
        public static void SetCertifications(AnalyseRawResume resume, List<Paragraph> certificationParagraphs)
        {
            // The counter advances only when an entry is added, so keys are consecutive from 0.
            if (resume == null)
            {
                resume = new AnalyseRawResume();
            }
            resume.Certifications = new Dictionary<int, CertificationViewModel>();
            if (certificationParagraphs != null && certificationParagraphs.Count > 0)
            {
                int i = 0;
                foreach (var certificationParagraph in certificationParagraphs)
                {
                    CertificationViewModel certification = new CertificationViewModel();
                    certification.certificationInfo = new RawCertification();
                    certification.certificationKey = new KeyCertification();
                    bool b5 = ParagraphHelper.SetPropertyValue(certification.certificationInfo, certificationParagraph);
                    bool b6 = ParagraphHelper.SetPropertyValue(certification.certificationKey, certificationParagraph);
                    if (b5 || b6)
                    {
                        resume.Certifications.Add(i, certification);
                        i++;
                    }
                }
            }
        }

        /// <summary>
        /// 设置培训经验
        /// </summary>
        /// <param name="resume">简历结果</param>
        /// <param name="trainingParagraphs">培训经历段落</param>
        public static void SetTraingInfo(AnalyseRawResume resume, List<Paragraph> trainingParagraphs)
        {
            // Keys are consecutive over the kept entries. The start is the first parsed date and
            // the end is the second, not the last, both formatted with ToShortDateString. A single
            // date gives the end 至今. Blank certification, course, location and institution values
            // are then retried through their label lookups.
            if (resume == null)
            {
                resume = new AnalyseRawResume();
            }
            resume.TraingInfo = new Dictionary<int, TrainingViewModel>();
            if (trainingParagraphs != null && trainingParagraphs.Count > 0)
            {
                int i = 0;
                foreach (var trainingParagraph in trainingParagraphs)
                {
                    TrainingViewModel training = new TrainingViewModel();
                    training.trainInfo = new RawTraining();
                    training.trainKey = new KeyTraining();
                    bool b7 = ParagraphHelper.SetPropertyValue(training.trainInfo, trainingParagraph);
                    bool b8 = ParagraphHelper.SetPropertyValue(training.trainKey, trainingParagraph);
                    if (b7 || b8)
                    {
                        #region 处理日期
                        var datePhraseList = ParagraphHelper.GetParagraphDatePhraseList(trainingParagraph);
                        if (datePhraseList != null && datePhraseList.Count > 0)
                        {
                            var dateList = datePhraseList.Select(item => DateTimeConverter.ParseDate(item.Content)).ToList();
                            if (datePhraseList != null && datePhraseList.Count > 0)
                            {
                                training.trainInfo.StartingDate = dateList[0].ToShortDateString();
                                training.trainInfo.EndingDate = dateList.Count > 1 ? dateList[1].ToShortDateString() : "至今";
                            }
                        }
                        #endregion

                        #region 处理获得证书
                        if (string.IsNullOrWhiteSpace(training.trainInfo.AchievedCertification))
                        {
                            // The label field name is spelled "KeyArchievedCertification" as the
                            // helper expects.
                            training.trainInfo.AchievedCertification = ParagraphHelper.GetFieldValueByKey(trainingParagraph, "AchievedCertification", "KeyArchievedCertification");
                        }
                        #endregion

                        #region 处理课程
                        if (string.IsNullOrWhiteSpace(training.trainInfo.Course))
                        {
                            training.trainInfo.Course = ParagraphHelper.GetFieldValueByKey(trainingParagraph, "Course", "KeyCourse");
                        }
                        #endregion

                        #region 处理地点
                        if (string.IsNullOrWhiteSpace(training.trainInfo.TrainingLocation))
                        {
                            training.trainInfo.TrainingLocation = ParagraphHelper.GetFieldValueByKey(trainingParagraph, "TrainingLocation", "KeyTrainingLocation");
                        }
                        #endregion

                        #region 处理培训机构
                        if (string.IsNullOrWhiteSpace(training.trainInfo.TrainingInstitution))
                        {
                            training.trainInfo.TrainingInstitution = ParagraphHelper.GetFieldValueByKey(trainingParagraph, "TrainingInstitution", "KeyTrainingInstitution");
                        }
                        #endregion

                        resume.TraingInfo.Add(i, training);
                        i++;
                    }
                }
            }
        }

        /// <summary>
        /// 设置项目经验
        /// </summary>
        /// <param name="resume">简历结果</param>
        /// <param name="projectParagraphs">项目经历段落</param>
        public static void SetProjectExperience(AnalyseRawResume resume, List<Paragraph> projectParagraphs)
        {
            // A project is kept only when ProjectName or JobDuty is non-blank, even if other
            // fields were set. Keys are consecutive over the kept entries.
            if (resume == null)
            {
                resume = new AnalyseRawResume();
            }
            resume.ProjectExperience = new Dictionary<int, ProjectExperienceViewModel>();
            if (projectParagraphs != null && projectParagraphs.Count > 0)
            {
                int ii = 0;
                foreach (var projectParagraph in projectParagraphs)
                {
                    ProjectExperienceViewModel project = new ProjectExperienceViewModel();
                    project.proExpInfo = new RawProjectExperience();
                    project.proExpKey = new KeyProjectExperience();
                    bool b9 = ParagraphHelper.SetPropertyValue(project.proExpInfo, projectParagraph);
                    bool b10 = ParagraphHelper.SetPropertyValue(project.proExpKey, projectParagraph);
                    if (b9 || b10)
                    {
                        if ((string.IsNullOrWhiteSpace(project.proExpInfo.ProjectName) ? 0 : 1)
                        + (string.IsNullOrWhiteSpace(project.proExpInfo.JobDuty) ? 0 : 1) > 0)
                        {
                            resume.ProjectExperience.Add(ii++, project);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 其他信息
        /// </summary>
        /// <param name="resume">简历结果</param>
        /// <param name="text">简历文本</param>
        public static void SetOtherInfo(AnalyseRawResume resume, Text text)
        {
            // Sets OtherInfo to the text value found for the "ResumeOtherInfo" field and leaves
            // the other sections untouched.
            if (resume == null)
            {
                resume = new AnalyseRawResume();
            }
            resume.OtherInfo = TextHelper.GetTextFieldValue(text, "ResumeOtherInfo");
        }

        #endregion

    }
}

/*
 * Builds an AnalyseRawResume from a Text whose lines are split into scored phrases, plus a list of
 * named Paragraph sections. GetResume is the entry point. It merges or collects paragraphs by
 * section name and fills each resume part in a fixed order through the Set* methods. Values are
 * picked from each phrase's field probabilities and from its line and phrase positions, with
 * ParagraphHelper and TextHelper doing the generic property filling. The static nameBoundary is
 * the only state shared between steps: SetPersonalInfomation runs first and its chosen name fixes
 * that boundary, and SetEducations then reads it to drop paragraphs. The overloads that take
 * PeakMatchRange lists and a threshold are a second extraction path: they read values by phrase
 * position instead of by paragraph.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.Common.Util;
using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.Common.ViewModel;
using Daldezo.ResumeParse.ResumeParser.Helper;
using Daldezo.ResumeParse.Common;
using System.Text.RegularExpressions;
using Daldezo.ResumeParse.ResumeParser.DataStructure;

namespace Daldezo.ResumeParse.ResumeParser
{
    /// <summary>
    /// 迭代构建 Resume 的类
    /// </summary>
    public class IterativeResumeBuilder
    {
        #region constructor
        /// <summary>
        /// Field names that mark a phrase as description text in the paragraph-based
        /// SetWorkExperiences, when one of them is among the phrase's first three field candidates.
        /// </summary>
        private static List<string> descriptionFieldKeyList = "Achievement,JobDescription,ProjectName,JobDuty,Description,SelfAssessment".Split(',').ToList<string>();
        /// <summary>
        /// Line index of the line that holds the chosen candidate name, or 0 when none was found.
        /// It is one static value for the whole class, reset at the start of every GetResume call
        /// and read by SetEducations and SetWorkExperiences to skip paragraphs that end at or
        /// before that line.
        /// </summary>
        private static int nameBoundary = 0;
        /// <summary>
        /// get resume from analyzed text
        /// </summary>
        /// <param name="text"></param>
        /// <param name="paragraphList"></param>
        /// <returns></returns>
        public static AnalyseRawResume GetResume(Text text, List<Paragraph> paragraphList)
        {
            // Callers get null, not an empty resume, when the text has no lines.
            if (text == null || text.Lines == null || text.Lines.Count <= 0)
            {
                return null;
            }

            AnalyseRawResume resume = new AnalyseRawResume();
            // Cleared first so a boundary found for an earlier resume cannot filter the paragraphs
            // of this one.
            nameBoundary = 0;

            #region init method
            // Returns every paragraph whose Name equals the key, ignoring case, as a possibly
            // empty list. Sections that may repeat, such as education or work entries, use this
            // list directly so that each paragraph becomes its own entry.
            Func<string, List<Paragraph>> FindParagraphFunc = (string paragraphKey) =>
            {
                return paragraphList.Where(item => item.Name.Equals(paragraphKey, StringComparison.OrdinalIgnoreCase)).ToList();
            };

            // Merges several paragraphs of one section into one. Name, Type and FieldList come
            // from the first paragraph, and the lines are appended in list order, skipping any
            // line whose Index was already added. For example, paragraphs with line indexes 3,4
            // and 4,5 give one paragraph with 3,4,5. A null or empty list gives null.
            Func<List<Paragraph>, Paragraph> ParagraphUniteFunc = (list) =>
            {
                if (list != null && list.Count > 0)
                {
                    Paragraph newParagraph = new Paragraph(list[0].Name, list[0].Type);
                    newParagraph.FieldList = list[0].FieldList;

                    newParagraph.Lines = new List<Line>();

                    foreach (Paragraph item in list)
                    {
                        foreach (Line line in item.Lines)
                        {
                            // Exists scans the lines gathered so far, so this duplicate check
                            // costs time proportional to the merged line count for each line
                            // added.
                            if (!newParagraph.Lines.Exists((l) => { return l.Index == line.Index; }))
                            {
                                newParagraph.Lines.Add(line);
                            }
                        }
                    }

                    return newParagraph;
                }

                return null;
            };

            // Finds then merges in one step. This is used for sections that produce a single
            // object on the resume.
            Func<string, Paragraph> FindAndUniteParagraph = (paragraphKey) =>
            {
                List<Paragraph> tempList = FindParagraphFunc(paragraphKey);

                return ParagraphUniteFunc(tempList);
            };
            #endregion

            #region 关键属性
            // Key phrases of the whole text go onto resume.Resume before any section is handled.
            SetParagraphKey(resume, text);
            #endregion

            Paragraph pr_piParagraph = FindAndUniteParagraph("PersonalInfomation");
            // When no personal information paragraph exists, this returns without creating
            // PersonalInfomation. The null checks below then skip the boundary search.
            SetPersonalInfomation(resume, pr_piParagraph, text);

            // PersonalInfomation is set only when pr_piParagraph had lines, so pr_piParagraph is
            // non-null inside this block.
            if (resume != null && resume.PersonalInfomation != null && resume.PersonalInfomation.BaseInfo != null && !string.IsNullOrWhiteSpace(resume.PersonalInfomation.BaseInfo.Name))
            {
                // Collects every line that has a phrase equal to the chosen name, ignoring case,
                // together with that line's index.
                var nameLineList = pr_piParagraph.Lines.Select(line => new { Phrase = line.Phreses.Find(p => p.Content.Equals(resume.PersonalInfomation.BaseInfo.Name, StringComparison.OrdinalIgnoreCase)), Index = line.Index }).Where(item => item.Phrase != null).ToList();
                if (nameLineList != null && nameLineList.Count > 0)
                {
                    if (nameLineList.Count == 1)
                    {
                        // A single occurrence fixes the boundary at its line.
                        nameBoundary = nameLineList[0].Index;
                    }
                    else
                    {
                        var genderLineList = pr_piParagraph.Lines.Select(line => new { Phrase = line.Phreses.Find(p => p.FieldName.Equals("Gender", StringComparison.OrdinalIgnoreCase)), Index = line.Index }).Where(item => item.Phrase != null).ToList();
                        if (genderLineList != null && genderLineList.Count > 0)
                        {
                            int genderIndex = genderLineList[0].Index;
                            nameBoundary = nameLineList.Select(item => new { Space = Math.Abs(item.Index - genderIndex), NameItem = item }).OrderBy(item => item.Space).First().NameItem.Index;
                        }
                        else
                        {
                            // Without a gender line, the first occurrence is used.
                            nameBoundary = nameLineList[0].Index;
                        }
                    }
                }
            }

            var educationParagraphs = FindParagraphFunc("Education");
            // Runs after personal information because it reads nameBoundary and the parsed date of
            // birth.
            SetEducations(resume, educationParagraphs);

            var workExperienceParagraphs = FindParagraphFunc("WorkExperience");
            // The paragraph-based work path used here does not read nameBoundary, but it does rely
            // on each paragraph being one entry.
            SetWorkExperiencesNew(resume, workExperienceParagraphs);

            Paragraph careerParagraph = FindAndUniteParagraph("CareerObjective");
            SetCareerObjective(resume, careerParagraph);

            Paragraph currentJobParagraph = FindAndUniteParagraph("CurrentJob");
            SetCurrentJob(resume, currentJobParagraph);

            // Additional information is read from the whole text. The self-assessment it finds is
            // then dropped on the next lines, so that value can come only from the SelfAssessment
            // section.
            SetAdditionalInformation(resume, text);

            if (resume.AdditionalInformation != null && resume.AdditionalInformation.AddInfo != null
                && resume.AdditionalInformation.AddInfo.SelfAssessment != null)
            {
                resume.AdditionalInformation.AddInfo.SelfAssessment = null;
            }

            Paragraph text_selfAssessmentParagraph = FindAndUniteParagraph("SelfAssessment");
            if (text_selfAssessmentParagraph != null && text_selfAssessmentParagraph.Lines != null
                && text_selfAssessmentParagraph.Lines.Count > 0)
            {
                StringBuilder builder = new StringBuilder();
                foreach (Line line in text_selfAssessmentParagraph.Lines)
                {
                    foreach (Phrase phrase in line.Phreses)
                    {
                        // A phrase is kept when SelfAssessment is among the first three keys of
                        // its FieldProbabilityDic, in the dictionary's enumeration order. Each
                        // kept phrase is followed by a newline.
                        if (phrase.FieldProbabilityDic.Keys.Take(3).ToList().Exists((key) =>
                        {
                            return key.Equals("SelfAssessment");
                        }))
                        {
                            builder.Append(phrase.Content + Environment.NewLine);
                        }
                    }
                }

                if (builder.Length > 0)
                {
                    // AddInfo exists here because SetAdditionalInformation(Text) always creates
                    // it. When no phrase qualifies, SelfAssessment stays null.
                    resume.AdditionalInformation.AddInfo.SelfAssessment = builder.ToString();
                }
            }

            // Other information is likewise taken from the whole text, not from a section.
            SetOtherInfomation(resume, text);

            var languageParagraphs = FindParagraphFunc("LanguageSkill");
            SetLanguageSkill(resume, languageParagraphs);

            var skillParagraphs = FindParagraphFunc("ITSkill");
            SetITSkill(resume, skillParagraphs);

            var certificationParagraphs = FindParagraphFunc("Certification");
            SetCertifications(resume, certificationParagraphs);

            var trainingParagraphs = FindParagraphFunc("TraingInfo");
            SetTraingInfo(resume, trainingParagraphs);

            var projectParagraphs = FindParagraphFunc("ProjectExperience");
            SetProjectExperience(resume, projectParagraphs);

            // ResumeOtherInfo is read from the whole text after all sections are filled.
            SetOtherInfo(resume, text);

            // Must run last: it reads both the parsed work experiences and the years of experience
            // from personal information.
            CalculateOtherInfo(resume);

            return resume;
        }
        #endregion


        #region General Set method
        /// <summary>
        /// Matches any run of digits. A date of birth without a digit is rejected with it.
        /// </summary>
        private static Regex BirthRegex = new Regex(@"\d+");
        /// <summary>
        /// Matches an ASCII-parenthesised span that contains 人. Because .* is greedy, it reaches
        /// from the first opening to the last closing parenthesis in the string.
        /// </summary>
        private static Regex regex1 = new Regex(@"\(.*人.*\)");
        /// <summary>
        /// Matches a square-bracketed span that contains 年, or a bracketed span that ends with 月.
        /// Like regex1 it is greedy and is used both to detect and to strip such annotations from
        /// company text.
        /// </summary>
        private static Regex regex2 = new Regex(@"(\[.*年.*\]|\[.*月\])");
        /// <summary>
        /// 设置各Paragraph的key
        /// </summary>
        /// <param name="resume"></param>
        /// <param name="text"></param>
        public static void SetParagraphKey(AnalyseRawResume resume, Text text)
        {
            if (resume == null) resume = new AnalyseRawResume();

            resume.Resume = new KeyResume();
            // Fills the KeyResume properties from every line of the text.
            TextHelper.SetPropertyValue(resume.Resume, text, 0);
        }

        /// <summary>
        /// 设置个人档案paragraph
        /// </summary>
        /// <param name="resume"></param>
        /// <param name="paragraph"></param>
        public static void SetPersonalInfomation(AnalyseRawResume resume, Paragraph paragraph, Text text)
        {
            // With no lines, the resume is left untouched, so PersonalInfomation keeps its
            // previous value, which is null on the GetResume path.
            if (paragraph == null || paragraph.Lines == null || paragraph.Lines.Count <= 0)
            {
                return;
            }

            if (resume == null) resume = new AnalyseRawResume();

            // Fresh objects replace any earlier personal information, so a second call discards
            // the first result.
            resume.PersonalInfomation = new BaseInfoViewModel();
            resume.PersonalInfomation.BaseInfo = new RawPersonalInformation();
            resume.PersonalInfomation.KeyBase = new KeytPersonalInformation();

            // Generic filling runs first. The special handling below then overwrites the fields it
            // recomputes: Name, Gender, Phone, Email and so on.
            ParagraphHelper.SetPropertyValue(resume.PersonalInfomation.BaseInfo, paragraph);
            ParagraphHelper.SetPropertyValue(resume.PersonalInfomation.KeyBase, paragraph);

            #region 特殊处理
            // Gender is read through its key label, KeyGender, instead of the generic pass.
            resume.PersonalInfomation.BaseInfo.Gender = ParagraphHelper.GetFieldValueByKey(paragraph, "Gender", "KeyGender");
            
            //因为姓名判断不准确，所以重新判断:对于不同位置的多个姓名相似的key phrase，取距离与性别最近的那个
            resume.PersonalInfomation.BaseInfo.Name = "";
            // Name candidates are read with a 0.8 threshold. One candidate alone does not enter
            // the block below and is resolved through the key lookup further down.
            List<Phrase> namePhraseList = ParagraphHelper.GetFieldPhraseList(paragraph, "Name", 0.8);
            if (namePhraseList != null && namePhraseList.Count > 1)//量少时用该方法，量多时用另一种方法（因为方法之间可以互补）
            {
                // With two or more candidates, the Name phrase closest to a Gender phrase is
                // preferred. If that yields nothing or blank text, the first candidate is used.
                Phrase genderPhrase = ParagraphHelper.GetFieldValueByCloserField(paragraph, "Name", "Gender");
                if (genderPhrase != null)
                {
                    resume.PersonalInfomation.BaseInfo.Name = genderPhrase.Content;
                }

                if (string.IsNullOrWhiteSpace(resume.PersonalInfomation.BaseInfo.Name))
                {
                    //从多个符合条件的姓名中，返回第一个
                    resume.PersonalInfomation.BaseInfo.Name = namePhraseList.First().Content;
                }
            }
            //当以上方法都不能返回值时，使用ParagraphHelper.SetPropertyValue返回的结果
            if (string.IsNullOrWhiteSpace(resume.PersonalInfomation.BaseInfo.Name))
            {
                // Last resort: the value linked to the PersonalInformationKeyName key.
                resume.PersonalInfomation.BaseInfo.Name = ParagraphHelper.GetFieldValueByKey(paragraph, "Name", "PersonalInformationKeyName");
            }

            //由于部分性别信息未能提取准确，在此修正。
            if (!string.IsNullOrEmpty(resume.PersonalInfomation.BaseInfo.Gender) && resume.PersonalInfomation.BaseInfo.Gender.Length > 1)
            {
                // Only values longer than one character are normalised. 男 is tested first, so a
                // value containing both characters becomes 男, and one containing neither is left
                // as is.
                if (resume.PersonalInfomation.BaseInfo.Gender.Contains("男"))
                {
                    resume.PersonalInfomation.BaseInfo.Gender = "男";
                }
                else if (resume.PersonalInfomation.BaseInfo.Gender.Contains("女"))
                {
                    resume.PersonalInfomation.BaseInfo.Gender = "女";
                }
            }

            {
                // A timing scope wraps both name checks below and is stopped after them.
                var timer1 = Garlavik.Diagnostics.Timing.Start("SetPersonalInfomationName");
                
                // First check: if the chosen name appears in the full text right after a label of
                // some other field, separated by a colon, it is that field's value, not a name,
                // and Name is cleared.
                if (!string.IsNullOrEmpty(resume.PersonalInfomation.BaseInfo.Name))
                {
                    // Compared ordinally and case-sensitively, unlike the case-insensitive search
                    // in GetResume. The query is lazy and runs again for Count and for the
                    // foreach.
                    var matchPhraseList = paragraph.Lines.SelectMany(line => line.Phreses.Where(phrase => phrase.Content.Equals(resume.PersonalInfomation.BaseInfo.Name, StringComparison.Ordinal)));

                    if (matchPhraseList != null && matchPhraseList.Count() > 0)
                    {
                        try
                        {
                            // Phrases of the whole text in order, so a match can be tested against
                            // the phrase just before it. Phrases are matched with ==.
                            var phraseList = text.ToPhraseList();
                            foreach (var phrase in matchPhraseList)
                            {
                                Phrase keyPhrase = null;
                                Phrase valuePhrase = null;
                                bool breakFlag = true;
                                // Starting at 1 gives every tested phrase a predecessor. The bound
                                // Count - 1 means the last phrase is never tested.
                                for (int i = 1; i < phraseList.Count - 1; i++)
                                {
                                    // The preceding phrase counts as a label when its FieldName
                                    // contains "Key".
                                    if (phraseList[i] == phrase && phraseList[i - 1].FieldName.Contains("Key"))
                                    {
                                        keyPhrase = phraseList[i - 1];
                                        // A preceding name label would confirm the name, so only
                                        // other labels lead to clearing.
                                        if (!keyPhrase.FieldName.Equals("PersonalInformationKeyName", StringComparison.Ordinal))
                                        {
                                            valuePhrase = phraseList[i];

                                            // Only labels and values shorter than 5 characters are
                                            // checked. Their text goes into the pattern as it
                                            // stands, so regex metacharacters in it act as pattern
                                            // syntax, and an invalid pattern throws into the catch
                                            // below.
                                            if (keyPhrase.Content.Length < 5 && valuePhrase.Content.Length < 5)
                                            {
                                                // The quantifier is passed as a format argument,
                                                // because literal braces in a format string would be
                                                // read as placeholders. For label K and value V this
                                                // gives K[\s\S]{0,3}(:|：)[\s\S]{0,3}V, which matches
                                                // text such as "K ：V" with up to three characters on
                                                // each side of an ASCII or full-width colon.
                                                var pattern = string.Format(@"{0}[\s\S]{1}(:|：)[\s\S]{1}{2}", keyPhrase.Content, "{0,3}", valuePhrase.Content);
                                                DateTime regexTime = DateTime.Now;
                                                Regex regex = new Regex(pattern);
                                                if ((DateTime.Now - regexTime).TotalMinutes >= 200)
                                                {
                                                    Garlavik.Logging.LoggerHelper.WriteInfomation(pattern + "\n\n\n" + text.Content);
                                                }
                                                if (regex.IsMatch(text.Content))
                                                {
                                                    // The candidate was another field's value, so Name
                                                    // is cleared and both loops stop.
                                                    resume.PersonalInfomation.BaseInfo.Name = null;
                                                    breakFlag = false;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                // breakFlag is false only after a match, and this carries the stop
                                // to the outer loop.
                                if (!breakFlag)
                                {
                                    break;
                                }
                            }
                        }
                        catch (Exception exc)
                        {
                            // Any exception is logged and swallowed. Name keeps whatever value it
                            // had when the exception was thrown.
                            Garlavik.Logging.LoggerHelper.WriteException(exc);
                        }
                    }
                }

                // Second check: any phrase labelled as the name key whose next phrase is joined to
                // it by a colon supplies Name. This runs after the first check, so it can restore
                // a Name the first check cleared.
                var keyNamePhraseList = paragraph.Lines.SelectMany(line => line.Phreses.Where(phrase => phrase.FieldName.Equals("PersonalInformationKeyName", StringComparison.Ordinal)));

                try
                {
                    if (keyNamePhraseList != null && keyNamePhraseList.Count() > 0)
                    {
                        var phraseList = text.ToPhraseList();
                        foreach (var phrase in keyNamePhraseList)
                        {
                            Phrase keyPhrase = null;
                            Phrase valuePhrase = null;

                            bool breakFlag = true;
                            // Each match needs a following phrase. The bound Count - 2 also leaves
                            // the second-to-last phrase untested as a label.
                            for (int i = 0; i < phraseList.Count - 2; i++)
                            {
                                if (phraseList[i] == phrase)
                                {
                                    keyPhrase = phraseList[i];
                                    // The value is simply the next phrase in text order, even if
                                    // it sits on the next line.
                                    valuePhrase = phraseList[i + 1];

                                    if (keyPhrase.Content.Length < 5 && valuePhrase.Content.Length < 5)
                                    {
                                        var pattern = string.Format(@"{0}[\s\S]{1}(:|：)[\s\S]{1}{2}", keyPhrase.Content, "{0,3}", valuePhrase.Content);
                                        DateTime regexTime = DateTime.Now;
                                        Regex regex = new Regex(pattern);
                                        if ((DateTime.Now - regexTime).TotalMinutes >= 200)
                                        {
                                            Garlavik.Logging.LoggerHelper.WriteInfomation(pattern + "\n\n\n" + text.Content);
                                        }
                                        if (regex.IsMatch(text.Content))
                                        {
                                            // The first label whose colon pattern matches wins,
                                            // and the scan stops.
                                            resume.PersonalInfomation.BaseInfo.Name = valuePhrase.Content;
                                            breakFlag = false;
                                            break;
                                        }
                                    }
                                }
                            }
                            if (!breakFlag)
                            {
                                break;
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    Garlavik.Logging.LoggerHelper.WriteException(exc);
                }

                // Closes the timing scope opened above.
                Garlavik.Diagnostics.Timing.Stop(timer1);
            }

            Phrase birthDatePhrase = null;
            // Birthday labels are read with the arguments 1 and 0.8. The most probable label is
            // then used to find the phrase whose Index is one less, which is the phrase just
            // before the label.
            List<Phrase> birthDatePhraseList = ParagraphHelper.GetTargetPhrases(paragraph, "KeyBirthday", 1, 0.8);
            if (birthDatePhraseList != null && birthDatePhraseList.Count > 0)
            {
                var resultPhrase = birthDatePhraseList.OrderByDescending(item => item.FieldProbability).First();
                if (resultPhrase != null)
                {
                    foreach (var line in paragraph.Lines)
                    {
                        foreach (var phrase in line.Phreses)
                        {
                            if (phrase.Index == resultPhrase.Index - 1)
                            {
                                birthDatePhrase = phrase;
                                break;
                            }
                        }
                    }

                    if (birthDatePhrase != null)
                    {
                        // That phrase is only kept as a sign that a valid date exists. DateOfBirth
                        // itself keeps the value from the generic pass, and only the fallback
                        // below writes it.
                        DateTime tempDate = DateTimeConverter.ParseDate(birthDatePhrase.Content);
                        // Rejects text that does not parse, which yields default(DateTime), and
                        // any year later than 15 years before the current year. With current year
                        // Y, a parsed year of Y-14 is rejected and Y-15 is kept.
                        if (tempDate == default(DateTime) || tempDate.Year > DateTime.Now.AddYears(-15).Year)
                        {
                            birthDatePhrase = null;
                        }
                    }
                }
            }
            // Fallback when no usable labelled date exists: among all date phrases of the
            // paragraph, keep those that parse with a year strictly before Y-15, and take the
            // earliest as the birth date. Unlike the check above, Y-15 itself is excluded here.
            if (birthDatePhrase == null)
            {
                var datePhraseList = ParagraphHelper.GetDatePhrases(paragraph);
                if (datePhraseList != null && datePhraseList.Count > 0)
                {
                    var dateList = datePhraseList.Select(item => new { Phrase = item, DateTime = DateTimeConverter.ParseDate(item.Content) }).ToList();
                    dateList = dateList.Where(item => item.DateTime != default(DateTime) && item.DateTime.Year < DateTime.Now.AddYears(-15).Year).ToList();
                    if (dateList != null && dateList.Count > 0)
                    {
                        birthDatePhrase = dateList.OrderBy(item => item.DateTime).First().Phrase;
                        resume.PersonalInfomation.BaseInfo.DateOfBirth = birthDatePhrase.Content;
                    }
                }
            }

            // DateOfBirth from either source is re-validated here.
            if (!string.IsNullOrEmpty(resume.PersonalInfomation.BaseInfo.DateOfBirth))
            {
                // A value with no digit, or shorter than 4 characters, is cleared. TryParse below
                // then fails on the null and nothing more happens.
                if(!BirthRegex.IsMatch(resume.PersonalInfomation.BaseInfo.DateOfBirth) || resume.PersonalInfomation.BaseInfo.DateOfBirth.Length < 4)
                {
                    resume.PersonalInfomation.BaseInfo.DateOfBirth = null;
                }
                DateTime birthDate;
                if (DateTime.TryParse(resume.PersonalInfomation.BaseInfo.DateOfBirth, out birthDate))
                {
                    // A date that parses and falls after 1 January of Y-16 is cleared. For
                    // example, with current year Y, a date in year Y-10 is cleared.
                    if (birthDate > new DateTime(DateTime.Now.Year - 16, 1, 1))
                    {
                        resume.PersonalInfomation.BaseInfo.DateOfBirth = null;
                    }
                }
            }

            Phrase phonePhrase = null;
            Phrase alterPhonePhrase = null;
            // Phone candidates come from the Phone field or the mobile_phone and phone tags, with
            // the arguments 1 and 0.3. They are then narrowed by position, and whatever is chosen
            // is still checked by ISPhone at the end.
            List<Phrase> phonePhraseList = ParagraphHelper.GetTargetPhrases(paragraph, "Phone", ("mobile_phone,phone".Split(',')), 1, 0.3, true);//有些局部性别key较模糊，但是其电话距离内容距离符合规则
            if (phonePhraseList != null && phonePhraseList.Count > 0)
            {
                // A single candidate is the phone; it is checked by ISPhone later.
                if (phonePhraseList.Count == 1)
                {
                    phonePhrase = phonePhraseList[0];
                    resume.PersonalInfomation.BaseInfo.Phone = phonePhrase.Content;
                }
                else
                {
                    // With several candidates, each is marked by whether any line within one line
                    // of it, above, on or below, holds a phrase tagged email. The query is lazy
                    // and is re-run by every Count call below.
                    var emailPhraseList = phonePhraseList.Select(item => new { exsitEmail = paragraph.Lines.Exists((line) => { return line.Index >= (item.LineIndex - 1) && line.Index <= (item.LineIndex + 1) && line.Phreses.Exists(p => p.Tags.Contains("email")); }), Phrase = item });

                    if (emailPhraseList != null && emailPhraseList.Count() > 0)
                    {
                        emailPhraseList = emailPhraseList.Where(item => item.exsitEmail && item.Phrase != null);

                        if (emailPhraseList != null && emailPhraseList.Count() > 0)
                        {
                            // Among candidates near an email, the earliest by phrase Index becomes
                            // the phone. If none is near an email, phonePhrase stays null and the
                            // key-based fallback below decides.
                            emailPhraseList = emailPhraseList.OrderBy(item => item.Phrase.Index);
                            phonePhrase = emailPhraseList.ToList()[0].Phrase;
                        }
                    }

                    if (phonePhrase != null)
                    {
                        resume.PersonalInfomation.BaseInfo.Phone = phonePhrase.Content;

                        // Alternate phone: the first candidate within one line of the chosen
                        // phone. This may be the chosen phone itself; that case is blanked a few
                        // lines below.
                        alterPhonePhrase = phonePhraseList.FirstOrDefault(item => Math.Abs(item.LineIndex - phonePhrase.LineIndex) <= 1);

                        if (alterPhonePhrase != null)
                        {
                            resume.PersonalInfomation.BaseInfo.AlternativePhone = alterPhonePhrase.Content;
                        }
                    }
                }
            }

            #region 若手机号不可信，则改变获取手机号方式
            if (string.IsNullOrWhiteSpace(resume.PersonalInfomation.BaseInfo.Phone))
            {
                // Used whenever the steps above left Phone blank, including when several
                // candidates existed but none was near an email.
                resume.PersonalInfomation.BaseInfo.Phone = ParagraphHelper.GetFieldValueByKey(paragraph, "Phone", "KeyPhone");
            }
            #endregion

            // An alternate equal to the main phone, ignoring case, carries no extra information
            // and is blanked.
            if (!string.IsNullOrWhiteSpace(resume.PersonalInfomation.BaseInfo.AlternativePhone) && resume.PersonalInfomation.BaseInfo.AlternativePhone.Equals(resume.PersonalInfomation.BaseInfo.Phone, StringComparison.OrdinalIgnoreCase))
            {
                resume.PersonalInfomation.BaseInfo.AlternativePhone = "";
            }

            // Email comes from its key label first. Only when that is blank are phrases tagged
            // email used: one phrase is taken as is, and with several, the Email phrase closest to
            // a Phone phrase is used. If that finds none, Email stays blank.
            resume.PersonalInfomation.BaseInfo.Email = ParagraphHelper.GetFieldValueByKey(paragraph, "Email", "KeyEmail");
            if (string.IsNullOrWhiteSpace(resume.PersonalInfomation.BaseInfo.Email))
            {
                List<Phrase> emailPhraseList = ParagraphHelper.GetTargetPhrasesFromTags(paragraph, "email", true);
                if (emailPhraseList != null && emailPhraseList.Count > 0)
                {
                    if (emailPhraseList.Count == 1)
                    {
                        resume.PersonalInfomation.BaseInfo.Email = emailPhraseList[0].Content;
                    }
                    else if (emailPhraseList.Count > 1)
                    {
                        Phrase closerEmailPhrase = ParagraphHelper.GetFieldValueByCloserField(paragraph, "Email", "Phone");
                        if (closerEmailPhrase != null)
                        {
                            resume.PersonalInfomation.BaseInfo.Email = closerEmailPhrase.Content;
                        }
                    }
                }
            }

            // These three fields come only from their key labels, overwriting the generic pass.
            resume.PersonalInfomation.BaseInfo.MaritalStatus = ParagraphHelper.GetFieldValueByKey(paragraph, "MaritalStatus", "KeyMaritalStatus");
            resume.PersonalInfomation.BaseInfo.Height = ParagraphHelper.GetFieldValueByKey(paragraph, "Height", "KeyHeight");
            resume.PersonalInfomation.BaseInfo.Age = ParagraphHelper.GetFieldValueByKey(paragraph, "Age", "KeyAge");

            // HuKou and Address candidates are read with the arguments 3 and 0.0. Candidates whose
            // text appears in both lists, ignoring case, are kept as possible addresses.
            List<Phrase> tempHuKouPhraseList = ParagraphHelper.GetFieldPhraseList(paragraph, "HuKou", 3, 0.0);
            List<Phrase> tempAddressPhraseList = ParagraphHelper.GetFieldPhraseList(paragraph, "Address", 3, 0.0);
            List<Phrase> validAddressPhraseList = new List<Phrase>();
            if (tempHuKouPhraseList != null)
            {
                validAddressPhraseList = tempHuKouPhraseList.Where((item) =>
                {
                    return tempAddressPhraseList != null && tempAddressPhraseList.Exists((p) =>
                    {
                        return p.Content.Equals(item.Content, StringComparison.OrdinalIgnoreCase);
                    });
                }).ToList<Phrase>();
            }
            // HuKou is read through its own helper, with the key name KeyHoKou as written. An
            // empty result becomes null.
            if (!string.IsNullOrEmpty(ParagraphHelper.GetPersonalInfomationFieldValueByKey(paragraph, "HuKou", "KeyHoKou")))
            {
                resume.PersonalInfomation.BaseInfo.HuKou = ParagraphHelper.GetPersonalInfomationFieldValueByKey(paragraph, "HuKou", "KeyHoKou");
            }
            else
            {
                resume.PersonalInfomation.BaseInfo.HuKou = null;
            }
            // Address order: the key label first. Then the first shared HuKou/Address candidate
            // whose text differs from HuKou. Then the Location field.
            resume.PersonalInfomation.BaseInfo.Address = ParagraphHelper.GetFieldValueByKey(paragraph, "Address", "KeyAddress");
            if (string.IsNullOrWhiteSpace(resume.PersonalInfomation.BaseInfo.Address) && validAddressPhraseList != null && validAddressPhraseList.Count > 0)
            {
                Phrase currentAddress = validAddressPhraseList.FirstOrDefault((item) =>
                {
                    // When HuKou is null, string.Equals with a null argument returns false, so the
                    // first shared candidate is taken.
                    return !item.Content.Equals(resume.PersonalInfomation.BaseInfo.HuKou, StringComparison.OrdinalIgnoreCase);
                });
                if (currentAddress != null)
                {
                    resume.PersonalInfomation.BaseInfo.Address = currentAddress.Content;
                }
            }
            if (string.IsNullOrWhiteSpace(resume.PersonalInfomation.BaseInfo.Address))
            {
                resume.PersonalInfomation.BaseInfo.Address = ParagraphHelper.GetTextFieldValue(paragraph, "Location", false);
            }

            resume.PersonalInfomation.BaseInfo.YearsOfWorkExperience = ParagraphHelper.GetFieldValueByKey(paragraph, "YearsOfWorkExperience", "KeyYearsOfWorkExperience");

            //若周岁==工龄，认为工龄不可信
            if (string.Equals(resume.PersonalInfomation.BaseInfo.Age, resume.PersonalInfomation.BaseInfo.YearsOfWorkExperience))
            {
                // When age and years of work experience are the same string, the years value is
                // treated as a misread age and blanked. Two nulls also compare equal and become an
                // empty string. CalculateOtherInfo treats that the same as null and derives the
                // years from work dates.
                resume.PersonalInfomation.BaseInfo.YearsOfWorkExperience = string.Empty;
            }
            #endregion

            #region 清理不是固定格式的数据，反正公司数据被污染
            // Final format checks: a non-blank value that fails its RegexHelper test is blanked.
            // IDNumber and Postcode are not recomputed above, so only the generic pass sets them.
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
        #endregion

        #region Set Career Objective
        /// <summary>
        /// 基于tag的方法，有冗余信息干扰，未用
        /// </summary>
        /// <param name="resume"></param>
        /// <param name="paragraph"></param>
        internal static void SetCareerObjective(AnalyseRawResume resume, PeakMatchRange range, List<Phrase> phraseList, string paragraphName, double threshHold)
        {
            //先判断该范围是否应区域后半部内容（避免出现因contact me等时区域判断出现偏差，反之，timepeak效果较差）
            for (int i = range.MinIndex; i <= range.MaxIndex; i++)
            {
                // Each phrase in the inclusive range MinIndex..MaxIndex is passed to
                // GetParagraphFieldProbability before the SubFieldProbabilityDic lookups below.
                // The call's return value is not kept.
                ResumeBuilderHelper.GetParagraphFieldProbability(phraseList[i], paragraphName);
            }

            // Extraction happens only when more than half of the range's phrases form label/value
            // pairs by their top sub-field.
            if (IsKeyValuePattern(range, phraseList, true))
            {
                // resume.CareerObjective must already exist: only its CareerInfo is replaced here.
                resume.CareerObjective.CareerInfo = new RawCareerIntension();

                // The upper bound is exclusive. A label at MaxIndex would have no value after it
                // inside the range.
                for (int i = range.MinIndex; i < range.MaxIndex; i++)
                {
                    string fieldName = phraseList[i].SubFieldProbabilityDic.First().Key;
                    // Every label except the section heading KeyCareerObjective is tried as a
                    // career field label.
                    if (fieldName.StartsWith("Key") && !fieldName.Equals("KeyCareerObjective", StringComparison.Ordinal))
                    {
                        GetCareerObjectiveKeyMappedValue(resume, i, range, phraseList, true);
                    }
                }
            }
        }

        /// <summary>
        /// 基于内容的方法，需首先判断该区域是否是节的后半部分
        /// </summary>
        /// <param name="resume"></param>
        /// <param name="range"></param>
        /// <param name="phraseList"></param>
        /// <param name="paragraphName"></param>
        /// <param name="threshHold"></param>
        internal static void FindCareerObjective(AnalyseRawResume resume, PeakMatchRange range, List<Phrase> phraseList, string paragraphName, double threshHold)
        {
            // Ranges already classed as CareerObjective are skipped: this method looks for career
            // fields inside other sections.
            if (range.ParagraphName.Equals("CareerObjective", StringComparison.Ordinal))
            {
                return;
            }

            // Here an absolute count of at least 3 labels or matched values is needed, not a
            // ratio. For example, KeyDesiredSalary, Salary and KeyDesiredLocation make 3 and pass.
            if (GetCareerObjectiveKeyValuePatternCount(range, phraseList, false) >= 3)
            {
                resume.CareerObjective.CareerInfo = new RawCareerIntension();

                for (int i = range.MinIndex; i < range.MaxIndex; i++)
                {
                    // Uses the top field of FieldProbabilityDic rather than the sub-field
                    // dictionary.
                    string fieldName = phraseList[i].FieldProbabilityDic.First().Key;
                    if (fieldName.StartsWith("Key") && !fieldName.Equals("KeyCareerObjective", StringComparison.Ordinal))
                    {
                        GetCareerObjectiveKeyMappedValue(resume, i, range, phraseList, false);
                    }
                }
            }
        }

        /// <summary>
        /// Tries each career label in a fixed order and stops at the first that yields a non-empty
        /// value. Each label phrase fills at most one field, and a later phrase with the same label
        /// overwrites the earlier value.
        /// </summary>
        private static void GetCareerObjectiveKeyMappedValue(AnalyseRawResume resume, int keyPhraseIndex, PeakMatchRange range, List<Phrase> phraseList, bool bySubField)
        {
            string keyDesiredIndustryPart = GetKeyMappedValue("KeyDesiredIndustry", keyPhraseIndex, range, phraseList, bySubField);
            if (!string.IsNullOrEmpty(keyDesiredIndustryPart))
            {
                resume.CareerObjective.CareerInfo.Industry = keyDesiredIndustryPart;
                return;
            }

            string keyDesiredLocationPart = GetKeyMappedValue("KeyDesiredLocation", keyPhraseIndex, range, phraseList, bySubField);
            if (!string.IsNullOrEmpty(keyDesiredLocationPart))
            {
                resume.CareerObjective.CareerInfo.Location = keyDesiredLocationPart;
                return;
            }

            string keyDesiredPositionPart = GetKeyMappedValue("KeyDesiredPosition", keyPhraseIndex, range, phraseList, bySubField);
            if (!string.IsNullOrEmpty(keyDesiredPositionPart))
            {
                resume.CareerObjective.CareerInfo.Position = keyDesiredPositionPart;
                return;
            }

            string keyDesiredSalaryPart = GetKeyMappedValue("KeyDesiredSalary", keyPhraseIndex, range, phraseList, bySubField);
            if (!string.IsNullOrEmpty(keyDesiredSalaryPart))
            {
                resume.CareerObjective.CareerInfo.DesiredSalary = keyDesiredSalaryPart;
                return;
            }

            string keyDesiredTypeOfEmploymentPart = GetKeyMappedValue("KeyDesiredTypeOfEmployment", keyPhraseIndex, range, phraseList, bySubField);
            if (!string.IsNullOrEmpty(keyDesiredTypeOfEmploymentPart))
            {
                resume.CareerObjective.CareerInfo.TypeOfEmployment = keyDesiredTypeOfEmploymentPart;
                return;
            }

            string keyDesiredSalaryCurrencyPart = GetKeyMappedValue("KeyDesiredSalaryCurrency", keyPhraseIndex, range, phraseList, bySubField);
            if (!string.IsNullOrEmpty(keyDesiredSalaryCurrencyPart))
            {
                resume.CareerObjective.CareerInfo.DesiredSalaryCurrency = keyDesiredSalaryCurrencyPart;
                return;
            }

            string keyDesiredAvailabilityPart = GetKeyMappedValue("KeyDesiredAvailability", keyPhraseIndex, range, phraseList, bySubField);
            if (!string.IsNullOrEmpty(keyDesiredAvailabilityPart))
            {
                resume.CareerObjective.CareerInfo.Availability = keyDesiredAvailabilityPart;
                return;
            }
        }

        private static string GetKeyMappedValue(string keyName, int keyPhraseIndex, PeakMatchRange range, List<Phrase> phraseList, bool bySubField)
        {
            // Only acts when the phrase's top field, or top sub-field, is exactly keyName.
            // Otherwise it returns null so the caller tries the next label.
            if ((bySubField ? phraseList[keyPhraseIndex].SubFieldProbabilityDic.First().Key : phraseList[keyPhraseIndex].FieldProbabilityDic.First().Key).Equals(keyName, StringComparison.Ordinal ))
            {
                List<Phrase> resultPhraseList = new List<Phrase>();
                // Collects the phrases after the label up to MaxIndex inclusive. It stops at the
                // first phrase whose top field contains "Key" or that is on a different line.
                for (int i = keyPhraseIndex + 1; i <= range.MaxIndex; i++)
                {
                    if ((bySubField ? phraseList[i].SubFieldProbabilityDic.First().Key : phraseList[i].FieldProbabilityDic.First().Key).Contains("Key") || phraseList[i].LineIndex != phraseList[keyPhraseIndex].LineIndex)
                    {
                        break;
                    }

                    resultPhraseList.Add(phraseList[i]);
                }

                // Values are joined with "/". For example, label KeyDesiredLocation followed on
                // its line by A and B, then a phrase on the next line, gives "A/B". A label with
                // nothing after it gives an empty string, so the caller moves on to the next
                // label.
                return string.Join("/", resultPhraseList.Select(item => item.Content));
            }

            return null;
        }

        /// <summary>
        /// Counts every label and every value phrase whose field matches the most recent label,
        /// then compares the count with the number of phrases in the inclusive range. Phrases in
        /// between do not reset the last label.
        /// </summary>
        private static bool IsKeyValuePattern(PeakMatchRange range, List<Phrase> phraseList, bool bySubField)
        {
            string lastKey = string.Empty;
            int actualMatchCount = 0;
            for (int i = range.MinIndex; i <= range.MaxIndex; i++)
            {
                Phrase phrase = phraseList[i];

                string fieldName = bySubField ? phrase.SubFieldProbabilityDic.First().Key : phrase.FieldProbabilityDic.First().Key;
                {
                    if (fieldName.StartsWith("Key"))
                    {
                        lastKey = fieldName;
                        actualMatchCount++;
                    }
                    else if (lastKey.Equals("KeyDesiredIndustry", StringComparison.Ordinal) && fieldName.Equals("Industry", StringComparison.Ordinal))
                    {
                        actualMatchCount++;
                    }
                    else if (lastKey.Equals("KeyDesiredLocation", StringComparison.Ordinal))
                    {
                        if (fieldName.Equals("Location", StringComparison.Ordinal) || fieldName.Equals("Address", StringComparison.Ordinal))
                        {
                            actualMatchCount++;
                            continue;
                        }
                    }
                    else if (lastKey.Equals("KeyDesiredPosition", StringComparison.Ordinal) && fieldName.Equals("JobTitle", StringComparison.Ordinal))
                    {
                        actualMatchCount++;
                    }
                    else if (lastKey.Equals("KeyDesiredSalary", StringComparison.Ordinal) && fieldName.Equals("Salary", StringComparison.Ordinal))
                    {
                        actualMatchCount++;
                    }
                    else if (lastKey.Equals("KeyDesiredTypeOfEmployment", StringComparison.Ordinal) && fieldName.Equals("TypeOfEmployment", StringComparison.Ordinal))
                    {
                        actualMatchCount++;
                    }
                    else if (lastKey.Equals("KeyDesiredSalaryCurrency", StringComparison.Ordinal) && fieldName.Equals("Currency", StringComparison.Ordinal))
                    {
                        actualMatchCount++;
                    }
                    else if (lastKey.Equals("KeyDesiredAvailability", StringComparison.Ordinal) && fieldName.Equals("Availability", StringComparison.Ordinal))
                    {
                        actualMatchCount++;
                    }
                }
            }

            // More than half must match. For example, a 6-phrase range of KeyDesiredSalary,
            // Salary, KeyDesiredLocation, Address and two unrelated phrases gives 4/6 ≈ 0.67,
            // which is true. With 3/6 = 0.5, the result is false.
            return (double)actualMatchCount / (range.MaxIndex - range.MinIndex + 1) > 0.5;
        }

        /// <summary>
        /// Same counting as IsKeyValuePattern, but returns the raw count instead of the ratio.
        /// </summary>
        private static int GetCareerObjectiveKeyValuePatternCount(PeakMatchRange range, List<Phrase> phraseList, bool bySubField)
        {
            string lastKey = string.Empty;
            int actualMatchCount = 0;
            for (int i = range.MinIndex; i <= range.MaxIndex; i++)
            {
                Phrase phrase = phraseList[i];

                string fieldName = bySubField ? phrase.SubFieldProbabilityDic.First().Key : phrase.FieldProbabilityDic.First().Key;
                {
                    if (fieldName.StartsWith("Key"))
                    {
                        lastKey = fieldName;
                        actualMatchCount++;
                    }
                    else if (lastKey.Equals("KeyDesiredIndustry", StringComparison.Ordinal) && fieldName.Equals("Industry", StringComparison.Ordinal))
                    {
                        actualMatchCount++;
                    }
                    else if (lastKey.Equals("KeyDesiredLocation", StringComparison.Ordinal))
                    {
                        if (fieldName.Equals("Location", StringComparison.Ordinal) || fieldName.Equals("Address", StringComparison.Ordinal))
                        {
                            actualMatchCount++;
                            continue;
                        }
                    }
                    else if (lastKey.Equals("KeyDesiredPosition", StringComparison.Ordinal) && fieldName.Equals("JobTitle", StringComparison.Ordinal))
                    {
                        actualMatchCount++;
                    }
                    else if (lastKey.Equals("KeyDesiredSalary", StringComparison.Ordinal) && fieldName.Equals("Salary", StringComparison.Ordinal))
                    {
                        actualMatchCount++;
                    }
                    else if (lastKey.Equals("KeyDesiredTypeOfEmployment", StringComparison.Ordinal) && fieldName.Equals("TypeOfEmployment", StringComparison.Ordinal))
                    {
                        actualMatchCount++;
                    }
                    else if (lastKey.Equals("KeyDesiredSalaryCurrency", StringComparison.Ordinal) && fieldName.Equals("Currency", StringComparison.Ordinal))
                    {
                        actualMatchCount++;
                    }
                    else if (lastKey.Equals("KeyDesiredAvailability", StringComparison.Ordinal) && fieldName.Equals("Availability", StringComparison.Ordinal))
                    {
                        actualMatchCount++;
                    }
                }
            }

            return actualMatchCount;
        }
        #endregion

        #region Set Education
        /// <summary>
        /// Range-based education extraction. Each range first computes its field-to-phrase map and
        /// its best group. Only ranges whose Integrity is at least 1 are used.
        /// </summary>
        internal static void SetEducations(AnalyseRawResume resume, List<PeakMatchRange> rangeList, List<Phrase> phraseList, double threshHold)
        {
            if (rangeList == null || rangeList.Count == 0) return;

            if (resume == null) resume = new AnalyseRawResume();

            // The dictionary is replaced only when rangeList has entries. An empty list returns
            // earlier and keeps the previous educations.
            resume.Educations = new Dictionary<int, EduInfoViewModel>();
            int i = 0;
            foreach (var range in rangeList)
            {
                // The order matters: CalculatePhraseFieldMap must run before CalculateMaxMapGroup
                // and before FieldPhraseMap is read below.
                range.CalculatePhraseFieldMap(phraseList);
                range.CalculateMaxMapGroup(phraseList);

                if (range.Integrity >= 1)
                {
                    EduInfoViewModel edu = new EduInfoViewModel();
                    edu.EduInfo = new RawEducation();
                    edu.KeyEduInfo = new KeyEducation();

                    // FieldPhraseMap entries pair a position in phraseList (Key) with a score
                    // (Value). The position is used to fetch the phrase text.
                    foreach (var field in range.FieldPhraseMap.Keys)
                    {
                        if (string.Equals("Date", field, StringComparison.OrdinalIgnoreCase))
                        {
                            // Dates strictly above the threshold are sorted by phrase position.
                            // The earliest becomes the start date. From the rest, the
                            // highest-scoring date becomes the end date. If no date passes,
                            // neither date is set.
                            var dateList = range.FieldPhraseMap[field].Where(p => p.Value > threshHold).OrderBy(p => p.Key);
                            if (dateList.Any() && dateList.First().Value >= threshHold)
                            {
                                edu.EduInfo.StartingDate = phraseList[dateList.First().Key].Content;
                            }
                            if (dateList.Count() > 1)
                            {
                                dateList = dateList.Skip(1).OrderByDescending(p => p.Value);
                                if (dateList.Count() > 0)
                                {
                                    if (dateList.First().Value >= threshHold)
                                    {
                                        edu.EduInfo.EndingDate = phraseList[dateList.First().Key].Content;
                                    }
                                }
                            }
                        }
                        else if (string.Equals("School", field, StringComparison.OrdinalIgnoreCase))
                        {
                            // For single-valued fields, the map's first entry, in its enumeration
                            // order, is used if its score reaches the threshold.
                            if (range.FieldPhraseMap[field].First().Value >= threshHold)
                            { 
                                edu.EduInfo.School = phraseList[range.FieldPhraseMap[field].First().Key].Content;
                            }
                        }
                        else if (string.Equals("Major", field, StringComparison.OrdinalIgnoreCase))
                        {
                            if (range.FieldPhraseMap[field].First().Value >= threshHold)
                            {
                                edu.EduInfo.Major = phraseList[range.FieldPhraseMap[field].First().Key].Content;
                            }
                        }
                        else if (string.Equals("Degree", field, StringComparison.OrdinalIgnoreCase))
                        {
                            if (range.FieldPhraseMap[field].First().Value >= threshHold)
                            {
                                edu.EduInfo.Degree = phraseList[range.FieldPhraseMap[field].First().Key].Content;
                            }
                        }
                    }

                    // Only school, major or degree make an entry worth keeping. Dates alone do
                    // not, and the keys stay consecutive from 0.
                    if (edu.EduInfo.School != null || edu.EduInfo.Major != null || edu.EduInfo.Degree != null)
                    {
                        resume.Educations.Add(i++, edu);
                    }
                }
            }
        }

        /// <summary>
        /// 按值与规则匹配的方法，已弃用
        /// </summary>
        /// <param name="rangeList"></param>
        /// <param name="phraseList"></param>
        private static void FindEducationPattern(List<PeakMatchRange> rangeList, List<Phrase> phraseList)
        {
            List<string> fieldList = new List<string>() { "Date", "Date", "School", "Major", "Degree" };
            HashSet<string> ignoreSet = new HashSet<string>() { "KeyDate" };
        }

        private static List<List<string>> FindRangePatterns(PeakMatchRange range, List<Phrase> phraseList, List<string> fieldList, HashSet<string> ignoreSet)
        {
            return null;
        }
        #endregion

        #region Set Education
        /// <summary>
        /// Paragraph-based education extraction, the one GetResume uses. Each paragraph becomes at
        /// most one entry, keyed 0, 1, 2 and so on in paragraph order.
        /// </summary>
        public static void SetEducations(AnalyseRawResume resume, List<Paragraph> eduInfoParagraphs)
        {
            if (resume == null) resume = new AnalyseRawResume();

            resume.Educations = new Dictionary<int, EduInfoViewModel>();
            if (eduInfoParagraphs != null && eduInfoParagraphs.Count > 0)
            {
                int i = 0;
                foreach (var eduInfoParagraph in eduInfoParagraphs)
                {
                    if (nameBoundary <= 0 || eduInfoParagraph.Lines.Last().Index > nameBoundary || eduInfoParagraphs[eduInfoParagraphs.Count - 1].Lines.Last().Index <= nameBoundary)
                    {

                        // A paragraph holding a career objective, current work or highest
                        // education label at probability 0.9 is skipped entirely, whatever else it
                        // contains.
                        List<Phrase> careerObjectivePhraseList = ParagraphHelper.GetTargetPhrases(eduInfoParagraph, "KeyCareerObjective", "career_objective".Split(','), 1, 0.9, true);
                        List<Phrase> workInfosPhraseList = ParagraphHelper.GetTargetPhrases(eduInfoParagraph, "KeyCurrentWorkInfo", "currently_work".Split(','), 1, 0.9, true);
                        List<Phrase> highestEduPhraseList = ParagraphHelper.GetTargetPhrases(eduInfoParagraph, "KeyHighestEducation", "tiptop_edu".Split(','), 1, 0.9, true);
                        if (careerObjectivePhraseList == null || careerObjectivePhraseList.Count <= 0)
                        {
                            if (workInfosPhraseList == null || workInfosPhraseList.Count <= 0)
                            {
                                if (highestEduPhraseList == null || highestEduPhraseList.Count <= 0)
                                {

                                    EduInfoViewModel tempEdu = new EduInfoViewModel();
                                    tempEdu.EduInfo = new RawEducation();
                                    tempEdu.KeyEduInfo = new KeyEducation();
                                    // The single | makes both fills run. The paragraph goes on if
                                    // either filled a property.
                                    bool setEduInfoSuccess = ParagraphHelper.SetPropertyValue(tempEdu.EduInfo, eduInfoParagraph);
                                    bool setEduKeySuccess = ParagraphHelper.SetPropertyValue(tempEdu.KeyEduInfo, eduInfoParagraph);

                                    if (setEduInfoSuccess | setEduKeySuccess)
                                    {

                                        // School candidates from the School field or the
                                        // university tag, with the arguments 2 and 0.2. They are
                                        // used below to pick dates, and then as the school itself.
                                        List<Phrase> schoolPhraseList = ParagraphHelper.GetTargetPhrases(eduInfoParagraph, "School", "university".Split(','), 2, 0.2, true);

                                        //时间

                                        List<Phrase> datePhraseList = ParagraphHelper.GetParagraphDatePhraseList(eduInfoParagraph);
                                        // The two date phrases chosen below start as null. Fields
                                        // whose date is not found are set to empty strings.
                                        Phrase beginDatePhrase = null;
                                        Phrase endDatePhrase = null;

                                        if (datePhraseList != null && datePhraseList.Count > 0)
                                        {
                                            var educationDateList = datePhraseList.Select((item) => new { DateTime = DateTimeConverter.ParseDate(item.Content), Phrase = item }).ToList();
                                            if (educationDateList != null && educationDateList.Count > 0)
                                            {
                                                // Dates that do not parse, or fall before 1978, are
                                                // dropped. Dates not after a parsable date of birth
                                                // are dropped too, which is why personal information
                                                // must be set first.
                                                educationDateList = educationDateList.Where((item) => { return item.DateTime != default(DateTime) && item.DateTime.Year >= 1978; }).ToList();
                                                if (educationDateList != null && educationDateList.Count > 0)
                                                {
                                                    if (resume.PersonalInfomation != null && resume.PersonalInfomation.BaseInfo != null && !string.IsNullOrWhiteSpace(resume.PersonalInfomation.BaseInfo.DateOfBirth))
                                                    {
                                                        DateTime birthDate;
                                                        if (DateTime.TryParse(resume.PersonalInfomation.BaseInfo.DateOfBirth, out birthDate))
                                                        {
                                                            educationDateList = educationDateList.Where((item) => { return item.DateTime > birthDate; }).ToList();
                                                        }
                                                    }
                                                }
                                            }

                                            if (educationDateList != null && educationDateList.Count > 0)
                                            {
                                                // Dates are sorted by value. One date gives only a
                                                // start. Two dates give start and end. Three or more
                                                // are narrowed by position next.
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
                                                    // With three or more dates, those on the same line
                                                    // as a school candidate are preferred. Two or more
                                                    // such dates give the earliest two.
                                                    var newEducationDateList = educationDateList.Where((item) => schoolPhraseList.Exists(p => p.LineIndex == item.Phrase.LineIndex)).ToList();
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
                                                            // With only one date on a school line, a date whose
                                                            // phrase sits right next to it, at Index ±1,
                                                            // completes the pair, ordered by value. For example,
                                                            // a school-line date at Index 12 and a later date at
                                                            // Index 13 give start 12 and end 13. If the two
                                                            // dates are equal, both fields take the neighbouring
                                                            // phrase.
                                                            var probablyResult = educationDateList.Find((item) => Math.Abs(item.Phrase.Index - newEducationDateList[0].Phrase.Index) == 1);
                                                            if (probablyResult != null)
                                                            {
                                                                beginDatePhrase = probablyResult.DateTime > newEducationDateList[0].DateTime ? newEducationDateList[0].Phrase : probablyResult.Phrase;
                                                                endDatePhrase = probablyResult.DateTime < newEducationDateList[0].DateTime ? newEducationDateList[0].Phrase : probablyResult.Phrase;
                                                            }
                                                            else
                                                            {
                                                                // No neighbour means only the start date is known.
                                                                beginDatePhrase = newEducationDateList[0].Phrase;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        //过滤出位置相邻的时间
                                                        newEducationDateList = educationDateList.Where((item) => educationDateList.Exists((p) => Math.Abs(p.Phrase.Index - item.Phrase.Index) == 1)).ToList();
                                                        // With no date on a school line, only dates with
                                                        // another date right next to them are kept.
                                                        // Neighbouring is mutual, so a non-empty list here
                                                        // holds at least two dates. The earliest two become
                                                        // start and end.
                                                        if (newEducationDateList != null && newEducationDateList.Count > 0)
                                                        {
                                                            newEducationDateList = newEducationDateList.OrderBy((item) => { return item.DateTime; }).ToList();

                                                            beginDatePhrase = newEducationDateList[0].Phrase;
                                                            endDatePhrase = newEducationDateList[1].Phrase;
                                                        }
                                                    }
                                                    // If nothing above chose a start, the earliest date
                                                    // overall is used.
                                                    if (beginDatePhrase == null)
                                                    {
                                                        beginDatePhrase = educationDateList[0].Phrase;
                                                    }
                                                }
                                            }
                                        }

                                        tempEdu.EduInfo.StartingDate = beginDatePhrase == null ? "" : beginDatePhrase.Content;
                                        tempEdu.EduInfo.EndingDate = endDatePhrase == null ? "" : endDatePhrase.Content;


                                        //学校Phrase
                                        Phrase schoolPhrase = null;

                                        // School choice: sorted by phrase Index. One candidate is
                                        // used directly. With several, the one on the start date's
                                        // line is preferred, then the one nearest to the start
                                        // date by Index, then the first.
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
                                                    schoolPhrase = schoolPhraseList.Find((item) => { return item.LineIndex == beginDatePhrase.LineIndex; });
                                                }

                                                if (schoolPhrase == null && beginDatePhrase != null)
                                                {
                                                    var tempList = schoolPhraseList.Select((item) => new { Phrase = item, Space = Math.Abs(beginDatePhrase.Index - item.Index) }).ToList();
                                                    if (tempList != null && tempList.Count > 0)
                                                    {
                                                        schoolPhrase = tempList.OrderBy(item => item.Space).First().Phrase;
                                                    }
                                                }
                                            }

                                            if (schoolPhrase == null)
                                            {
                                                schoolPhrase = schoolPhraseList[0];
                                            }
                                        }

                                        tempEdu.EduInfo.School = schoolPhrase == null ? "" : schoolPhrase.Content;

                                        //学历Phrase

                                        Phrase degreePhrase = null;

                                        // Degree candidates come from the Degree field or the
                                        // qualification tag. A phrase already used as the school
                                        // is excluded. With several left, the nearest to the
                                        // school wins, or else the first.
                                        List<Phrase> degreePhraseList = ParagraphHelper.GetTargetPhrases(eduInfoParagraph, "Degree", "qualification".Split(','), 2, 0.2, true);
                                        if (degreePhraseList != null && degreePhraseList.Count > 0)
                                        {
                                            degreePhraseList = degreePhraseList.Where(item => schoolPhrase == null || item.Index != schoolPhrase.Index).ToList();
                                            if (degreePhraseList != null && degreePhraseList.Count > 0)
                                            {
                                                if (degreePhraseList.Count == 1)
                                                {
                                                    degreePhrase = degreePhraseList[0];
                                                }
                                                else if (schoolPhrase != null)
                                                {
                                                    var tempList = degreePhraseList.Select((item) => new { Phrase = item, Space = Math.Abs(schoolPhrase.Index - item.Index) }).ToList();
                                                    if (tempList != null && tempList.Count > 0)
                                                    {
                                                        tempList = tempList.OrderBy(item => item.Space).ToList();
                                                        degreePhrase = tempList.First().Phrase;
                                                    }
                                                }
                                                if (degreePhrase == null)
                                                {
                                                    degreePhrase = degreePhraseList[0];
                                                }
                                            }
                                        }

                                        tempEdu.EduInfo.Degree = degreePhrase == null ? "" : degreePhrase.Content;

                                        //专业Phrase
                                        Phrase majorPhrase = null;

                                        // Major candidates exclude the phrases chosen as school
                                        // and degree, then follow the same nearest-to-school rule.
                                        List<Phrase> majorPhraseList = ParagraphHelper.GetTargetPhrases(eduInfoParagraph, "Major", "major".Split(','), 2, 0.2, true);
                                        if (majorPhraseList != null && majorPhraseList.Count > 0)
                                        {
                                            majorPhraseList = majorPhraseList.Where(item => (schoolPhrase == null || item.Index != schoolPhrase.Index) && (degreePhrase == null || item.Index != degreePhrase.Index)).ToList();

                                            if (majorPhraseList != null && majorPhraseList.Count > 0)
                                            {
                                                if (majorPhraseList.Count == 1)
                                                {
                                                    majorPhrase = majorPhraseList[0];
                                                }
                                                else if (schoolPhrase != null)
                                                {
                                                    var tempList = majorPhraseList.Select((item) => new { Phrase = item, Space = Math.Abs(schoolPhrase.Index - item.Index) }).ToList();
                                                    if (tempList != null && tempList.Count > 0)
                                                    {
                                                        tempList = tempList.OrderBy(item => item.Space).ToList();
                                                        majorPhrase = tempList.First().Phrase;
                                                    }
                                                }
                                                if (majorPhrase == null)
                                                {
                                                    majorPhrase = majorPhraseList[0];
                                                }
                                            }
                                        }

                                        tempEdu.EduInfo.Major = majorPhrase == null ? "" : majorPhrase.Content;

                                        // Weighted score: school 2, degree 1, major 1, any date 1.
                                        // At least 2 is needed. For example, a school alone (2) or
                                        // a degree with a major (2) is kept, while a lone date (1)
                                        // is not.
                                        int effectiveNum = 0 + (string.IsNullOrWhiteSpace(tempEdu.EduInfo.Degree) ? 0 : 1)
                                                    + (string.IsNullOrWhiteSpace(tempEdu.EduInfo.School) ? 0 : 2)
                                                    + (string.IsNullOrWhiteSpace(tempEdu.EduInfo.Major) ? 0 : 1)
                                                    + ((string.IsNullOrWhiteSpace(tempEdu.EduInfo.StartingDate) && string.IsNullOrWhiteSpace(tempEdu.EduInfo.EndingDate)) ? 0 : 1);
                                        if (effectiveNum >= 2)
                                        {
                                            resume.Educations.Add(i++, tempEdu);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Builds one education from label/value pairs that sit next to each other in the range.
        /// The bound MaxIndex - 1 keeps i + 1 inside the range, and a later pair overwrites an
        /// earlier one.
        /// </summary>
        public static EduInfoViewModel GetEducation(PeakMatchRange range, List<Phrase> phraseList)
        {
            EduInfoViewModel edu = new EduInfoViewModel();
            edu.EduInfo = new RawEducation();
            edu.KeyEduInfo = new KeyEducation();

            for (int i = range.MinIndex; i < range.MaxIndex; i++)
            {
                if (phraseList[i].FieldName == "KeySchool" && phraseList[i + 1].FieldName == "School")
                {
                    edu.KeyEduInfo.KeySchool = phraseList[i].Content;
                    edu.EduInfo.School = phraseList[i + 1].Content;
                }
                else if (phraseList[i].FieldName == "KeyMajor" && phraseList[i + 1].FieldName == "Major")
                {
                    edu.KeyEduInfo.KeyMajor = phraseList[i].Content;
                    edu.EduInfo.Major = phraseList[i + 1].Content;
                }
                else if (phraseList[i].FieldName == "KeyDegree" && phraseList[i + 1].FieldName == "Degree")
                {
                    edu.KeyEduInfo.KeyDegree = phraseList[i].Content;
                    edu.EduInfo.Degree = phraseList[i + 1].Content;
                }
            }

            return edu;
        }
        #endregion

        #region Set WorkExperience
        /// <summary>
        /// Paragraph-based work extraction that puts dates through DateTime. GetResume uses
        /// SetWorkExperiencesNew instead.
        /// </summary>
        public static void SetWorkExperiences(AnalyseRawResume resume, List<Paragraph> workExperienceParagraphs)
        {
            if (resume == null) resume = new AnalyseRawResume();

            resume.WorkExperiences = new Dictionary<int, WorkExperienceViewModel>();
            if (workExperienceParagraphs != null && workExperienceParagraphs.Count > 0)
            {
                foreach (var paragraph in workExperienceParagraphs)
                {
                    var fline = paragraph.Lines.Find(line => line.Phreses.Exists(p => p.FieldName.Equals("Company", StringComparison.OrdinalIgnoreCase)));
                    if (fline != null)
                    {
                        paragraph.Lines = paragraph.Lines.Where(line => fline.Index - line.Index <= 2).ToList();
                    }
                }

                List<string> fieldList = ParagraphHelper.GetParagraphFieldNameList(typeof(RawWorkExperience), "Work");
                fieldList.AddRange(ParagraphHelper.GetParagraphFieldNameList(typeof(KeyWorkExperience), "KeyWork"));
                // Only entries equal to Achievement remain. Phrases whose FieldName is in this
                // list are kept out of the description.
                fieldList = fieldList.Where(item => item.Equals("Achievement", StringComparison.OrdinalIgnoreCase)).ToList();

                int j = 0;
                foreach (var workExperienceParagraph in workExperienceParagraphs)
                {
                    List<Phrase> careerObjectivePhraseList = ParagraphHelper.GetTargetPhrases(workExperienceParagraph, "KeyCareerObjective", "currently_work".Split(','), 1, 0.9, true);
                    List<Phrase> workInfosPhraseList = ParagraphHelper.GetTargetPhrases(workExperienceParagraph, "KeyCurrentWorkInfo", "currently_work".Split(','), 1, 0.9, true);
                    if (careerObjectivePhraseList == null || careerObjectivePhraseList.Count <= 0)
                    {
                        if (workInfosPhraseList == null || workInfosPhraseList.Count <= 0)
                        {
                            // RemoveOtherFieldLeniency gives the paragraph used for field filling
                            // and dates. The description scan below still reads the original
                            // paragraph.
                            Paragraph removedParagraph = ParagraphHelper.RemoveOtherFieldLeniency(workExperienceParagraph);

                            if (removedParagraph.Lines == null || removedParagraph.Lines.Count == 0) continue;
                            // The nameBoundary rule from SetEducations, written in its negated
                            // form: skip a paragraph ending at or before the name line when a
                            // later one ends after it.
                            if (nameBoundary > 0 && workExperienceParagraph.Lines.Last().Index <= nameBoundary && workExperienceParagraphs[workExperienceParagraphs.Count - 1].Lines.Last().Index > nameBoundary)
                                continue;
                            WorkExperienceViewModel workExperience = new WorkExperienceViewModel();

                            workExperience.workExpInfo = new RawWorkExperience();
                            workExperience.workExpKey = new KeyWorkExperience();

                            bool setWorkInfoSuccess = ParagraphHelper.SetPropertyValue(workExperience.workExpInfo, removedParagraph, (("JobDescription,JobTitle").Split(',')).ToList());
                            bool setWorkKeySuccess = ParagraphHelper.SetPropertyValue(workExperience.workExpKey, removedParagraph);

                            if (setWorkInfoSuccess | setWorkKeySuccess)
                            {
                                List<Phrase> datePhraseList = ParagraphHelper.GetParagraphDatePhraseList(removedParagraph);
                                List<DateTime> dateList = new List<DateTime>();

                                if (datePhraseList != null && datePhraseList.Count > 0)
                                {
                                    // Dates keep phrase order, not value order. The first becomes
                                    // the start and the last the end, or the literal 至今 when there
                                    // is only one. Output comes from ToShortDateString, so its
                                    // format follows the current culture.
                                    dateList = datePhraseList.Select((item) => DateTimeConverter.ParseDate(item.Content)).ToList();

                                    if (resume.PersonalInfomation != null && resume.PersonalInfomation.BaseInfo != null && !string.IsNullOrWhiteSpace(resume.PersonalInfomation.BaseInfo.DateOfBirth))
                                    {
                                        DateTime birthDate;
                                        if (DateTime.TryParse(resume.PersonalInfomation.BaseInfo.DateOfBirth, out birthDate))
                                        {
                                            dateList = dateList.Where((item) => { return item > birthDate; }).ToList();
                                        }
                                    }
                                }

                                if (dateList != null && dateList.Count > 0)
                                {
                                    workExperience.workExpInfo.StartingDate = dateList[0].ToShortDateString();
                                    workExperience.workExpInfo.EndingDate = dateList.Count > 1 ? dateList[dateList.Count - 1].ToShortDateString() : "至今";
                                }

                                // Phrases are skipped until the first Date or Company phrase. The
                                // break then leaves the rest of that line, so description
                                // collection starts with the next line.
                                bool effectiveFlag = false;

                                List<Phrase> descriptionPhraseList = new List<Phrase>();
                                foreach (var line in workExperienceParagraph.Lines)
                                {
                                    foreach (var phrase in line.Phreses)
                                    {
                                        if (!effectiveFlag)
                                        {
                                            if (!phrase.FieldName.Equals("Date", StringComparison.OrdinalIgnoreCase) && !phrase.FieldName.Equals("Company", StringComparison.OrdinalIgnoreCase))
                                            {
                                                continue;
                                            }
                                            else
                                            {
                                                effectiveFlag = true;
                                                break;
                                            }
                                        }

                                        if (!fieldList.Contains(phrase.FieldName))
                                        {
                                            // A phrase joins the description when one of its first
                                            // three field candidates is in
                                            // descriptionFieldKeyList.
                                            if (phrase.FieldProbabilityDic.Keys.Take(3).ToList().Exists((key) =>
                                            {
                                                return descriptionFieldKeyList.Contains(key);
                                            }))
                                            {
                                                descriptionPhraseList.Add(phrase);
                                            }
                                        }
                                    }
                                }

                                if (descriptionPhraseList != null && descriptionPhraseList.Count > 0)
                                {
                                    workExperience.workExpInfo.JobDescription = string.Join(Environment.NewLine, descriptionPhraseList.Select(item => item.Content));
                                }

                                // Weighted score: any date 1, company 2, job title 1, description
                                // 1. More than 2 is needed. For example, company with a date (3)
                                // is kept, while a company alone (2) is not.
                                int effectiveNum = 0 + ((string.IsNullOrWhiteSpace(workExperience.workExpInfo.EndingDate) && string.IsNullOrWhiteSpace(workExperience.workExpInfo.StartingDate)) ? 0 : 1)
                                    + (string.IsNullOrWhiteSpace(workExperience.workExpInfo.Company) ? 0 : 2)
                                    + (string.IsNullOrWhiteSpace(workExperience.workExpInfo.JobTitle) ? 0 : 1)
                                    + (string.IsNullOrWhiteSpace(workExperience.workExpInfo.JobDescription) ? 0 : 1);
                                if (effectiveNum > 2)
                                {
                                    resume.WorkExperiences.Add(j++, workExperience);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Range-based work extraction. Values are read from each range's field map as in the
        /// range-based SetEducations, and the text of the leftover lines becomes the job
        /// description.
        /// </summary>
        internal static void SetWorkExperiences(AnalyseRawResume resume, List<PeakMatchRange> rangeList, Text text, double threshHold)
        {
            if (rangeList == null || rangeList.Count == 0) return;

            if (resume == null) resume = new AnalyseRawResume();

            List<Phrase> phraseList = text.ToPhraseList();

            var workExperiences = new Dictionary<int, WorkExperienceViewModel>();
            int i = 0;
            foreach (var range in rangeList)
            {
                range.CalculatePhraseFieldMap(phraseList);
                range.CalculateMaxMapGroup(phraseList);

                if (range.Integrity >= 1)
                {
                    WorkExperienceViewModel workExperience = new WorkExperienceViewModel();
                    workExperience.workExpInfo = new RawWorkExperience();
                    workExperience.workExpKey = new KeyWorkExperience();

                    // Holds the phraseList positions used as field values. Those phrases are left
                    // out of the description.
                    List<int> mainDescriptionLineList = new List<int>();
                    foreach (var field in range.FieldPhraseMap.Keys)
                    {
                        if (string.Equals("Date", field, StringComparison.OrdinalIgnoreCase))
                        {
                            // The start is the first date above the threshold in phrase order. The
                            // end is the second in phrase order; unlike the education overload,
                            // the remaining dates are not re-ranked by score.
                            var dateList = range.FieldPhraseMap[field].Where(p => p.Value > threshHold).OrderBy(p => p.Key);
                            if (dateList.Any() && dateList.First().Value >= threshHold)
                            {
                                workExperience.workExpInfo.StartingDate = phraseList[dateList.First().Key].Content;
                                mainDescriptionLineList.Add(dateList.First().Key);
                            }
                            if (dateList.Count() > 1)
                            {
                                if (dateList.Skip(1).First().Value >= threshHold)
                                {
                                    workExperience.workExpInfo.EndingDate = phraseList[dateList.Skip(1).First().Key].Content;
                                    mainDescriptionLineList.Add(dateList.Skip(1).First().Key);
                                }
                            }
                        }
                        else if (string.Equals("Company", field, StringComparison.OrdinalIgnoreCase))
                        {
                            if (range.FieldPhraseMap[field].First().Value >= threshHold)
                            {
                                workExperience.workExpInfo.Company = phraseList[range.FieldPhraseMap[field].First().Key].Content;
                                mainDescriptionLineList.Add(range.FieldPhraseMap[field].First().Key);
                            }
                        }
                        else if (string.Equals("JobTitle", field, StringComparison.OrdinalIgnoreCase))
                        {
                            if (range.FieldPhraseMap[field].First().Value >= threshHold)
                            {
                                workExperience.workExpInfo.JobTitle = phraseList[range.FieldPhraseMap[field].First().Key].Content;
                                mainDescriptionLineList.Add(range.FieldPhraseMap[field].First().Key);
                            }
                        }
                        else if (string.Equals("CompanyType", field, StringComparison.OrdinalIgnoreCase))
                        {
                            if (range.FieldPhraseMap[field].First().Value >= threshHold)
                            {
                                workExperience.workExpInfo.CompanyType = phraseList[range.FieldPhraseMap[field].First().Key].Content;
                                mainDescriptionLineList.Add(range.FieldPhraseMap[field].First().Key);
                            }
                        }
                        else if (string.Equals("Industry", field, StringComparison.OrdinalIgnoreCase))
                        {
                            if (range.FieldPhraseMap[field].First().Value >= threshHold)
                            {
                                workExperience.workExpInfo.Industry = phraseList[range.FieldPhraseMap[field].First().Key].Content;
                                mainDescriptionLineList.Add(range.FieldPhraseMap[field].First().Key);
                            }
                        }
                        else if (string.Equals("Salary", field, StringComparison.OrdinalIgnoreCase))
                        {
                            if (range.FieldPhraseMap[field].First().Value >= threshHold)
                            {
                                workExperience.workExpInfo.Salary = phraseList[range.FieldPhraseMap[field].First().Key].Content;
                                mainDescriptionLineList.Add(range.FieldPhraseMap[field].First().Key);
                            }
                        }
                        else if (string.Equals("Location", field, StringComparison.OrdinalIgnoreCase))
                        {
                            if (range.FieldPhraseMap[field].First().Value >= threshHold)
                            {
                                workExperience.workExpInfo.Location = phraseList[range.FieldPhraseMap[field].First().Key].Content;
                                mainDescriptionLineList.Add(range.FieldPhraseMap[field].First().Key);
                            }
                        }
                        else if (string.Equals("Subordinates", field, StringComparison.OrdinalIgnoreCase))
                        {
                            if (range.FieldPhraseMap[field].First().Value >= threshHold)
                            {
                                workExperience.workExpInfo.Subordinates = phraseList[range.FieldPhraseMap[field].First().Key].Content;
                                mainDescriptionLineList.Add(range.FieldPhraseMap[field].First().Key);
                            }
                        }
                        else if (string.Equals("DirectReportTo", field, StringComparison.OrdinalIgnoreCase))
                        {
                            //对于director，director较多的情况，排除第一个
                            if (range.FieldPhraseMap[field].Count > 1)
                            {
                                // For DirectReportTo the first map entry is passed over, and the
                                // second is used when its score reaches the threshold.
                                if (range.FieldPhraseMap[field].Skip(1).First().Value >= threshHold)
                                {
                                    workExperience.workExpInfo.DirectReportTo = phraseList[range.FieldPhraseMap[field].Skip(1).First().Key].Content;
                                    mainDescriptionLineList.Add(range.FieldPhraseMap[field].First().Key);
                                }
                            }
                        }
                    }
                    // An entry needs a company, a job title or an industry to be kept.
                    if (workExperience.workExpInfo.Company != null || workExperience.workExpInfo.JobTitle != null || workExperience.workExpInfo.Industry != null)
                    {
                        StringBuilder descriptionBuilder = new StringBuilder();

                        //仅保留实际描述相关的行
                        List<int> actualDescriptionLineList = new List<int>();
                        // Collects the lines that hold at least one phrase that was not used as a
                        // field value and whose top field is not a label. Each line is taken once,
                        // so a line can return through another of its phrases even if one phrase
                        // on it was used.
                        for (int k = range.MinIndex; k <= range.MaxIndex; k++)
                        {
                            if (!mainDescriptionLineList.Contains(k))
                            {
                                if (!phraseList[k].FieldProbabilityDic.First().Key.Contains("Key") && !actualDescriptionLineList.Contains(phraseList[k].LineIndex))
                                {
                                    actualDescriptionLineList.Add(phraseList[k].LineIndex);
                                }
                            }
                        }
                        foreach (int k in actualDescriptionLineList.OrderBy(t => t))
                        {
                            descriptionBuilder.AppendLine(text.Lines[k].Content);
                        }
                        
                        //替换JobDescription
                        string tempJobDescription = descriptionBuilder.ToString();
                        // Whole line texts, in line order, become the description. text.Lines is
                        // indexed by each phrase's LineIndex.
                        if (!string.IsNullOrEmpty(tempJobDescription))
                        {
                            workExperience.workExpInfo.JobDescription = tempJobDescription;
                        }

                        workExperiences.Add(i++, workExperience);
                    }
                }
            }
            // The whole dictionary is replaced once all ranges are processed.
            resume.WorkExperiences = workExperiences;
        }


        public static void SetWorkExperiencesNew(AnalyseRawResume resume, List<Paragraph> workExperienceParagraphs)
        {
            if (resume == null) resume = new AnalyseRawResume();

            resume.WorkExperiences = new Dictionary<int, WorkExperienceViewModel>();
            if (workExperienceParagraphs != null && workExperienceParagraphs.Count > 0)
            {
                //第一步，去除当前job；
                Dictionary<Paragraph, WorkExperienceViewModel> paragraphWEDic = new Dictionary<Paragraph, WorkExperienceViewModel>();
                // Paragraphs holding a career objective or current-work label at probability 0.9
                // are skipped. Each remaining paragraph is turned into one experience by
                // GetWorkExperience and kept with its paragraph for post-processing.
                foreach (var workExperienceParagraph in workExperienceParagraphs)
                {
                    List<Phrase> careerObjectivePhraseList = ParagraphHelper.GetTargetPhrases(workExperienceParagraph, "KeyCareerObjective", "currently_work".Split(','), 1, 0.9, true);
                    List<Phrase> workInfosPhraseList = ParagraphHelper.GetTargetPhrases(workExperienceParagraph, "KeyCurrentWorkInfo", "currently_work".Split(','), 1, 0.9, true);
                    if (careerObjectivePhraseList == null || careerObjectivePhraseList.Count <= 0)
                    {
                        if (workInfosPhraseList == null || workInfosPhraseList.Count <= 0)
                        {
                            #region init work experience
                            WorkExperienceViewModel workExperience = GetWorkExperience(workExperienceParagraph);
                            #endregion

                            paragraphWEDic.Add(workExperienceParagraph, workExperience); 
                        }
                    }
                }

                #region postprocess
                if(paragraphWEDic.Count > 0)
                {
                    // Post-processing can fill a missing company from the layout of other entries,
                    // so it runs before the scoring filter.
                    PostProcessWorkExperience(paragraphWEDic);

                    int resultIndex = 0;
                    foreach(var item in paragraphWEDic)
                    {
                        int effectiveNum = 0;
                        WorkExperienceViewModel workExperience = item.Value;
                        // Weighted score: any date 1, company 2, job title 1, description 1,
                        // direct report 1, company type 1. More than 3 is needed. For example,
                        // company, date and title (4) pass, while company and date (3) do not.
                        if (effectiveNum + ((string.IsNullOrWhiteSpace(workExperience.workExpInfo.EndingDate) && string.IsNullOrWhiteSpace(workExperience.workExpInfo.StartingDate)) ? 0 : 1)
                            + (string.IsNullOrWhiteSpace(workExperience.workExpInfo.Company) ? 0 : 2)
                            + (string.IsNullOrWhiteSpace(workExperience.workExpInfo.JobTitle) ? 0 : 1)
                            + (string.IsNullOrWhiteSpace(workExperience.workExpInfo.JobDescription) ? 0 : 1)
                            + (string.IsNullOrWhiteSpace(workExperience.workExpInfo.DirectReportTo) ? 0 : 1)
                            + (string.IsNullOrWhiteSpace(workExperience.workExpInfo.CompanyType) ? 0 : 1) > 3)
                        {
                            resume.WorkExperiences.Add(resultIndex++, workExperience);
                        }
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// 若是part，判断相邻的part是否完整，若不完整进行拼合
        /// </summary>
        /// <param name="paragraphResultDic"></param>
        private static void PostProcessWorkExperience(Dictionary<Paragraph, WorkExperienceViewModel> paragraphResultDic)
        {
            #region 短缺公司名额外处理
            // Company repair runs only when at least one entry lacks a company.
            bool needPostProcess = false;
            foreach (var item in paragraphResultDic)
            {
                if (string.IsNullOrEmpty(item.Value.workExpInfo.Company))
                {
                    needPostProcess = true;
                    break;
                }
            }

            if (needPostProcess)
            {
                PostProcessCompany(paragraphResultDic);
            }
            #endregion

            #region 残缺公司header，加入specifed word后替换职位
            // Job title post-processing is likewise gated on at least one entry lacking a title.
            needPostProcess = false;
            foreach (var item in paragraphResultDic)
            {
                if (string.IsNullOrEmpty(item.Value.workExpInfo.JobTitle))
                {
                    needPostProcess = true;
                    break;
                }
            }
            if (needPostProcess)
            {
                PostProcessJobTitle(paragraphResultDic);
            }
            #endregion
        }

        private static void PostProcessCompany(Dictionary<Paragraph, WorkExperienceViewModel> paragraphResultDic)
        {
            // With a single entry there is no other entry to learn a layout from.
            if (paragraphResultDic.Count <= 1) return;

            List<int> relativeJobTitleIndexList = new List<int>();
            foreach(var pair in paragraphResultDic)
            {
                // Learns the layout from complete entries: the distance from the end-date phrase
                // to the company phrase, taken from each phrase's Index. Only positive distances,
                // where the company comes after the end date, are kept.
                if (!string.IsNullOrEmpty(pair.Value.workExpInfo.Company) && !string.IsNullOrEmpty(pair.Value.workExpInfo.EndingDate))
                {
                    var matchCompany = pair.Key.Lines.SelectMany(t => t.Phreses).Where(p => p.Content.Equals(pair.Value.workExpInfo.Company));
                    var matchEndingDate = pair.Key.Lines.SelectMany(t => t.Phreses).Where(p => p.Content.Equals(pair.Value.workExpInfo.EndingDate));

                    if (matchCompany.Count() > 0 && matchEndingDate.Count() > 0)
                    {
                        var phraseCompany = matchCompany.First();
                        var phraseEndingDate = matchEndingDate.First();

                        int relativeJobTitleIndex = phraseCompany.Index - phraseEndingDate.Index;

                        if (relativeJobTitleIndex > 0)
                        {
                            relativeJobTitleIndexList.Add(relativeJobTitleIndex);
                        }
                    }
                }
            }
            if(relativeJobTitleIndexList.Count > 0)
            {
                foreach(var pair in paragraphResultDic)
                {
                    if(string.IsNullOrEmpty(pair.Value.workExpInfo.Company))
                    {
                        List<Phrase> phraseList = new List<Phrase>(pair.Key.Lines.SelectMany(item => item.Phreses));
                        // Entries whose end date is null find no match and stay without a company.
                        var matchResult = phraseList.Where(p => p.Content.Equals(pair.Value.workExpInfo.EndingDate));
                        if (matchResult.Count() > 0)
                        {
                            var endingDatePhrase = matchResult.First();

                            List<Phrase> companyPhraseCandidateList = new List<Phrase>();
                            int keyIndex = 0;
                            // keyIndex is the end date's position in this paragraph's flattened
                            // phrase list. If the phrase is not found, keyIndex equals Count and
                            // no candidate fits.
                            for (; keyIndex < phraseList.Count; keyIndex++)
                            {
                                if (phraseList[keyIndex] == endingDatePhrase) break;
                            }
                            // Each distinct learned distance points at one candidate, taken as a
                            // list position after the end date. For example, distance 2 from
                            // another entry and the end date at position 5 here give the phrase at
                            // position 7.
                            foreach(var index in relativeJobTitleIndexList.Distinct())
                            {
                                if (keyIndex + index < phraseList.Count)
                                    companyPhraseCandidateList.Add(phraseList[keyIndex + index]);
                            }
                            if(companyPhraseCandidateList.Count > 0)
                            {
                                // The candidate with the highest Company probability supplies the
                                // company text.
                                pair.Value.workExpInfo.Company = companyPhraseCandidateList.OrderByDescending(p => p.FieldProbabilityDic["Company"]).First().Content;
                            }
                        }
                    }
                }
            }
        }


        private static void PostProcessJobTitle(Dictionary<Paragraph, WorkExperienceViewModel> paragraphResultDic)
        {
            
        }

        /// <summary>
        /// Turns one work paragraph into an experience. It picks the start and end dates, the
        /// company and the job title by position, then takes the lines after those header phrases
        /// as the description.
        /// </summary>
        public static WorkExperienceViewModel GetWorkExperience(Paragraph paragraph)
        {
            WorkExperienceViewModel workExperience = new WorkExperienceViewModel();

            workExperience.workExpInfo = new RawWorkExperience();
            workExperience.workExpKey = new KeyWorkExperience();

            ParagraphHelper.SetPropertyValue(workExperience.workExpInfo, paragraph, ("JobDescription,JobTitle").Split(',').ToList());
            ParagraphHelper.SetPropertyValue(workExperience.workExpKey, paragraph);

            #region 处理开始时间与结束时间
            Phrase sDatePhrase = null;
            Phrase eDatePhrase = null;
            bool needPostProcessFlag = false;
            List<Phrase> dateList = ParagraphHelper.GetDatePhrases(paragraph);
            if(dateList != null && dateList.Count > 0)
            {
                if(dateList.Count >= 2)
                {
                    for(int i = 0; i < dateList.Count - 1; i++)
                    {
                        sDatePhrase = dateList[i];
                        eDatePhrase = dateList[i + 1];
                        if (sDatePhrase.LineIndex == eDatePhrase.LineIndex || eDatePhrase.Index - sDatePhrase.Index <= 3)
                        {
                            needPostProcessFlag = true;
                            break;
                        }
                    }
                    if(!needPostProcessFlag)
                    {
                        sDatePhrase = dateList[0];
                        eDatePhrase = dateList[1];
                    }

                    workExperience.workExpInfo.StartingDate = sDatePhrase.Content;
                    workExperience.workExpInfo.EndingDate = eDatePhrase.Content;
                }
                else
                {
                    // A single date is the start, and the end stays empty.
                    sDatePhrase = dateList[0];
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
            
            #region 对Company，JobTitle进行后处理
            #region Company
            Phrase companyPhrase = null;
            // Company candidates from the Company field or tag, with the arguments 1 and 0.4. With
            // two or more and a start date, the first within one line of the start date is taken,
            // or else the first candidate.
            var companyPhraseList = ParagraphHelper.GetTargetPhrases(paragraph, "Company", "Company".Split(','), 1, 0.4, true);
            if(companyPhraseList != null && companyPhraseList.Count > 0)
            {
                if(companyPhraseList.Count >= 2 && sDatePhrase != null)
                {
                    foreach(var companyP in companyPhraseList)
                    {
                        if(companyP.LineIndex == sDatePhrase.LineIndex || Math.Abs(companyP.LineIndex - sDatePhrase.LineIndex) <= 1)
                        {
                            companyPhrase = companyP;
                            break;
                        }
                    }
                }

                if(companyPhrase == null)
                {
                    companyPhrase = companyPhraseList[0];
                }
                workExperience.workExpInfo.Company = companyPhrase.Content;
            }

            // With no candidate, any phrase containing both a parenthesised 人 span and a bracketed
            // year or month span is taken. There is no break, so the last such phrase wins.
            if(companyPhrase == null)
            {
                foreach(var line in paragraph.Lines)
                {
                    foreach(var phrase in line.Phreses)
                    {
                        if(regex1.IsMatch(phrase.Content) && regex2.IsMatch(phrase.Content))
                        {
                            companyPhrase = phrase;
                            workExperience.workExpInfo.Company = phrase.Content;
                        }
                    }
                }
            }
            if(!string.IsNullOrEmpty(workExperience.workExpInfo.Company))
            {
                // Both annotation patterns are removed from the company text. For example, "XYZ
                // (100人) [3年]" becomes "XYZ" with the spaces that surrounded the removed spans.
                workExperience.workExpInfo.Company = regex1.Replace(workExperience.workExpInfo.Company, "");
                workExperience.workExpInfo.Company = regex2.Replace(workExperience.workExpInfo.Company, "");
            }
            #endregion

            #region JobTitle
            // Stays 0 when no title is found. It marks where the description may begin.
            int titleLineIndex = 0;//用确定description的起始位置，不一定真的是标题lineindex           
            List<Phrase> targetJobTitlePhraseList = new List<Phrase>();
            // Title candidates from the JobTitle field or the title tag, with the arguments 3 and
            // 0.0. Only those after the start date, and then after the end date, by phrase Index,
            // stay in play.
            List<Phrase> JobTitlePhraseList = ParagraphHelper.GetTargetPhrases(paragraph, "JobTitle", "title".Split(','), 3, 0.0, true);
            if (JobTitlePhraseList != null && JobTitlePhraseList.Count > 0)
            {
                if (JobTitlePhraseList != null && JobTitlePhraseList.Count > 0 && sDatePhrase != null)
                {
                    JobTitlePhraseList = JobTitlePhraseList.Where((item) => { return item.Index > sDatePhrase.Index; }).ToList();
                }
                if (JobTitlePhraseList != null && JobTitlePhraseList.Count > 0 && eDatePhrase != null)
                {
                    JobTitlePhraseList = JobTitlePhraseList.Where((item) => { return item.Index > eDatePhrase.Index; }).ToList();
                }

                if (JobTitlePhraseList != null && JobTitlePhraseList.Count > 0)
                {
                    {
                        bool firstJobTitleIndexMatchFlag = true;
                        foreach (Phrase jobTitlePhrase in JobTitlePhraseList)
                        {
                            if (jobTitlePhrase.LineIndex != JobTitlePhraseList[0].LineIndex)
                            {
                                firstJobTitleIndexMatchFlag = false;
                                break;
                            }
                        }

                        if (!firstJobTitleIndexMatchFlag && companyPhrase != null)
                        {
                            Dictionary<int, List<Phrase>> lineIndexMapDic = new Dictionary<int, List<Phrase>>();//某行所有的职位短语列表
                            Dictionary<int, double> lineIndexMapScoreDic = new Dictionary<int, double>();//某行的总分

                            foreach(Phrase jobTitlePhrase in JobTitlePhraseList)
                            {
                                if(!lineIndexMapDic.ContainsKey(jobTitlePhrase.LineIndex))
                                {
                                    lineIndexMapDic.Add(jobTitlePhrase.LineIndex, new List<Phrase>());
                                }
                                lineIndexMapDic[jobTitlePhrase.LineIndex].Add(jobTitlePhrase);
                            }

                            foreach(var pair in lineIndexMapDic)
                            {
                                double sumProb = pair.Value.Average((t) => { return t.FieldProbabilityDic["JobTitle"]; });
                                if(Math.Abs(pair.Key - companyPhrase.LineIndex) > 1)
                                {
                                    sumProb /= Math.Abs(pair.Key - companyPhrase.LineIndex);
                                }
                                lineIndexMapScoreDic.Add(pair.Key, sumProb);
                            }

                            var maxPair = lineIndexMapScoreDic.OrderByDescending(t => t.Value).First();
                            JobTitlePhraseList = JobTitlePhraseList.Where(item => item.LineIndex == maxPair.Key).ToList();
                        }
                        else if (!firstJobTitleIndexMatchFlag && companyPhrase == null)
                        {
                            // Spread over several lines with no company, only the single most
                            // probable candidate is kept.
                            Phrase tempPhrase = JobTitlePhraseList.OrderByDescending(p => p.FieldProbabilityDic["JobTitle"]).First();

                            JobTitlePhraseList = new List<Phrase>();
                            JobTitlePhraseList.Add(tempPhrase);
                        }
                    }
                }


                if(JobTitlePhraseList != null && JobTitlePhraseList.Count > 0)
                {
                    // With two or more candidates and a company, those within one line of the
                    // company are kept. If none are, those within two lines are kept.
                    if (JobTitlePhraseList.Count >= 2 && companyPhrase != null)//优先获取与公司符合的职位
                    {
                        foreach (Phrase phrase in JobTitlePhraseList)
                        {
                            if (phrase.LineIndex == companyPhrase.LineIndex || Math.Abs(phrase.LineIndex - companyPhrase.LineIndex) <= 1)
                            {
                                targetJobTitlePhraseList.Add(phrase);
                            }
                        }
                        if (targetJobTitlePhraseList.Count == 0)
                        {
                            foreach (Phrase phrase in JobTitlePhraseList)
                            {
                                if (phrase.LineIndex == companyPhrase.LineIndex || Math.Abs(phrase.LineIndex - companyPhrase.LineIndex) <= 2)
                                {
                                    targetJobTitlePhraseList.Add(phrase);
                                }
                            }
                        }
                    }

                    // With no candidate near the company, or no company at all, the first
                    // candidate alone is used.
                    if(targetJobTitlePhraseList == null || targetJobTitlePhraseList.Count == 0)//只获得第一个匹配
                    {
                        targetJobTitlePhraseList = new List<Phrase>();
                        targetJobTitlePhraseList.Add(JobTitlePhraseList[0]);
                    }
                    else if(targetJobTitlePhraseList.Count > 1)//相邻合并情况
                    {                        
                        // Several nearby candidates are merged around the most probable one that
                        // does not end in 部 or 部门. If every candidate ends that way, the one at
                        // position 0 is used alone.
                        int maxIndex = 0;
                        double maxProb = -1;
                        for(int i = 0; i < targetJobTitlePhraseList.Count; i++)
                        {
                            if(!targetJobTitlePhraseList[i].Content.EndsWith("部") &&
                                !targetJobTitlePhraseList[i].Content.EndsWith("部门") &&
                                targetJobTitlePhraseList[i].FieldProbabilityDic["JobTitle"] > maxProb)
                            {
                                maxIndex = i;
                                maxProb = targetJobTitlePhraseList[i].FieldProbabilityDic["JobTitle"];
                            }
                        }

                        List<int> effectiveIndexList = new List<int>();
                        effectiveIndexList.Add(maxIndex);

                        if(maxIndex > 0)
                        {
                            for(int i = maxIndex - 1; i >= 0; i--)
                            {
                                // Going left, neighbours join while their probability is at least
                                // 80% of the maximum or at least 0.7, and they do not end in 部 or
                                // 部门. The first failure stops that side. For example,
                                // probabilities 0.5, 0.9, 0.75, 0.4 with maximum 0.9 keep
                                // positions 1 and 2.
                                if((targetJobTitlePhraseList[i].FieldProbabilityDic["JobTitle"] >= maxProb * 0.8 || 
                                    targetJobTitlePhraseList[i].FieldProbabilityDic["JobTitle"] >= 0.7) &&
                                    !(targetJobTitlePhraseList[i].Content.EndsWith("部") || 
                                    targetJobTitlePhraseList[i].Content.EndsWith("部门")))
                                {
                                    effectiveIndexList.Add(i);
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                        

                        // The same rule runs rightward from the maximum.
                        if(maxIndex < targetJobTitlePhraseList.Count - 1)
                        {
                            for (int i = maxIndex + 1; i < targetJobTitlePhraseList.Count; i++)
                            {
                                if ((targetJobTitlePhraseList[i].FieldProbabilityDic["JobTitle"] >= maxProb * 0.8 ||
                                    targetJobTitlePhraseList[i].FieldProbabilityDic["JobTitle"] >= 0.7) &&
                                    !(targetJobTitlePhraseList[i].Content.EndsWith("部") ||
                                    targetJobTitlePhraseList[i].Content.EndsWith("部门")))
                                {
                                    effectiveIndexList.Add(i);
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                        
                        effectiveIndexList = new List<int>(effectiveIndexList.OrderBy(t => t));
                        List<Phrase> newList = new List<Phrase>();
                        effectiveIndexList.ForEach(index => newList.Add(targetJobTitlePhraseList[index]));

                        targetJobTitlePhraseList = newList;
                    }

                    // The chosen titles are joined with "/" in list order.
                    workExperience.workExpInfo.JobTitle = string.Join("/", targetJobTitlePhraseList.Select((item) => { return item.Content; }));

                    // The description is placed after the last title line.
                    titleLineIndex = targetJobTitlePhraseList.Last().LineIndex;
                }
            }

            if(!string.IsNullOrWhiteSpace(workExperience.workExpInfo.JobTitle) && !string.IsNullOrWhiteSpace(workExperience.workExpInfo.DirectReportTo))
            {
                // A direct-report value that is contained in the title was probably part of the
                // title, so it is blanked.
                if (workExperience.workExpInfo.JobTitle.Contains(workExperience.workExpInfo.DirectReportTo))
                {
                    workExperience.workExpInfo.DirectReportTo = "";
                }
            }

            #endregion

            //确定simple description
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
                descriptionLineIndex++;
            }

            // The description start is also pushed past the line holding the company type text.
            // When that text occurs more than once, the last occurrence counts.
            if (!string.IsNullOrEmpty(workExperience.workExpInfo.CompanyType))
            {
                int workExperienceCompanyTypeLineIndex = 0;
                foreach (var line in paragraph.Lines)
                {
                    foreach (var phrase in line.Phreses)
                    {
                        if (string.Equals(phrase.Content, workExperience.workExpInfo.CompanyType))
                        {
                            workExperienceCompanyTypeLineIndex = phrase.LineIndex;
                        }
                    }
                }
                if (descriptionLineIndex <= workExperienceCompanyTypeLineIndex)
                {
                    descriptionLineIndex = workExperienceCompanyTypeLineIndex + 1;
                }
            }

            // The same push applies for the industry line.
            if (!string.IsNullOrEmpty(workExperience.workExpInfo.Industry))
            {
                int workExperienceIndustryLineIndex = 0;
                foreach (var line in paragraph.Lines)
                {
                    foreach (var phrase in line.Phreses)
                    {
                        if (string.Equals(phrase.Content, workExperience.workExpInfo.Industry))
                        {
                            workExperienceIndustryLineIndex = phrase.LineIndex;
                        }
                    }
                }
                if (descriptionLineIndex <= workExperienceIndustryLineIndex)
                {
                    descriptionLineIndex = workExperienceIndustryLineIndex + 1;
                }
            }

            // Every paragraph line from the computed start onward is joined with newlines.
            var descriptionLinelineList = paragraph.Lines.Where(line => line.Index >= descriptionLineIndex).ToList();
            if (descriptionLinelineList != null && descriptionLinelineList.Count > 0)
            {
                workExperience.workExpInfo.JobDescription = string.Join(Environment.NewLine, descriptionLinelineList.Select((item) => item.Content));
            }

            // Achievement is always cleared, so only the description keeps this text.
            workExperience.workExpInfo.Achievement = "";
            #endregion
            return workExperience;
        }

        /// <summary>
        /// Lighter variant that chooses only the dates and the company, with the same rules as
        /// GetWorkExperience. fieldValueCount adds 1 when any date is found and 1 when a company is
        /// found, so it ranges from 0 to 2.
        /// </summary>
        public static WorkExperienceViewModel GetWorkExperience(Paragraph paragraph, out int fieldValueCount)
        {
            fieldValueCount = 0;
            
            WorkExperienceViewModel workExperience = new WorkExperienceViewModel();

            workExperience.workExpInfo = new RawWorkExperience();
            workExperience.workExpKey = new KeyWorkExperience();

            ParagraphHelper.SetPropertyValue(workExperience.workExpInfo, paragraph, ("JobDescription,JobTitle").Split(',').ToList());
            ParagraphHelper.SetPropertyValue(workExperience.workExpKey, paragraph);

            #region 处理开始时间与结束时间
            Phrase sDatePhrase = null;
            Phrase eDatePhrase = null;
            bool needPostProcessFlag = false;
            List<Phrase> dateList = ParagraphHelper.GetDatePhrases(paragraph);
            if (dateList != null && dateList.Count > 0)
            {
                if (dateList.Count >= 2)
                {
                    for (int i = 0; i < dateList.Count - 1; i++)
                    {
                        sDatePhrase = dateList[i];
                        eDatePhrase = dateList[i + 1];
                        if (sDatePhrase.LineIndex == eDatePhrase.LineIndex || eDatePhrase.Index - sDatePhrase.Index <= 3)
                        {
                            needPostProcessFlag = true;
                            break;
                        }
                    }
                    if (!needPostProcessFlag)
                    {
                        sDatePhrase = dateList[0];
                        eDatePhrase = dateList[1];
                    }

                    workExperience.workExpInfo.StartingDate = sDatePhrase.Content;
                    workExperience.workExpInfo.EndingDate = eDatePhrase.Content;
                }
                else
                {
                    sDatePhrase = dateList[0];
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

            #region 对Company，JobTitle进行后处理
            #region Company
            Phrase companyPhrase = null;
            var companyPhraseList = ParagraphHelper.GetTargetPhrases(paragraph, "Company", "Company".Split(','), 1, 0.4, true);
            if (companyPhraseList != null && companyPhraseList.Count > 0)
            {
                if (companyPhraseList.Count >= 2 && sDatePhrase != null)
                {
                    foreach (var companyP in companyPhraseList)
                    {
                        if (companyP.LineIndex == sDatePhrase.LineIndex || Math.Abs(companyP.LineIndex - sDatePhrase.LineIndex) <= 1)
                        {
                            companyPhrase = companyP;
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
            #endregion

            return workExperience;
        }
        #endregion

        #region Set CareerObjective
        public static void SetCareerObjective(AnalyseRawResume resume, Paragraph paragraph)
        {
            if (resume == null) resume = new AnalyseRawResume();

            // The career objects are created before the empty-paragraph check, so CareerObjective
            // is non-null after this call even when there is no section.
            resume.CareerObjective = new CareerIntensionViewModel();
            resume.CareerObjective.CareerInfo = new RawCareerIntension();
            resume.CareerObjective.CareerKey = new KeyCareerIntension();
            if (paragraph == null || paragraph.Lines == null || paragraph.Lines.Count == 0) return;

            ParagraphHelper.SetPropertyValue(resume.CareerObjective.CareerInfo, paragraph);
            ParagraphHelper.SetPropertyValue(resume.CareerObjective.CareerKey, paragraph);


            #region 特殊处理
            // Flattens the phrases of all lines, so the value runs below can continue from one
            // line onto the next.
            List<Phrase> phraseList = new List<Phrase>();
            foreach (var line in paragraph.Lines)
            {
                foreach (var phrase in line.Phreses)
                {
                    phraseList.Add(phrase);
                }
            }

            // For each KeyDesiredPosition label, the consecutive JobTitle or JobDuty phrases right
            // after it form the position, joined with "/". A later label overwrites an earlier
            // one. The outer bound means a label that is the last phrase is never tested.
            for (int i = 0; i < phraseList.Count - 1; i++)
            {
                if (string.Equals("KeyDesiredPosition", phraseList[i].FieldName))
                {
                    List<Phrase> tempPhraseList = new List<Phrase>();
                    for (int j = i + 1; j < phraseList.Count; j++)
                    {
                        if (phraseList[j].FieldName == "JobTitle" || phraseList[j].FieldName == "JobDuty")
                        {
                            tempPhraseList.Add(phraseList[j]);
                        }
                        else
                        {
                            break;
                        }
                    }
                    if (tempPhraseList.Count > 0)
                    {
                        resume.CareerObjective.CareerInfo.Position = string.Join("/", tempPhraseList.Select((item) => { return item.Content; }));
                    }
                }
            }

            for (int i = 0; i < phraseList.Count; i++)
            {
                if (string.Equals("KeyDesiredIndustry", phraseList[i].FieldName))
                {
                    List<Phrase> tempPhraseList = new List<Phrase>();
                    // Industry values are consecutive Industry phrases after the label. The inner
                    // bound Count - 1 means the last phrase of the paragraph is never collected.
                    for (int j = i + 1; j < phraseList.Count - 1; j++)
                    {
                        if (phraseList[j].FieldName == "Industry")
                        {
                            tempPhraseList.Add(phraseList[j]);
                        }
                        else
                        {
                            break;
                        }
                    }
                    if (tempPhraseList.Count > 0)
                    {
                        resume.CareerObjective.CareerInfo.Industry = string.Join("/", tempPhraseList.Select((item) => { return item.Content; }));
                    }
                }
            }

            for (int i = 0; i < phraseList.Count; i++)
            {
                if (string.Equals("KeyDesiredLocation", phraseList[i].FieldName))
                {
                    List<Phrase> tempPhraseList = new List<Phrase>();
                    // Location values accept Address, Location and HuKou phrases, with the same
                    // bounds as industry.
                    for (int j = i + 1; j < phraseList.Count - 1; j++)
                    {
                        if (phraseList[j].FieldName == "Address" || phraseList[j].FieldName == "Location" || phraseList[j].FieldName == "HuKou")
                        {
                            tempPhraseList.Add(phraseList[j]);
                        }
                        else
                        {
                            break;
                        }
                    }
                    if (tempPhraseList.Count > 0)
                    {
                        resume.CareerObjective.CareerInfo.Location = string.Join("/", tempPhraseList.Select((item) => { return item.Content; }));
                    }
                }
            }

            bool desiredSalaryExist = false;
            // Without a KeyDesiredSalary label outside the last position, a salary set by the
            // generic pass is discarded as unlabelled.
            for (int i = 0; i < phraseList.Count - 1; i++)
            {
                if (string.Equals("KeyDesiredSalary", phraseList[i].FieldName))
                {
                    desiredSalaryExist = true;
                }
            }
            if (!desiredSalaryExist)
            {
                resume.CareerObjective.CareerInfo.DesiredSalary = null;
            }

            // Currency is always cleared, whatever the generic pass found.
            resume.CareerObjective.CareerInfo.DesiredSalaryCurrency = null;
            #endregion 
        }
        #endregion

        #region Set CurrunJob
        public static void SetCurrentJob(AnalyseRawResume resume, Paragraph paragraph)
        {
            // The objects are always recreated. The generic pass runs even when paragraph is null,
            // which GetResume passes when there is no CurrentJob section.
            resume.CurrentJob = new CurrentJobViewModel();
            resume.CurrentJob.KeyInfo = new KeyCurrentWorkInfo();
            resume.CurrentJob.ValueInfo = new RawCurrentWorkInfo();

            ParagraphHelper.SetPropertyValue(resume.CurrentJob.KeyInfo, paragraph);
            ParagraphHelper.SetPropertyValue(resume.CurrentJob.ValueInfo, paragraph);

            #region special handle
            // Blank company, title and salary fall back to the values linked to their key labels.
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
        #endregion

        #region Set AdditionalInformation
        /// <summary>
        /// Paragraph-based overload. GetResume uses the Text overload below.
        /// </summary>
        public static void SetAdditionalInformation(AnalyseRawResume resume, Paragraph paragraph)
        {
            if (resume == null) resume = new AnalyseRawResume();

            resume.AdditionalInformation = new AditionalInfomationViewModel();

            resume.AdditionalInformation.AddInfo = new RawAdditionalInformation();
            resume.AdditionalInformation.AddKey = new KeyAdditionalInformation();

            ParagraphHelper.SetPropertyValue(resume.AdditionalInformation.AddInfo, paragraph);
            ParagraphHelper.SetPropertyValue(resume.AdditionalInformation.AddKey, paragraph);
        }

        public static void SetAdditionalInformation(AnalyseRawResume resume, Text text)
        {
            if (resume == null) resume = new AnalyseRawResume();

            resume.AdditionalInformation = new AditionalInfomationViewModel();

            resume.AdditionalInformation.AddInfo = new RawAdditionalInformation();
            resume.AdditionalInformation.AddKey = new KeyAdditionalInformation();

            // Fills both objects from the whole text.
            TextHelper.SetPropertyValue(resume.AdditionalInformation.AddInfo, text, 0);
            TextHelper.SetPropertyValue(resume.AdditionalInformation.AddKey, text, 0);
        }

        #endregion

        #region Set OtherInformation
        /// <summary>
        /// Paragraph-based overload. GetResume uses the Text overload.
        /// </summary>
        public static void SetOtherInfomation(AnalyseRawResume resume, Paragraph paragraph)
        {
            if (resume == null) resume = new AnalyseRawResume();

            resume.OtherInfomation = new RawOtherInfomation();

            ParagraphHelper.SetPropertyValue(resume.OtherInfomation, paragraph);
        }

        public static void SetOtherInfomation(AnalyseRawResume resume, Text text)
        {
            if (resume == null) resume = new AnalyseRawResume();

            resume.OtherInfomation = new RawOtherInfomation();

            TextHelper.SetPropertyValue(resume.OtherInfomation, text, 0);
        }
        #endregion

        #region Set LanguageSkill
        /// <summary>
        /// Each paragraph that fills at least one property becomes an entry.
        /// </summary>
        public static void SetLanguageSkill(AnalyseRawResume resume, List<Paragraph> languageParagraphs)
        {
            if (resume == null) resume = new AnalyseRawResume();

            resume.LanguageSkill = new Dictionary<int, LanguageSkillViewModel>();
            if (languageParagraphs != null && languageParagraphs.Count > 0)
            {
                int i = 0;
                foreach (var languageParagraph in languageParagraphs)
                {
                    LanguageSkillViewModel tempLanguage = new LanguageSkillViewModel();
                    tempLanguage.LanguageKey = new KeyLanguageSkill();
                    tempLanguage.LanguageList = new RawLanguageSkill();

                    bool setKeySuccess = ParagraphHelper.SetPropertyValue(tempLanguage.LanguageKey, languageParagraph);
                    bool setValueSuccess = ParagraphHelper.SetPropertyValue(tempLanguage.LanguageList, languageParagraph);

                    if (setKeySuccess | setValueSuccess)
                    {
                        resume.LanguageSkill.Add(i, tempLanguage);
                    }

                    // The key advances for every paragraph, even a skipped one, so keys keep
                    // paragraph positions and may have gaps, for example 0 and 2.
                    i++;
                }
            }
        }
        #endregion

        #region Set ITSkill
        /// <summary>
        /// Same pattern as SetLanguageSkill: keys follow paragraph positions and may have gaps.
        /// </summary>
        public static void SetITSkill(AnalyseRawResume resume, List<Paragraph> skillParagraphs)
        {
            if (resume == null) resume = new AnalyseRawResume();

            resume.ITSkill = new Dictionary<int, ITSkillViewModel>();
            if (skillParagraphs != null && skillParagraphs.Count > 0)
            {
                int i = 0;
                foreach (var skillParagraph in skillParagraphs)
                {
                    ITSkillViewModel tempSkill = new ITSkillViewModel();
                    tempSkill.ITInfo = new RawSkill();
                    tempSkill.ITKey = new KeySkill();

                    bool setKeySuccess = ParagraphHelper.SetPropertyValue(tempSkill.ITInfo, skillParagraph);
                    bool setValueSuccess = ParagraphHelper.SetPropertyValue(tempSkill.ITKey, skillParagraph);

                    if (setKeySuccess | setValueSuccess)
                    {
                        resume.ITSkill.Add(i, tempSkill);
                    }

                    i++;
                }
            }
        }
        #endregion

        #region Set Certification
        /// <summary>
        /// Unlike the language and skill sections, the key advances only when an entry is added, so
        /// keys are consecutive from 0.
        /// </summary>
        public static void SetCertifications(AnalyseRawResume resume, List<Paragraph> certificationParagraphs)
        {
            if (resume == null) resume = new AnalyseRawResume();

            resume.Certifications = new Dictionary<int, CertificationViewModel>();
            if (certificationParagraphs != null && certificationParagraphs.Count > 0)
            {
                int i = 0;
                foreach (var certificationParagraph in certificationParagraphs)
                {
                    CertificationViewModel tempCertification = new CertificationViewModel();
                    tempCertification.certificationInfo = new RawCertification();
                    tempCertification.certificationKey = new KeyCertification();

                    bool setKeySuccess = ParagraphHelper.SetPropertyValue(tempCertification.certificationInfo, certificationParagraph);
                    bool setValueSuccess = ParagraphHelper.SetPropertyValue(tempCertification.certificationKey, certificationParagraph);

                    if (setKeySuccess | setValueSuccess)
                    {
                        resume.Certifications.Add(i, tempCertification);
                        i++;
                    }
                }
            }
        }
        #endregion

        #region Set TrainingInfo
        /// <summary>
        /// Training entries. Dates follow phrase order: the first is the start, and the second is
        /// the end, or 至今 when there is only one. Each result is formatted with ToShortDateString.
        /// </summary>
        public static void SetTraingInfo(AnalyseRawResume resume, List<Paragraph> trainingParagraphs)
        {
            if (resume == null) resume = new AnalyseRawResume();

            resume.TraingInfo = new Dictionary<int, TrainingViewModel>();
            if (trainingParagraphs != null && trainingParagraphs.Count > 0)
            {
                int i = 0;
                foreach (var trainingParagraph in trainingParagraphs)
                {
                    TrainingViewModel tempTraining = new TrainingViewModel();
                    tempTraining.trainInfo = new RawTraining();
                    tempTraining.trainKey = new KeyTraining();

                    bool setKeySuccess = ParagraphHelper.SetPropertyValue(tempTraining.trainInfo, trainingParagraph);
                    bool setValueSuccess = ParagraphHelper.SetPropertyValue(tempTraining.trainKey, trainingParagraph);

                    if (setKeySuccess | setValueSuccess)
                    {
                        List<Phrase> datePhraseList = ParagraphHelper.GetParagraphDatePhraseList(trainingParagraph);
                        if (datePhraseList != null && datePhraseList.Count > 0)
                        {
                            var dateList = datePhraseList.Select(item => DateTimeConverter.ParseDate(item.Content)).ToList();
                            if (datePhraseList != null && datePhraseList.Count > 0)
                            {
                                tempTraining.trainInfo.StartingDate = dateList[0].ToShortDateString();
                                tempTraining.trainInfo.EndingDate = dateList.Count > 1 ? dateList[1].ToShortDateString() : "至今";
                            }
                        }

                        // Blank certification, course, location and institution fall back to the
                        // values linked to their key labels. The certification key is named
                        // KeyArchievedCertification as written.
                        if (string.IsNullOrWhiteSpace(tempTraining.trainInfo.AchievedCertification))
                        {
                            tempTraining.trainInfo.AchievedCertification = ParagraphHelper.GetFieldValueByKey(trainingParagraph, "AchievedCertification", "KeyArchievedCertification");
                        }
                        if (string.IsNullOrWhiteSpace(tempTraining.trainInfo.Course))
                        {
                            tempTraining.trainInfo.Course = ParagraphHelper.GetFieldValueByKey(trainingParagraph, "Course", "KeyCourse");
                        }
                        if (string.IsNullOrWhiteSpace(tempTraining.trainInfo.TrainingLocation))
                        {
                            tempTraining.trainInfo.TrainingLocation = ParagraphHelper.GetFieldValueByKey(trainingParagraph, "TrainingLocation", "KeyTrainingLocation");
                        }
                        if (string.IsNullOrWhiteSpace(tempTraining.trainInfo.TrainingInstitution))
                        {
                            tempTraining.trainInfo.TrainingInstitution = ParagraphHelper.GetFieldValueByKey(trainingParagraph, "TrainingInstitution", "KeyTrainingInstitution");
                        }

                        // Any paragraph that filled a property is added, with consecutive keys,
                        // whether or not dates were found.
                        resume.TraingInfo.Add(i, tempTraining);
                        i++;
                    }
                }
            }
        }
        #endregion

        #region Set ProjectExperience
        public static void SetProjectExperience(AnalyseRawResume resume, List<Paragraph> projectParagraphs)
        {
            if (resume == null) resume = new AnalyseRawResume();

            resume.ProjectExperience = new Dictionary<int, ProjectExperienceViewModel>();
            if (projectParagraphs != null && projectParagraphs.Count > 0)
            {
                int i = 0;
                foreach (var projectParagraph in projectParagraphs)
                {
                    ProjectExperienceViewModel tempProject = new ProjectExperienceViewModel();
                    tempProject.proExpInfo = new RawProjectExperience();
                    tempProject.proExpKey = new KeyProjectExperience();

                    bool setKeySuccess = ParagraphHelper.SetPropertyValue(tempProject.proExpInfo, projectParagraph);
                    bool setValueSuccess = ParagraphHelper.SetPropertyValue(tempProject.proExpKey, projectParagraph);

                    if (setKeySuccess | setValueSuccess)
                    {
                        // A project is kept only when it has a project name or a job duty.
                        int effectiveNum = 0 + (string.IsNullOrWhiteSpace(tempProject.proExpInfo.ProjectName) ? 0 : 1)
                                    + (string.IsNullOrWhiteSpace(tempProject.proExpInfo.JobDuty) ? 0 : 1);
                        if (effectiveNum > 0)
                        {
                            resume.ProjectExperience.Add(i++, tempProject);
                        }
                    }
                }
            }
        }
        #endregion

        #region Other Set
        public static void SetOtherInfo(AnalyseRawResume resume, Text text)
        {
            if (resume == null) resume = new AnalyseRawResume();

            // OtherInfo holds the text field value found under ResumeOtherInfo in the whole text.
            resume.OtherInfo = TextHelper.GetTextFieldValue(text, "ResumeOtherInfo");
        }

        public static void CalculateOtherInfo(AnalyseRawResume resume)
        {
            // Years of work experience are derived only when personal information exists and the
            // years value is empty.
            if (resume.PersonalInfomation != null && resume.PersonalInfomation.BaseInfo != null && string.IsNullOrEmpty(resume.PersonalInfomation.BaseInfo.YearsOfWorkExperience))
            {
                if (resume.WorkExperiences != null && resume.WorkExperiences.Count > 0)
                {
                    // Starts from now, so only parsed dates earlier than now can lower it. Both
                    // start and end dates of every experience are considered, and text that does
                    // not parse, such as 至今, is ignored.
                    DateTime earliestDate = DateTime.Now;
                    DateTime currentDate = DateTime.Now;
                    foreach (var workExp in resume.WorkExperiences.Values)
                    {
                        if (workExp.workExpInfo != null)
                        {
                            //过滤起始时间
                            if (!string.IsNullOrEmpty(workExp.workExpInfo.StartingDate))
                            {
                                if (DateTime.TryParse(workExp.workExpInfo.StartingDate, out currentDate))
                                {
                                    if (currentDate < earliestDate)
                                    {
                                        earliestDate = currentDate;
                                    }
                                }
                            }

                            if (!string.IsNullOrEmpty(workExp.workExpInfo.EndingDate))
                            {
                                if (DateTime.TryParse(workExp.workExpInfo.EndingDate, out currentDate))
                                {
                                    if (currentDate < earliestDate)
                                    {
                                        earliestDate = currentDate;
                                    }
                                }
                            }
                        }
                    }

                    // Set only when the earliest date is more than 365 days ago. The value is a
                    // difference of calendar years, not elapsed time. For example, an earliest
                    // date in November of year Y-3 and a current date in February of year Y give
                    // 3, though about 2.25 years have passed.
                    if ((DateTime.Now - earliestDate).TotalDays > 365)
                    {
                        resume.PersonalInfomation.BaseInfo.YearsOfWorkExperience = (DateTime.Now.Year - earliestDate.Year).ToString();
                    }
                }
            }
        }
        #endregion
    }
}

/*
 * Turns raw résumé text into a field-labelled parse model and then into an AnalyseRawResume. The
 * constructor normalises control sequences and splits the content into lines and phrases, kept in
 * _text, which every later step reads. Parse tokenizes the phrases in one bulk call, keys each
 * phrase by content, line and position, scores each tokenized phrase with PhraseAnalyzer on
 * background tasks, and builds a Common.ParseModel.Text in which each phrase carries its most
 * probable field. GetStandardResume runs Parse and hands the result to NewResumeParser through
 * Convert2AnalyseRawResume2, while Convert2AnalyseRawResume assembles the résumé section by
 * section with ParagraphHelper and ResumeBuilder.
 */
using System.Linq;

namespace Daldezo.ResumeParse.ResumeParser
{
    using System;
    using Garlavik.Diagnostics;
    using Garlavik.Logging;
    using Daldezo.ResumeParse.BayesianMatrix.PhraseAnalysis;
    using Daldezo.ResumeParse.BayesianMatrix.Util.Tokenizer;
    using Daldezo.ResumeParse.Common.DataContracts;
    using Daldezo.ResumeParse.Common.ParseModel;
    using Daldezo.ResumeParse.Common.ViewModel;
    using Daldezo.ResumeParse.NewResumeParser;
    using Daldezo.ResumeParse.Service.Common;
    using Daldezo.ResumeParse.TextDivide;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;
    using Phrase = Common.ParseModel.Phrase;

    public class Parser
    {
        /// <summary>
        /// Matches a run of characters from the CJK ideograph range; a phrase shorter than four
        /// characters that contains any such character skips bulk tokenization and is tokenized
        /// character by character instead.
        /// </summary>
        static Regex ChineseRegex = new Regex("[一-龥]+", RegexOptions.Compiled);
        /// <summary>
        /// Matches five or more consecutive digits anywhere in a phrase; such phrases also take the
        /// character-by-character tokenization path.
        /// </summary>
        static Regex bigNumberRegex = new Regex(@"\d{5,}");

        /// <summary>
        /// Divided form of the constructor's content, set once and then read by Parse and
        /// OutputTextDevideResult.
        /// </summary>
        TextDivide.Text _text;

        public Parser(string content)
        {
            // The paired sequence must be replaced first; reversing the two replacements would
            // turn each half of "\r\a\r\a" into spaces and lose the line break.
            content = content.Replace("\r\a\r\a", Environment.NewLine);
            content = content.Replace("\r\a", new String(' ', 3));
            var _timing = Timing.Start("TextConstructor");
            _text = new TextDivide.Text(content);
            Timing.Stop(_timing);
        }

        /// <summary>
        /// Dumps every phrase of every line with a running index, such as "0\t:\tcontent", to a
        /// file named TextDevideResult; returns quietly if the text was never divided.
        /// </summary>
        private void OutputTextDevideResult()
        {
            if (_text == null || _text.Lines == null)
            {
                return;
            }
            var sb = new StringBuilder();
            int index = 0;
            foreach (var l in _text.Lines) { 
                foreach (var p in l.Phrases) {
                    sb.AppendLine(string.Format("{0}\t:\t{1}", index++, p.Content));
                }
            }  

            var fileName = AppDomain.CurrentDomain.BaseDirectory + @"\TextDevideResult";
            try {
                // The old file is deleted first because FileMode.CreateNew throws when the file
                // already exists.
                if (File.Exists(fileName)) {
                    File.Delete(fileName);
                }
                var sw = new StreamWriter(new FileStream(fileName, FileMode.CreateNew));
                sw.WriteLine(sb.ToString());
                sw.Close();

            }
            catch (IOException ex)
            {
                LogHelper.AddLog(ex);
            }
        }

        //解析简历文本
        /// <summary>
        /// 解析简历文本
        /// </summary>
        /// <returns>标注后的简历</returns>
        public Daldezo.ResumeParse.Common.ParseModel.Text Parse()
        {
            StringBuilder tokenizeStringBuilder;
            // Reading _text.Lines throws when _text is null, so that case is logged and yields
            // null instead of an exception.
            try
            {
                if (_text.Lines == null)
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.WriteException(ex);
                return null;
            }
            // An empty line list falls through to the final return null.
            if (_text != null && _text.Lines != null && _text.Lines.Count > 0)
            {

                // Keyed by tokenized text plus "_$_line_position"; each value starts empty and is
                // filled by exactly one scoring task below.
                var phraseIndexTokenizedTextFieldProbabilityDic = new ConcurrentDictionary<string, Dictionary<string, double>>();
                // Maps each original phrase key to its tokenized key, so the assembly pass can
                // find the scores from the untouched phrase content.
                var phraseIndexOrderedTokenizedString = new ConcurrentDictionary<string, string>();

                tokenizeStringBuilder = new StringBuilder();
                int phraseIndex = 0;
                foreach (var l in _text.Lines)
                {
                    if (l.Phrases != null && l.Phrases.Count > 0)
                    {
                        foreach (var phrase in l.Phrases)
                        {
                            phraseIndex++;
                            // Only phrases that are at least four characters long or contain no
                            // CJK character, and have no five-digit run, go into the bulk string,
                            // one per line; for example "Java" is included while a two-character
                            // CJK phrase or an eleven-digit number is not.
                            if (!(phrase.Content.Length < 4 && ChineseRegex.IsMatch(phrase.Content)))
                            {
                                if (!bigNumberRegex.IsMatch(phrase.Content))
                                {
                                    string str = "";
                                    if (phrase.Content.Length > 0)
                                    {
                                        str = phrase.Content.ToString();
                                    }
                                    tokenizeStringBuilder.Append(str);
                                    tokenizeStringBuilder.Append(Environment.NewLine);
                                }
                            }
                        }
                    }
                }
                string unTokenizedPhrasesString = tokenizeStringBuilder.ToString();

                // One call tokenizes all selected phrases; the matching pass below relies on the
                // output keeping one line per input phrase in the same order.
                string orderedTokenizedPhraseString = TextTokenizer.GetMultiLineTokens(unTokenizedPhrasesString);

                // A null result is retried once; a second null aborts the parse.
                if (orderedTokenizedPhraseString == null)
                {
                    orderedTokenizedPhraseString = TextTokenizer.GetMultiLineTokens(unTokenizedPhrasesString);
                }
                if (orderedTokenizedPhraseString == null)
                {
                    return null;
                }

                // Splitting on the characters '\r' and '\n' separately leaves an empty entry
                // between them on Windows line endings, which the next line removes.
                var tokenizedPhraseStrings = orderedTokenizedPhraseString.Split(Environment.NewLine.ToCharArray());
                tokenizedPhraseStrings = tokenizedPhraseStrings.Where(t => !string.IsNullOrEmpty(t)).ToArray();
                int tokenizedPhraseStingsIndex = 0;

                // Line numbers count only lines that have phrases, and the position restarts at 0
                // on each such line, matching the numbering of the assembly pass.
                int phraseLineIndex = 0, phraseIndexOnALine = 0;
                foreach (var l in _text.Lines)
                {


                    if (l.Phrases != null && l.Phrases.Count > 0)
                    {
                        foreach (var phrase in l.Phrases)
                        {
                            // For example, "Java" as the second phrase of the fourth counted line
                            // gives "Java_$_3_1"; line and position make the key unique per
                            // phrase.
                            string key = string.Format("{0}_$_{1}_{2}", phrase.Content, phraseLineIndex.ToString(), phraseIndexOnALine.ToString());
                            string tokenizedTextFieldProbabilityDicKey;
                            // This is the same filter as in the first loop written in inverted
                            // form; both must stay identical, or tokenizedPhraseStingsIndex drifts
                            // and phrases get another phrase's tokens.
                            if (phrase.Content.Length >= 4 || !ChineseRegex.IsMatch(phrase.Content))
                            {
                                if (!bigNumberRegex.IsMatch(phrase.Content))
                                {

                                    tokenizedTextFieldProbabilityDicKey = string.Format("{0}_$_{1}_{2}", tokenizedPhraseStrings[tokenizedPhraseStingsIndex++], phraseLineIndex.ToString(), phraseIndexOnALine.ToString());
                                    phraseIndexTokenizedTextFieldProbabilityDic.TryAdd(tokenizedTextFieldProbabilityDicKey, new Dictionary<string, double>());
                                    phraseIndexOrderedTokenizedString.TryAdd(key, tokenizedTextFieldProbabilityDicKey);
                                    phraseIndexOnALine++;
                                    continue;
                                }
                            }

                            // Phrases that the filter kept out of the bulk string are tokenized
                            // here one by one, so every phrase still gets an entry in both
                            // dictionaries.
                            string tokenizedNumber = TextTokenizer.GetCharTokensString(phrase.Content);
                            tokenizedTextFieldProbabilityDicKey = string.Format("{0}_$_{1}_{2}", tokenizedNumber, phraseLineIndex.ToString(), phraseIndexOnALine.ToString());
                            phraseIndexTokenizedTextFieldProbabilityDic.TryAdd(tokenizedTextFieldProbabilityDicKey, new Dictionary<string, double>());
                            phraseIndexOrderedTokenizedString.TryAdd(key, tokenizedTextFieldProbabilityDicKey);
                            phraseIndexOnALine++;
                        }
                        phraseLineIndex++;
                        phraseIndexOnALine = 0;
                    }
                }
                // Scoring runs on tasks started two at a time, waiting for each pair before
                // starting more; each task writes only into its own inner dictionary, so tasks
                // share no mutable state.
                var _list = new List<Task>();
                foreach (var kv in phraseIndexTokenizedTextFieldProbabilityDic)
                {
                    var task = Task.Factory.StartNew(obj =>
                    {
                        var t = (KeyValuePair<string, Dictionary<string, double>>)obj;
                        // Removes the "_$_line_position" suffix: in "java_$_3_1" the last '$' is
                        // at index 5, so Substring(0, 4) gives "java"; using the last '$' keeps
                        // any '$' inside the content.
                        foreach (var v in PhraseAnalyzer.GetOrderedTokenizedPhraseFieldProbabilityDic(t.Key.Substring(0, t.Key.LastIndexOf('$') - 1)))
                        {
                            t.Value.Add(v.Key, v.Value);
                        }


                    }, kv);
                    _list.Add(task);
                    if (_list.Count >= 2)
                    {
                        Task.WaitAll(_list.ToArray());
                        _list.Clear();
                    }
                }
                // Waits for the final task when the number of entries is odd.
                if (_list.Count > 0)
                {
                    Task.WaitAll(_list.ToArray());
                    _list.Clear();
                }
                var txt = new Common.ParseModel.Text();
                txt.Content = _text.Content;
                txt.Lines = new List<Common.ParseModel.Line>();


                phraseLineIndex = 0;
                phraseIndexOnALine = 0;
                foreach (var l in _text.Lines)
                {
                    if (l.Phrases != null && l.Phrases.Count > 0)
                    {
                        // Only lines that have phrases are emitted, using the same counting as the
                        // key-building pass so the keys match.
                        var line = new Common.ParseModel.Line() { Index = phraseLineIndex };
                        line.Content = l.Content;
                        line.StartIndex = l.StartIndex;
                        line.Phreses = new List<Common.ParseModel.Phrase>();
                        foreach (var p in l.Phrases)
                        {
                            string key = string.Format("{0}_$_{1}_{2}", p.Content, phraseLineIndex.ToString(), phraseIndexOnALine.ToString());
                            if(phraseIndexOrderedTokenizedString.ContainsKey(key))
                            { string d = phraseIndexOrderedTokenizedString[key];

                                var field = phraseIndexTokenizedTextFieldProbabilityDic[d];
                                // A phrase whose scoring produced no field is dropped from the
                                // output, but its position still advances, so the Index values can
                                // have gaps until the renumbering below.
                                if (field != null && field.Count > 0 )
                                {
                                    var phrase = new Phrase();
                                    phrase.Content = p.Content;
                                    // Tags are copied into a new list, so changes to the output
                                    // phrase's list do not reach the divided text.
                                    phrase.Tags = p.Tags.ToList();
                                    phrase.LineIndex = phraseLineIndex;
                                    phrase.StartIndex = p.StartIndex;
                                    phrase.Index = phraseIndexOnALine;
                                    phrase.FieldProbabilityDic = field;

                                    // Sets FieldName and FieldProbability to the highest-scoring
                                    // field.
                                    phrase = DisposeFieldProbability(phrase);
                                    line.Phreses.Add(phrase);
                                }
                            }
                            phraseIndexOnALine++;
                        }
                        // A line is added even when all of its phrases were dropped, leaving it
                        // with an empty phrase list.
                        txt.Lines.Add(line);
                        phraseLineIndex++;
                        phraseIndexOnALine = 0;
                    }
                }
                // Lines are renumbered from 0; the phrase counter is not reset between lines, so
                // phrase Index becomes a running count over the whole text, for example lines with
                // two and three kept phrases get 0,1 and 2,3,4.
                phraseLineIndex = 0;
                phraseIndexOnALine = 0;
                foreach (var l in txt.Lines)
                {
                    l.Index = phraseLineIndex++;
                    foreach (var p in l.Phreses)
                    {
                        p.Index = phraseIndexOnALine++;
                        p.LineIndex = l.Index;
                    }
                }
                return txt;
            }
            return null;
        }

        /// <summary>
        /// A null from Parse gives a null résumé, because the conversion returns null for null
        /// text.
        /// </summary>
        public AnalyseRawResume GetStandardResume()
        {
            var text = Parse();

            return Convert2AnalyseRawResume2(text);


        }
        /// <summary>
        /// Picks the field with the highest probability unless FieldName is already set; the LINQ
        /// ordering is stable, so among equal scores the first in dictionary enumeration order
        /// wins.
        /// </summary>
        private Phrase DisposeFieldProbability(Phrase phrase)
        {
            if (phrase.FieldProbabilityDic != null && phrase.FieldProbabilityDic.Count > 0)
            {
                var sorted = (from item in phrase.FieldProbabilityDic
                              orderby item.Value descending
                              select item);
                if (string.IsNullOrWhiteSpace(phrase.FieldName))
                {
                    phrase.FieldName = sorted.First().Key;
                    phrase.FieldProbability = sorted.First().Value;
                }
            }


            return phrase;
        }


        /// <summary>
        /// Delegates the whole conversion to NewResumeParser.ResumeParser.ParseResume, timing it
        /// under "NewDevide"; empty input or any exception yields null.
        /// </summary>
        public AnalyseRawResume Convert2AnalyseRawResume2(Common.ParseModel.Text text)
        {
            try
            {
                if (text == null || text.Lines == null || text.Lines.Count <= 0)
                {
                    return null;
                }


                var opTiming = Timing.Start("OldDevide");
                Timing.Stop(opTiming);

                var timing = Timing.Start("NewDevide");

                var r = NewResumeParser.ResumeParser.ParseResume(text);
                Timing.Stop(timing);

                return r;
            }

            catch (Exception ex)
            {
                // Here text is known to be non-null because the null check above returns before
                // any call that could throw, so its content is logged with the exception.
                LoggerHelper.WriteException(text.Content, ex);
                return null;
            }
        }


        /// <summary>
        /// Builds the résumé one section at a time: find a paragraph, first by key field and then
        /// by view-model type when that finds no lines, prune fields that belong elsewhere, split
        /// into entries on anchor fields, and pass the entries to the matching ResumeBuilder
        /// setter.
        /// </summary>
        public AnalyseRawResume Convert2AnalyseRawResume(Common.ParseModel.Text text)
        {
            try
            {
                if (text == null || text.Lines == null || text.Lines.Count <= 0)
                {
                    return null;
                }

                var raw = new AnalyseRawResume();

                // Paragraph keys are set on raw before any section is fetched from text.
                ResumeBuilder.SetParagraphKey(raw, text);

                // The personal paragraph is copied before its probabilities of other paragraphs
                // are removed, so the pruning does not alter the paragraph returned by
                // GetParagraph.
                var personalInfomationParagraph = ParagraphHelper.RemoveOtherParagraphProbability(ParagraphHelper.RemoveOtherField(ParagraphHelper.GetParagraph(text, typeof(BaseInfoViewModel), "PersonalInfomation", 2, 1)).Copy());

                ResumeBuilder.SetPersonalInfomation(raw, personalInfomationParagraph);

                 
                var educationParagraph  = ParagraphHelper.GetParagraph(text, "KeyEducation", typeof(EduInfoViewModel), "EduInfo");
                if(educationParagraph==null||educationParagraph.Lines==null||educationParagraph.Lines.Count<=0)
                    educationParagraph = ParagraphHelper.GetParagraph(text, typeof(EduInfoViewModel), "EduInfo", 1, 1);

                educationParagraph = ParagraphHelper.RemoveOtherField(educationParagraph);
                // Education lines also drop fields matched by the "KeyHighestEducation" list
                // before being split into one entry per "School".
                educationParagraph = ParagraphHelper.RemoveOtherFieldByContainField(educationParagraph, "KeyHighestEducation".Split(',').ToList());

                var seducationParagraph = ParagraphHelper.RemoveOtherParagraphProbability(educationParagraph.Copy());
                ParagraphHelper.OutPutParagraph(new [] { seducationParagraph }, "Education1.txt");

                var educationParagraphs = ParagraphHelper.Subsection(seducationParagraph, 2, "School".Split(','));

        ParagraphHelper.OutPutParagraph(educationParagraphs, "Education2.txt");
                ResumeBuilder.SetEducations(raw, educationParagraphs);

                // The field list of the work paragraph is replaced with the raw and key
                // work-experience field names, so later pruning keeps exactly those fields.
                var workExperienceParagraph = ParagraphHelper.GetParagraph(text, typeof(WorkExperienceViewModel), "WorkExperience", 2, 2);
                workExperienceParagraph.FieldList.Clear();
                workExperienceParagraph.FieldList.AddRange(ParagraphHelper.GetParagraphFieldNameList(typeof(RawWorkExperience), "RawWorkExperience"));
                workExperienceParagraph.FieldList.AddRange(ParagraphHelper.GetParagraphFieldNameList(typeof(KeyWorkExperience), "KeyWorkExperience"));
                var starter = ParagraphHelper.RemoveOtherFieldLeniency(workExperienceParagraph);
                var ca1 = ParagraphHelper.GetParagraphFieldNameList(typeof(KeyCareerIntension), "KeyCareerIntension");
                var ca2 = ParagraphHelper.GetParagraphFieldNameList(typeof(KeyAppliedPosition), "KeyAppliedPosition");
                var ca3 = ParagraphHelper.GetParagraphFieldNameList(typeof(KeyCurrentWorkInfo), "KeyCurrentWorkInfo");
                var ca =new List<string>();
                ca.AddRange(ca1);
                ca.AddRange(ca2);
                ca.AddRange(ca3);

                // Fields from the career-intention, applied-position and current-work lists are
                // then passed to RemoveOtherFieldByContainField to prune the work paragraph before
                // it is split on "Date" and "Company" anchors.
                workExperienceParagraph = ParagraphHelper.RemoveOtherFieldByContainField(starter, ca
                    );
        ParagraphHelper.OutPutParagraph(new [] { workExperienceParagraph }, "WorkExperience1.txt");
                var workExperienceParagraphs = ParagraphHelper.Subsection(workExperienceParagraph, 3, "Date,Company".Split(','));
        ParagraphHelper.OutPutParagraph(workExperienceParagraphs, "WorkExperience2.txt");
                ResumeBuilder.SetWorkExperiencesNew(raw, workExperienceParagraphs);

                var careerIntensionParagraph = ParagraphHelper.RemoveOtherFieldLeniency(ParagraphHelper.GetParagraph(text, typeof(CareerIntensionViewModel), "CareerIntension", 2, 0));
                ResumeBuilder.SetCareerObjective(raw, careerIntensionParagraph);

                var currentJobParagraph = ParagraphHelper.Subsection(ParagraphHelper.RemoveOtherField(ParagraphHelper.GetParagraph(text, typeof(CurrentJobViewModel), "CurrentJob", 2, 0)), "Company".Split(','));
                // Only the first "Company" entry becomes the current job.
                if (currentJobParagraph != null && currentJobParagraph.Count > 0)
                    ResumeBuilder.SetCurrentJob(raw, currentJobParagraph[0]);
                ResumeBuilder.SetAdditionalInformation(raw, text);
                ResumeBuilder.SetOtherInfomation(raw, text);

                var languageSkillParagraph = ParagraphHelper.GetParagraph(text, "KeyLanguageSkill", typeof(LanguageSkillViewModel), "Language");
                if (languageSkillParagraph == null || languageSkillParagraph.Lines == null || languageSkillParagraph.Lines.Count <= 0)
                    languageSkillParagraph = ParagraphHelper.GetParagraph(text, typeof(LanguageSkillViewModel), "Language", 2, 2);

                languageSkillParagraph = ParagraphHelper.RemoveOtherField(languageSkillParagraph);
                var languageSkillParagraphs = ParagraphHelper.Subsection(languageSkillParagraph, 2, "Language".Split(','));
                ResumeBuilder.SetLanguageSkill(raw, languageSkillParagraphs);

                var itSkillParagraph = ParagraphHelper.GetParagraph(text, "KeySkill", typeof(ITSkillViewModel), "Skill");
                if (itSkillParagraph == null || itSkillParagraph.Lines == null || itSkillParagraph.Lines.Count <= 0)
                    itSkillParagraph = ParagraphHelper.GetParagraph(text, typeof(ITSkillViewModel), "Skill", 2, 2);
                itSkillParagraph = ParagraphHelper.RemoveOtherField(itSkillParagraph);
                var itSkillParagraphs = ParagraphHelper.Subsection(itSkillParagraph, 2, "Skill".Split(','));
                ResumeBuilder.SetITSkill(raw, itSkillParagraphs);

                var certificationParagraph = ParagraphHelper.GetParagraph(text, "KeyCertification", typeof(CertificationViewModel), "Certification");
                if (certificationParagraph == null || certificationParagraph.Lines == null || certificationParagraph.Lines.Count <= 0)
                    certificationParagraph = ParagraphHelper.GetParagraph(text, typeof(CertificationViewModel), "Certification", 2, 2);
                certificationParagraph = ParagraphHelper.RemoveOtherField(certificationParagraph);
                // Certification entries are split on the "Skill" anchor, the same anchor the IT
                // skill section uses.
                var certificationParagraphs = ParagraphHelper.Subsection(certificationParagraph, 2, "Skill".Split(','));
                ResumeBuilder.SetCertifications(raw, certificationParagraphs);

                var trainingParagraph = ParagraphHelper.GetParagraph(text, "KeyTraining", typeof(TrainingViewModel), "Training");
                if (trainingParagraph == null || trainingParagraph.Lines == null || trainingParagraph.Lines.Count <= 0)
                    trainingParagraph = ParagraphHelper.GetParagraph(text, typeof(TrainingViewModel), "Training", 2, 2);
                trainingParagraph = ParagraphHelper.RemoveOtherField(trainingParagraph);
                var trainingParagraphs = ParagraphHelper.Subsection(trainingParagraph, 2, "TrainingInstitution".Split(','));
                ResumeBuilder.SetTraingInfo(raw, trainingParagraphs);

                var projectExperienceParagraph = ParagraphHelper.GetParagraph(text, "ProjectExperience", typeof(ProjectExperienceViewModel), "Project");
                if (projectExperienceParagraph == null || projectExperienceParagraph.Lines == null || projectExperienceParagraph.Lines.Count <= 0)
                    projectExperienceParagraph = ParagraphHelper.GetParagraph(text, typeof(ProjectExperienceViewModel), "Project", 2, 2);
                projectExperienceParagraph = ParagraphHelper.RemoveOtherField(projectExperienceParagraph);
                List<Common.ParseModel.Paragraph> prpjectExperienceParagraphs = ParagraphHelper.Subsection(projectExperienceParagraph, 2, "ProjectName".Split(','));
                ResumeBuilder.SetProjectExperience(raw, prpjectExperienceParagraphs);
                ResumeBuilder.SetOtherInfo(raw, text);

                
                // Years of work experience are filled in only when blank and work experiences
                // exist: start dates that parse are collected, and the current year minus the
                // earliest start year is stored, so a start five years back gives "5"; if none
                // parse, the field stays blank.
                if (raw.PersonalInfomation != null && raw.PersonalInfomation.BaseInfo != null && string.IsNullOrWhiteSpace(raw.PersonalInfomation.BaseInfo.YearsOfWorkExperience) && raw.WorkExperiences != null && raw.WorkExperiences.Count > 0)
                {
                    var workExperienceStartingTimeArray = raw.WorkExperiences.Select(item => item.Value.workExpInfo.StartingDate);
                    var workExperienceStartingTimeList = new List<DateTime>();
                    foreach (var t in workExperienceStartingTimeArray)
                    {
                        DateTime date;
                        if (!string.IsNullOrWhiteSpace(t) && DateTime.TryParse(t, out date))
                        {
                            workExperienceStartingTimeList.Add(date);
                        }
                    }
                    if (workExperienceStartingTimeList.Count > 0)
                    {
                        raw.PersonalInfomation.BaseInfo.YearsOfWorkExperience = (DateTime.Now.Year - workExperienceStartingTimeList.Min().Year).ToString();
                    }
                }

                return raw;
            }
            catch (Exception ex)
            {
                // Any failure in any section discards the partly built résumé and returns null.
                LogHelper.AddLog(ex);
                return null;
            }
        }
    }
}

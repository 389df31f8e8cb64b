/*
 * Groups and looks up the parsed paragraphs of a raw resume, and turns the lines of its
 * work-experience paragraph into WorkExperienceViewModel entries. Paragraph lookup matches names
 * case-insensitively, and the uniting step joins several same-named paragraphs into one, keeping
 * each line index once. The birthday and gender checks return the list position of the first
 * PersonalInfomation paragraph when their phrases are found, or -1 otherwise. MergeWorkExperience
 * reads date and post-name phrases line by line, folds lines that share a start or end date into
 * one entry, and writes the non-empty entries back to resume.WorkExperience.
 */
using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.Common.Util;
using Daldezo.ResumeParse.Common.ViewModel;
using Daldezo.ResumeParse.NewResumeParser.Helper;
using Daldezo.ResumeParse.PhraseMarker;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Daldezo.ResumeParse.NewResumeParser.ResumeBuilder
{
    public partial class IterativeResumeBuilder
    {
        /// <summary>
        /// Returns every paragraph whose Name equals the key ignoring case, in list order; an empty
        /// list when none match.
        /// </summary>
        private List<Daldezo.ResumeParse.Common.ParseModel.Paragraph> FindParagraph(List<Daldezo.ResumeParse.Common.ParseModel.Paragraph> paragraphList, string paragraphKey)
        {
            return paragraphList.Where(item => item.Name.Equals(paragraphKey, StringComparison.OrdinalIgnoreCase)).ToList();
        }

        /// <summary>
        /// Looks up all paragraphs with the given name and joins them; yields null when no
        /// paragraph has that name.
        /// </summary>
        private Daldezo.ResumeParse.Common.ParseModel.Paragraph ParagraphUnite(List<Daldezo.ResumeParse.Common.ParseModel.Paragraph> paragraphList, string paragraphKey)
        {
            var paragraph = FindParagraph(paragraphList, paragraphKey);
            return ParagraphUnite(paragraph);
        }

        /// <summary>
        /// Builds a new paragraph carrying the first paragraph's name, type and FieldList
        /// reference, plus the lines of every paragraph in the list; null or empty input gives
        /// null.
        /// </summary>
        private Daldezo.ResumeParse.Common.ParseModel.Paragraph ParagraphUnite(List<Daldezo.ResumeParse.Common.ParseModel.Paragraph> list)
        {
            if (list != null && list.Count > 0)
            {
                Daldezo.ResumeParse.Common.ParseModel.Paragraph paragraph = new Common.ParseModel.Paragraph(list[0].Name, list[0].Type);
                paragraph.FieldList = list[0].FieldList;
                paragraph.Lines = new List<Daldezo.ResumeParse.Common.ParseModel.Line>();
                foreach (var item in list)
                {
                    foreach (var line in item.Lines)
                    {
                        // Lines are deduplicated by Index, so a line present in two paragraphs is
                        // kept once, in its first-seen position; e.g. inputs with indexes [1,2]
                        // and [2,3] give [1,2,3].
                        if (paragraph.Lines.Exists(l => l.Index == line.Index) == false)
                        {
                            paragraph.Lines.Add(line);
                        }
                    }
                }
                return paragraph;
            }
            return null;
        }

        /// <summary>
        /// Returns the position of the first PersonalInfomation paragraph only when that section
        /// holds a BirthdayText phrase and the After-type line nearest the gender line has a
        /// birthday phrase; otherwise -1.
        /// </summary>
        private int FindBirthdayParagraph(Daldezo.ResumeParse.Common.DataContracts.AnalyseRawResume resume)
        {
            var result = resume.ParagraphList.Where(item => item.Name == "PersonalInfomation").Select(item => new
            {
                p = item.Lines.Select(line => new
                {
                    p = line.Phreses.Find(p => string.Equals(p.Content, "BirthdayText", StringComparison.OrdinalIgnoreCase)),
                    Index = line.Index
                }).FirstOrDefault(item2 => item2.p != null)
            }).FirstOrDefault(item => item.p != null);
            if (result == null)
            {
                return -1;
            }
            // The gender phrase is matched case-sensitively, unlike BirthdayText above; with no
            // gender line, result2 stays null and the method returns -1.
            Line genderLine = resume.ParagraphList.Where(item => item.Name == "PersonalInfomation").SelectMany(item => item.Lines).FirstOrDefault(item => item.Phreses.Exists(item2 => string.Equals(item2.Content, "Gender", StringComparison.Ordinal)));
            int genderIndex = 0;
            if (genderLine != null)
            {
                genderIndex = genderLine.Index;
            }
            var result2 = genderLine != null ? resume.ParagraphList.Where(item => item.ParseType == ParseType.After).SelectMany(item => item.Lines).Select(item => new
            {
                p = item.Phreses.Find(p => IsBirthday(p)),
                Index = item.Index
            }).Select(item => new
            {
                space = Math.Abs(item.Index - genderIndex),
                refObj = item
            }).OrderBy(item => item.space).FirstOrDefault() : null;
            // Only the single nearest line is tested, so a birthday phrase on a farther After line
            // does not count.
            if (result2 != null && result2.refObj.p != null)
            {
                return resume.ParagraphList.FindIndex(item => item.Name == "PersonalInfomation");
            }
            return -1;
        }

        /// <summary>
        /// Returns the position of the first PersonalInfomation paragraph when any such paragraph
        /// has a line with a phrase exactly "Gender"; otherwise -1.
        /// </summary>
        private int FindGenderParagraph(Daldezo.ResumeParse.Common.DataContracts.AnalyseRawResume resume)
        {
            var result = resume.ParagraphList.Where(item => item.Name == "PersonalInfomation").Select(item => new
            {
                p = item.Lines.Select(line => new
                {
                    p = line.Phreses.Find(p => string.Equals(p.Content, "Gender", StringComparison.Ordinal)),
                    Index = line.Index
                }).FirstOrDefault(item2 => item2.p != null)
            }).FirstOrDefault(item => item.p != null);
            if (result == null)
            {
                return -1;
            }
            return resume.ParagraphList.FindIndex(item => item.Name == "PersonalInfomation");
        }

        /// <summary>
        /// Rebuilds resume.WorkExperience from the first WorkExperience paragraph; if there is
        /// none, the existing value is left untouched.
        /// </summary>
        public void MergeWorkExperience(Daldezo.ResumeParse.Common.DataContracts.AnalyseRawResume resume)
        {
            var workparagraph = resume.ParagraphList.FirstOrDefault(item => item.Name == "WorkExperience");
            if (workparagraph == null)
            {
                return;
            }
            // Only lines with a post-name phrase or a year-and-month phrase take part; other lines
            // in the section are ignored.
            var analyseList = workparagraph.Lines.Where(item => item.Phreses.Exists(p => JudgeIsPostName(p.Content)) || item.Phreses.Exists(p => JudgeIsYearAndMouth(p.Content))).ToList();
            var workexperienceDic = new Dictionary<int, Daldezo.ResumeParse.Common.ViewModel.WorkExperienceViewModel>();
            foreach (var item in analyseList)
            {
                // A default DateTime stands for a date that was not found, and later steps test
                // against it.
                DateTime beginning = new DateTime();
                DateTime end = new DateTime();
                string postname = "";
                if (item.Phreses.Any(p => JudgeIsYearAndMouth(p.Content)))
                {
                    // Dates are kept only when they parse and their year is later than the year 15
                    // years before now (in 2024, 2010 onward), then sorted ascending; if any
                    // phrase on the line is tagged ExcludeTime, the list becomes empty.
                    var matchList = item.Phreses.Where(p => JudgeIsYearAndMouth(p.Content)).Select(p => new
                    {
                        p = p,
                        DateTime = Daldezo.ResumeParse.Common.Util.DateTimeConverter.ParseDate(p.Content)
                    }).Where(p =>
                    {
                        if (p.DateTime != new DateTime())
                        {
                            return p.DateTime.Year > DateTime.Now.AddYears(-15).Year;
                        }
                        return false;
                    }).Select(p => p.DateTime).OrderBy(p => p).Where(p => item.Phreses.Exists(p2 => p2.Tags.Contains("ExcludeTime")) == false).ToList();
                    if (matchList != null && matchList.Count() > 0)
                    {
                        // The earliest date becomes the start and the second earliest the end, so
                        // with three dates the latest is not used; a single date serves as both.
                        beginning = matchList[0];
                        if (matchList.Count() == 1)
                        {
                            end = matchList[0];
                        }
                        else
                        {
                            end = matchList[1];
                        }
                    }
                }
                if (item.Phreses.Any(p => JudgeIsPostName(p.Content)))
                {
                    // Chooses the post name closest in phrase position to the phrase whose text is
                    // the end date as yyyy/MM; with no end date every distance is int.MaxValue, so
                    // the first post-name phrase wins.
                    var postnameNode = item.Phreses.Where(p => JudgeIsPostName(p.Content)).Select(p => new
                    {
                        p = p,
                        Index = item.Phreses.IndexOf(p)
                    }).Select(item2 => new
                    {
                        Space = (end == new DateTime() ? int.MaxValue : Math.Abs(item2.Index - item.Phreses.Find(p => p.Content == end.ToString("yyyy/MM")).Index)),
                        Node = item2
                    }).OrderBy(item2 => item2.Space).FirstOrDefault();
                    if (postnameNode != null)
                    {
                        postname = postnameNode.Node.p.Content;
                    }
                }
                // A line joins an existing entry when its start or end equals that entry's, and
                // default values compare equal too; the matched entry keeps its original line
                // index.
                var targetDic = workexperienceDic.Values.FirstOrDefault(p => p.StartingDate == beginning || p.EndingDate == end);
                if (targetDic != null)
                {
                    // Only found values overwrite the entry, so a line with a post name but no
                    // dates adds the position without clearing earlier dates.
                    if (beginning != new DateTime())
                    {
                        targetDic.StartingDate = beginning;
                    }
                    if (end != new DateTime())
                    {
                        targetDic.EndingDate = end;
                    }
                    if (string.IsNullOrWhiteSpace(postname) == false)
                    {
                        targetDic.Position = postname;
                        targetDic.IsEmpty = false;
                    }
                }
                else
                {
                    // A new entry is keyed by its line index, which also serves as its position
                    // for the ordering below; it counts as empty until it has a position.
                    var workItem = new Daldezo.ResumeParse.Common.ViewModel.WorkExperienceViewModel()
                    {
                        EndingDate = end,
                        StartingDate = beginning,
                        Position = postname,
                        decimalindexs = item.Index,
                        IsEmpty = string.IsNullOrWhiteSpace(postname)
                    };
                    workexperienceDic.Add(workItem.decimalindexs, workItem);
                }
            }
            // For each non-empty entry, the final step sums the ranks 0..n-1 of all n entries,
            // giving n(n-1)/2 for every entry (3 when n is 3); the stable sort therefore keeps the
            // dictionary's enumeration order.
            var result = workexperienceDic.Where(item => item.Value.IsEmpty == false).Select(item => new
            {
                source = item,
                sum = workexperienceDic.Select(p => new
                {
                    source = p,
                    distance = Math.Abs(p.Value.decimalindexs - item.Value.decimalindexs)
                }).OrderBy(p => p.distance).Select((p, i) => new
                {
                    Value = p.source.Value.decimalindexs < item.Value.decimalindexs ?
                           (p.source.Value.IsEmpty == false ?
                           p.source.Value.decimalindexs :
                           p.source.Value.decimalindexs + (1.0 / Math.Pow(2, i)))
                           : (p.source.Value.IsEmpty == false ? p.source.Value.decimalindexs + 0.5 : p.source.Value.decimalindexs + (1.0 / Math.Pow(2, i)) + 0.5),
                    source = p
                }).OrderBy(p => p.Value).Select((p, i) => new
                {
                    space = p.source.distance,
                    source = p
                }).OrderBy(p => p.space).Select((p, i) => new
                {
                    space = i,
                    source = p
                }).Sum(p => p.space)
            }).OrderBy(item => item.sum).Where(item => item.source.Value.IsEmpty == false).Select(item => item.source.Value).ToList();
            // The line index is only needed while ordering, so it is set back to zero before the
            // list is stored.
            result.ForEach(item => item.decimalindexs = default(int));
            resume.WorkExperience = result;
        }
    }
}

/*
 * Reaches internal static helpers of the resume parser assembly by reflection and checks them on
 * hand-made labelled phrases: the repeating-pattern finder, key/value label pairing, when a
 * pending start date goes stale, and two post-checks on the personal information and education
 * parts of a built resume. Every call goes through Call, which finds the type by full name and the
 * method by its exact parameter types, so a renamed type or changed signature fails at lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.Common.ViewModel;
using Daldezo.ResumeParse.NewResumeParser;
using Xunit;

namespace Resume.Tests
{
    /// <summary>
    /// The parts of the new resume builder (036) that run without its string table, which is not
    /// part of this source. They are internal, so they are reached by reflection.
    /// </summary>
    public class NewResumeParserTests
    {
        /// <summary>
        /// GetType with throwOnError true throws for a missing type; a missing overload makes
        /// GetMethod return null and Invoke then throws. Invoke writes out and ref results back
        /// into the args array, which the pattern test reads.
        /// </summary>
        private static object Call(string typeName, string method, Type[] parameterTypes, object[] args)
        {
            Type type = typeof(ResumeParser).Assembly.GetType("Daldezo.ResumeParse.NewResumeParser." + typeName, true);
            MethodInfo info = type.GetMethod(method, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, parameterTypes, null);
            return info.Invoke(null, args);
        }

        /// <summary>
        /// Used only to pick the post-check overloads by signature; the tests pass null for this
        /// argument.
        /// </summary>
        private static readonly Type TreeType = typeof(ResumeParser).Assembly.GetType("Daldezo.ResumeParse.NewResumeParser.DataStructure.ResumeTreeMatch", true);

        /// <summary>
        /// The phrase's field is its only candidate label, at the same probability in
        /// FieldProbability and in the dictionary.
        /// </summary>
        private static Phrase Labelled(string field, string content = "x")
        {
            return new Phrase { Content = content, FieldName = field, FieldProbability = 0.9, FieldProbabilityDic = new Dictionary<string, double> { { field, 0.9 } } };
        }

        [Fact]
        public void PatternReconizerFindsTheFieldSequenceThatRepeatsMost()
        {
            // Three work entries, each a start date, an end date and a company.
            var fields = new[] { "Date", "Date", "Company", "Date", "Date", "Company", "Date", "Date", "Company" };
            var phrases = fields.Select(f => Labelled(f)).ToList();
            var tags = new List<string> { "Date", "Date", "Company" };
            // The last slot is null because it is filled by the method through the by-ref list
            // parameter; 100 is the offset added to each reported index.
            var args = new object[] { phrases, tags, 100, null };
            var pattern = (string[])Call("Helper.PatternReconizer", "GetPattern",
                new[] { typeof(IEnumerable<Phrase>), typeof(List<string>), typeof(int), typeof(List<KeyValuePair<int, int>>).MakeByRefType() }, args);

            Assert.Equal(tags, pattern);
            // Each entry's range is reported in whole-text indexes (base 100).
            Assert.Equal(new[] { 100, 103, 106 }, ((List<KeyValuePair<int, int>>)args[3]).Select(r => r.Key));
            // Each range ends two after it starts, so both ends are inclusive over the three
            // phrases of an entry.
            Assert.All((List<KeyValuePair<int, int>>)args[3], r => Assert.Equal(r.Key + 2, r.Value));

            // A sequence met only once is no pattern.
            var once = new[] { "Date", "Company", "School" }.Select(f => Labelled(f)).ToList();
            // The overload taking a HashSet of tags returns null when no field sequence occurs
            // twice.
            Assert.Null(Call("Helper.PatternReconizer", "GetPattern", new[] { typeof(IEnumerable<Phrase>), typeof(HashSet<string>) },
                new object[] { once, new HashSet<string> { "Date", "Company" } }));
        }

        [Fact]
        public void AKeyLabelPairsOnlyWithTheValueLabelItNames()
        {
            // The method takes object parameters, so the label values are passed boxed.
            Func<string, string, bool> isPair = (key, value) => (bool)Call("Helper.KeyValuePairHelper", "IsKeyValuePair",
                new[] { typeof(object), typeof(object) }, new object[] { key, value });

            Assert.True(isPair(PhraseLabel.KeyCompany, PhraseLabel.Company));
            Assert.True(isPair(PhraseLabel.PersonalInformationKeyName, PhraseLabel.Name));
            // Pairing is directional and exact: the key label must come first and must name this
            // value label.
            Assert.False(isPair(PhraseLabel.KeyCompany, PhraseLabel.School));
            Assert.False(isPair(PhraseLabel.Company, PhraseLabel.KeyCompany));
        }

        [Fact]
        public void AStartDateWaitsForItsEndOverAtMostOneShortPhrase()
        {
            // Phrase 4 is a pending start; the question is whether phrase i may still end it.
            var phrases = Enumerable.Range(0, 8).Select(i => Labelled("Date", i == 5 ? "至" : "a long phrase")).ToList();
            Func<int, bool> stale = i => (bool)Call("ResumeParser", "IsUnpairedStartStale",
                new[] { typeof(List<Phrase>), typeof(List<int>), typeof(int), typeof(int) }, new object[] { phrases, new List<int> { 4 }, i, 3 });

            // Traced with a start pending at phrase 4: for i = 5 nothing lies between; for i = 6
            // only the short phrase 5 does, so the start still waits.
            Assert.False(stale(5));
            Assert.False(stale(6));
            // For i = 7 two phrases lie between, so the start is stale even though one of them is
            // short.
            Assert.True(stale(7));
            phrases[5].Content = "until today";
            // With phrase 5 lengthened, a single long phrase in between already makes the start
            // stale.
            Assert.True(stale(6));
        }

        [Fact]
        public void PostCheckStripsGenderWordsFromTheNameAndDropsARepeatedPhone()
        {
            var resume = new AnalyseRawResume
            {
                PersonalInfomation = new BaseInfoViewModel
                {
                    BaseInfo = new RawPersonalInformation { Name = "张三 男", Phone = "13800138000", AlternativePhone = "13800138000" }
                }
            };
            // The text and tree arguments are null, so this check is expected to work from the
            // resume alone.
            Call("ResumeBuilder.BackTrackingResumeBuilder", "PostCheckPersonalInfomation",
                new[] { typeof(AnalyseRawResume), typeof(Text), TreeType },
                new object[] { resume, null, null });

            // The gender word is removed but the space before it is kept, which is why the name
            // ends with a space.
            Assert.Equal("张三 ", resume.PersonalInfomation.BaseInfo.Name);
            Assert.Equal("13800138000", resume.PersonalInfomation.BaseInfo.Phone);
            // When the alternative phone repeats the main phone, the alternative is cleared and
            // the main one kept.
            Assert.Null(resume.PersonalInfomation.BaseInfo.AlternativePhone);
        }

        [Fact]
        public void PostCheckDropsEducationEntriesWithNoSchoolMajorOrDegree()
        {
            var resume = new AnalyseRawResume
            {
                Educations = new Dictionary<int, EduInfoViewModel>
                {
                    { 1, new EduInfoViewModel { EduInfo = new RawEducation { School = "北京大学" } } },
                    { 2, new EduInfoViewModel { EduInfo = new RawEducation { StartingDate = "2001" } } },
                    { 3, new EduInfoViewModel() },
                }
            };
            // Entry 2 has only a start date and entry 3 has no EduInfo at all, so the check must
            // cope with a null EduInfo.
            Call("ResumeBuilder.BackTrackingResumeBuilder", "PostCheckEducation",
                new[] { typeof(AnalyseRawResume), typeof(Text), TreeType },
                new object[] { resume, null, null });

            // The kept entry keeps its key 1; entries are removed, not renumbered.
            Assert.Equal(new[] { 1 }, resume.Educations.Keys);
        }
    }
}

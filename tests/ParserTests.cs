/*
 * Runs the parser on one short resume and checks both stages. These are the phrase list from Parse
 * and the structured resume that Convert2AnalyseRawResume builds from that result, then the
 * service converter. A last test calls ParagraphHelper directly on a hand-built paragraph.
 */
using System.Collections.Generic;
using System.Linq;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.ResumeParser;
using Daldezo.ResumeParse.Service.Common;
using Xunit;

namespace Resume.Tests
{
    /// <summary>
    /// 039 Parser: labelled text from the divider, the segmenter and the field probabilities, and the old builder's resume.
    /// </summary>
    public class ParserTests
    {
        /// <summary>
        /// Each section heading is followed by one record line. The education and work lines put a
        /// date range first, then values separated by double spaces.
        /// </summary>
        const string Resume = "个人信息\r\n姓名：张伟\r\n手机：13812345678\r\n邮箱：zhangwei@163.com\r\n"
            + "教育经历\r\n2008.09-2012.07  北京大学  计算机科学与技术  本科\r\n"
            + "工作经历\r\n2012.07-2015.06  北京百度网讯科技有限公司  软件工程师\r\n";

        [Fact]
        public void ParseGivesNamePhoneAndEmailPhrasesTheirTopFields()
        {
            var phrases = new Parser(Resume).Parse().ToPhraseList();

            // Phrase indexes must run from zero without gaps in list order. Each phrase's
            // FieldName and FieldProbability come from the highest entry in its dictionary.
            Assert.Equal(Enumerable.Range(0, phrases.Count), phrases.Select(p => p.Index));
            Assert.Equal("Name", phrases.Single(p => p.Content == "张伟").FieldName);
            Assert.Equal("Phone", phrases.Single(p => p.Content == "13812345678").FieldName);
            var email = phrases.Single(p => p.Content == "zhangwei@163.com");
            Assert.Equal("Email", email.FieldName);
            Assert.Equal(email.FieldProbabilityDic.Values.Max(), email.FieldProbability);
        }

        [Fact]
        public void Convert2AnalyseRawResumeFillsPersonalInformationAndEducation()
        {
            var parser = new Parser(Resume);

            // Convert2AnalyseRawResume is given the Parse result of the same parser instance.
            var resume = parser.Convert2AnalyseRawResume(parser.Parse());

            Assert.NotNull(resume);
            var baseInfo = resume.PersonalInfomation.BaseInfo;
            Assert.Equal(new[] { "张伟", "13812345678", "zhangwei@163.com" }, new[] { baseInfo.Name, baseInfo.Phone, baseInfo.Email });
            // Exactly one education entry is expected, with the date range split into start and
            // end dates.
            var education = Assert.Single(resume.Educations).Value.EduInfo;
            Assert.Equal(new[] { "北京大学", "计算机科学与技术", "本科", "2008.09", "2012.07" },
                new[] { education.School, education.Major, education.Degree, education.StartingDate, education.EndingDate });

            // The service's converter drops a 若邻 suffix from the name.
            baseInfo.Name = "张伟 若邻";
            Assert.Equal("张伟", Converter.AnalyseRawResume2OldRawResume(resume).PersonalInfomation.Name);
        }

        [Fact]
        public void RemoveOtherParagraphProbabilityLeavesEveryPhraseOnlyTheParagraphsFields()
        {
            var phrases = Enumerable.Range(0, 2).Select(i => new Phrase
            {
                Content = "北京大学", FieldName = "Name", FieldProbability = 0.6,
                FieldProbabilityDic = new Dictionary<string, double> { { "Name", 0.6 }, { "School", 0.4 } },
            }).ToList();
            var paragraph = new Paragraph("EduInfo") { FieldList = new List<string> { "School" }, Lines = new List<Line> { new Line { Phreses = phrases } } };

            // Both phrases start with Name on top, but the paragraph lists only School. Every
            // other key is removed, and FieldName moves to School although its probability was
            // lower.
            ParagraphHelper.RemoveOtherParagraphProbability(paragraph);

            Assert.All(phrases, p => Assert.Equal(new[] { "School" }, p.FieldProbabilityDic.Keys));
            Assert.All(phrases, p => Assert.Equal("School", p.FieldName));
        }
    }
}

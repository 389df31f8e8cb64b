/*
 * Builds TextDivide.Text on short strings and checks line and phrase offsets and tags. It then
 * checks the shipped corpora, the phrase analyzer's top field and the Chinese-name marker, all of
 * which read data shipped with those libraries.
 */
using System.Collections.Generic;
using System.Linq;
using Daldezo.ResumeParse.BayesianMatrix.PhraseAnalysis;
using Daldezo.ResumeParse.PhraseMarker;
using Xunit;
using ParsePhrase = Daldezo.ResumeParse.Common.ParseModel.Phrase;

namespace Resume.Tests
{
    /// <summary>
    /// Text division (042), phrase marking (037) and field probabilities (020) on their shipped data.
    /// </summary>
    public class TextDivisionTests
    {
        [Fact]
        public void TextSplitsLinesAndPhrasesWithOffsetsAndTagsEmail()
        {
            const string content = "张三  13812345678\r\n邮箱：zhangsan@163.com";
            var text = new Daldezo.ResumeParse.TextDivide.Text(content);

            // The first line is 15 characters plus CR LF, so the second starts at 17. Space runs
            // separate phrases and are not phrases themselves.
            Assert.Equal(new[] { 0, 17 }, text.Lines.Select(l => l.StartIndex));
            var phrases = text.Lines.SelectMany(l => l.Phrases).ToList();
            Assert.Equal(new[] { "张三", "13812345678", "邮箱", "zhangsan@163.com" }, phrases.Select(p => p.Content));
            // Offsets count from the start of the whole text. The number starts at 4, after two
            // characters and two spaces. The e-mail starts at 20, after 邮箱 and the full-width
            // colon, which yields no phrase.
            Assert.Equal(new[] { 0, 4, 17, 20 }, phrases.Select(p => p.StartIndex));
            Assert.True(phrases[3].Tagged("email"));
            Assert.True(phrases[2].Tagged(Daldezo.ResumeParse.TextDivide.TextDivideConstant.Tags.NONE));
        }

        [Fact]
        public void TextTagsSectionHeadingsAndSplitsDateRangesIntoDates()
        {
            // The heading line gets the section-start tag. The range splits into two dates at 5
            // and 15, since the heading is four characters plus LF and the dash with its spaces
            // takes three.
            var text = new Daldezo.ResumeParse.TextDivide.Text("教育背景\n2010.09 - 2014.06  北京大学");
            var phrases = text.Lines.SelectMany(l => l.Phrases).ToList();

            Assert.Equal(new[] { "教育背景", "2010.09", "2014.06", "北京大学" }, phrases.Select(p => p.Content));
            Assert.True(phrases[0].Tagged("教育背景开始"));
            Assert.All(phrases.Skip(1).Take(2), p => Assert.Contains(p.Tags, t => t.Contains("_date")));
            Assert.Equal(new[] { 5, 15 }, phrases.Skip(1).Take(2).Select(p => p.StartIndex));
        }

        [Fact]
        public void TitleAndMajorCorporaMatchTheirNamesInText()
        {
            Assert.Contains(Daldezo.ResumeParse.TextDivide.MetaData.corpusDict["Title"], c => c.Regex.IsMatch("高级软件工程师"));
            Assert.Contains(Daldezo.ResumeParse.TextDivide.MetaData.corpusDict["Major"], c => c.Regex.IsMatch("计算机科学与技术"));
        }

        [Fact]
        public void PhraseAnalyzerGivesPhoneAndSchoolTheirFieldsFromShippedData()
        {
            Assert.Equal("Phone", PhraseAnalyzer.GetOrderedPhraseFieldProbabilityDic("13698765432").First().Key);
            Assert.Equal("School", PhraseAnalyzer.GetOrderedPhraseFieldProbabilityDic("南京大学").First().Key);
        }

        [Fact]
        public void PhraseMarkerMarksChineseAndPinyinNames()
        {
            var chinese = new List<ParsePhrase> { new ParsePhrase { Content = "王小明" }, new ParsePhrase { Content = "李雷" } };
            var pinyin = new List<ParsePhrase> { new ParsePhrase { Content = "Java Developer" }, new ParsePhrase { Content = "Xiaoming Wang" } };

            // Tags are added to the phrases in place. For Latin text only the phrase read as a
            // pinyin name is tagged, not the job title.
            TextPhraseMarker.MarkChineseFamilyNamePhrase(chinese);
            TextPhraseMarker.MarkChineseFamilyNamePhrase(pinyin);

            Assert.All(chinese, p => Assert.Contains(Tag.ChineseName, p.Tags));
            Assert.DoesNotContain(Tag.ChineseName, pinyin[0].Tags);
            Assert.Contains(Tag.ChineseName, pinyin[1].Tags);
        }
    }
}

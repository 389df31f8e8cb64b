/*
 * Tests several library layers through their public entry points, with inputs built inline and
 * asserts on returned values. The layers are job filters matched against a resume, a resume built
 * from parser output, name and company normalizing, Solr add-document generation, the portal
 * cache, completion boosts, both normalizer copies, message ordering and data-contract validation.
 * Only the cache test uses shared state: the default cache under a fixed key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Xml.Linq;
using Garlavik.Ats.Model;
using Garlavik.Ats.Model.iPost;
using Garlavik.Messaging.Models;
using Garlavik.Portal.Caching;
using Garlavik.Resume.Utility;
using Xunit;
using Seeking = Garlavik.Daldezo.Services.DataContracts.Seeking;
using TextDivideUtil = Daldezo.ResumeParse.TextDivide.Util;
using NewParserUtil = Garlavik.Resume.NewParser.Util;

namespace Resume.Tests
{
    public class LibrariesTests
    {
        [Fact]
        public void AtsJobMatchesAResumeAgainstItsAgeAndDegreeFilters()
        {
            // The age filter rejects outside 20 to 30 and the degree filter needs at least 3. No
            // work-years filter is set, and the last assert shows MatchResume then reports no item
            // for it.
            var job = new Job();
            job.AgeFilter.MinValue = 20;
            job.AgeFilter.MaxValue = 30;
            job.AgeFilter.Schema = FilterSchema.Reject;
            job.DegreeFilter.MinValue = 3;
            // A birthday forty years back falls outside the age range, so the age item fails and
            // carries the reject schema. The degree item passes with entries 2 and 4 against the
            // minimum of 3.
            var resume = new UserResume
            {
                UserInfo = new UserInfo { Birthday = DateTime.Now.AddYears(-40) },
                EducationExperiences = new List<ResumeEducation> { new ResumeEducation { DegreeId = 2 }, new ResumeEducation { DegreeId = 4 } },
            };

            var results = job.MatchResume(resume);

            var age = results.Single(r => r.ItemName == "年龄");
            Assert.False(age.IsMatch);
            Assert.Equal(FilterSchema.Reject, age.Schema);
            Assert.True(results.Single(r => r.ItemName == "学历").IsMatch);
            Assert.DoesNotContain(results, r => r.ItemName == "工作年限");
        }

        [Fact]
        public void AtsResumeTakesAParsedResumesTextByItsLanguage()
        {
            // Simplified Chinese text puts the name in UserInfo.Name and gives LanguageStatus 1,
            // and SourceUri keeps only the scheme and host of the link.
            var parsed = new Seeking.Resume
            {
                Language = Seeking.ResumeLanguage.SimplifiedChinese,
                PersonalInfomation = new Seeking.PersonalInformation { Name = "王小明" },
                AdditionalInformation = new Seeking.AdditionalInformation(),
            };
            var chinese = new UserResume(parsed, "http://www.example.com/resume/1");
            Assert.Equal(1, chinese.LanguageStatus);
            Assert.Equal("王小明", chinese.UserInfo.Name);
            Assert.Equal("王小明", chinese.GetNameOrEmail());
            Assert.Equal("http://www.example.com", chinese.SourceUri);

            // The same parsed object is reused with English. The name moves to NameEn with
            // LanguageStatus 2, and a null AdditionalInformation is accepted. GetNameOrEmail
            // returns the name with its tab removed.
            parsed.Language = Seeking.ResumeLanguage.English;
            parsed.PersonalInfomation.Name = "Tom\tLee";
            parsed.AdditionalInformation = null;
            var english = new UserResume(parsed, "http://www.example.com/");
            Assert.Equal(2, english.LanguageStatus);
            Assert.Equal("Tom\tLee", english.UserInfo.NameEn);
            Assert.Equal("TomLee", english.GetNameOrEmail());
        }

        [Fact]
        public void NameTokenizerSplitsChineseCharactersAndLetterRuns()
        {
            // Latin letters are lower-cased and split at the hyphen and spaces, and each Chinese
            // character becomes its own token. An all-space input gives an empty result.
            Assert.Equal(new[] { "zhang", "san", "王", "小", "明" }, NameTokenizer.NameTokenize(" Zhang-San 王小明 "));
            Assert.Empty(NameTokenizer.NameTokenize("  "));
        }

        [Fact]
        public void CompanyNameNormalizerDropsBracketsAndLegalEndings()
        {
            // Legal endings and bracketed parts are dropped, and Latin names are trimmed and
            // lower-cased. A one-letter name with a legal ending normalizes to the empty string.
            Assert.Equal("北京百度网讯科技", CompanyNameNormalizer.Normalize("北京百度网讯科技有限公司"));
            Assert.Equal("acme", CompanyNameNormalizer.Normalize("Acme Ltd (Beijing)"));
            Assert.Equal("google", CompanyNameNormalizer.Normalize(" Google "));
            Assert.Equal(string.Empty, CompanyNameNormalizer.Normalize("A Inc."));
        }

        [Fact]
        public void ResumeUtilWritesTheSolrAddDocument()
        {
            // In the first dictionary, boost becomes a doc attribute, and the mv_ prefix splits
            // the comma list into one skill field per value. The tab in the name turns into a
            // space, and the empty value is left out. The second dictionary sets the updated flag
            // to false, and Single expects it to yield no doc.
            string xml = ResumeUtil.GenerateXML(new List<Dictionary<string, string>>
            {
                new Dictionary<string, string> { { "id", "1_2" }, { "boost", "1.5" }, { "mv_skill", "java,c#" }, { "name", "王\t小明" }, { "empty", "" } },
                new Dictionary<string, string> { { "id", "3" }, { ResumeUtil.DocForUpdatedFlagName, "false" } },
            });

            var doc = XElement.Parse(xml).Elements("doc").Single();
            Assert.Equal("1.5", (string)doc.Attribute("boost"));
            Assert.Equal(new[] { "id", "skill", "skill", "name" }, doc.Elements("field").Select(f => (string)f.Attribute("name")));
            Assert.Equal(new[] { "1_2", "java", "c#", "王 小明" }, doc.Elements("field").Select(f => f.Value));
        }

        [Fact]
        public void PortalCacheRunsTheLoaderOnceAndKeepsItsValue()
        {
            int calls = 0;
            // The second call finds the cached entry, so its loader never runs and both calls
            // return the same object.
            object first = CacheBase.DefaultCache.GetData("LibrariesTests", () => { calls++; return new object(); });
            object again = CacheBase.DefaultCache.GetData("LibrariesTests", () => { calls++; return new object(); });
            Assert.Same(first, again);
            Assert.Equal(1, calls);
            Assert.True(CacheBase.DefaultCache.IsExist("LibrariesTests"));
        }

        [Fact]
        public void ResumeBoostCountsTheFilledCompletionFields()
        {
            var empty = new Garlavik.Portal.Model.Resume { UserInfo = new Garlavik.Portal.Model.UserInfo() };
            var contact = new Garlavik.Portal.Model.Resume
            {
                UserInfo = new Garlavik.Portal.Model.UserInfo { UserName = "王小明", Phone = "13800138000", Sex = 1, City = 101 },
            };
            var anonymous = new Garlavik.Portal.Model.Resume
            {
                UserInfo = new Garlavik.Portal.Model.UserInfo { Sex = 1, City = 101 },
            };

            // Each added group of fields must raise the default boost strictly, from empty to sex
            // and city to name and phone as well.
            Assert.True(BoostUtil.GetCompletionBoost(contact) > BoostUtil.GetCompletionBoost(anonymous));
            Assert.True(BoostUtil.GetCompletionBoost(anonymous) > BoostUtil.GetCompletionBoost(empty));
            // Without a name, the name and phone count for nothing.
            Assert.Equal(BoostUtil.GetCompletionBoost(anonymous, false), BoostUtil.GetCompletionBoost(contact, false), 6);
        }

        [Fact]
        public void NewNormalizerMapsCurrencyAndDegreeTextToTheirIds()
        {
            // Both normalizer copies map currency and degree words to numeric ids, and 本科 and 学士
            // share one id. The new parser's copy also maps 中高级 to that id.
            Assert.Equal(1, TextDivideUtil.NewNormalizer.ParseCurrency("人民币"));
            Assert.Equal(2, TextDivideUtil.NewNormalizer.ParseCurrency("usd"));
            Assert.Equal(4, TextDivideUtil.NewNormalizer.ParseQualification("本科"));
            Assert.Equal(6, TextDivideUtil.NewNormalizer.ParseQualification("博士研究生"));
            Assert.Equal(4, TextDivideUtil.NewNormalizer.ParseQualification("学士"));
            Assert.Equal(4, NewParserUtil.NewNormalizer.ParseQualification("中高级"));
        }

        [Fact]
        public void NewNormalizersReadSalaryUnitsCompanyNamesMonthWordsGenderWordsAndEnglishNames()
        {
            // Salaries are read from digits with a unit, from Chinese numerals and from a k
            // suffix, and a trailing bracket is cut from a company name. The new parser's copy
            // reads Chinese and English month words and a two-digit year, maps gender words to 1
            // and 2, and picks the Latin name out of mixed text.
            Assert.Equal(8000, TextDivideUtil.NewNormalizer.ParseSalary("8000元"));
            Assert.Equal(3000, TextDivideUtil.NewNormalizer.ParseSalary("三千"));
            Assert.Equal("北京某某科技有限公司", TextDivideUtil.NewNormalizer.ParseCompanyName("北京某某科技有限公司(中关村)"));
            Assert.Equal(8000, NewParserUtil.NewNormalizer.ParseSalary("8000/月"));
            Assert.Equal(8000, NewParserUtil.NewNormalizer.ParseSalary("8k/月"));
            Assert.Equal(new DateTime(2015, 11, 1), NewParserUtil.NewNormalizer.ParseDate("2015年十一月"));
            Assert.Equal(new DateTime(2015, 3, 1), NewParserUtil.NewNormalizer.ParseDate("March 2015"));
            Assert.Equal(new DateTime(1998, 9, 1), NewParserUtil.NewNormalizer.ParseDate("98.09"));
            Assert.Equal(2, NewParserUtil.NewNormalizer.ParseGender("Female"));
            Assert.Equal(1, NewParserUtil.NewNormalizer.ParseGender("Male"));
            Assert.Equal("John Smith", NewParserUtil.NewNormalizer.ParseNameEN("张三 John Smith"));
        }

        [Fact]
        public void MessagesSortHighThenNormalThenLowAndALinkedResourceHasTheDefaultContentType()
        {
            // MessagePriorityComparer.Default orders High, then Normal, then Low. A linked
            // resource built from bytes alone takes the default MessageContentType.
            var priorities = new List<MessagePriority> { MessagePriority.Low, MessagePriority.Normal, MessagePriority.High };
            priorities.Sort(MessagePriorityComparer.Default);
            Assert.Equal(new[] { MessagePriority.High, MessagePriority.Normal, MessagePriority.Low }, priorities.ToArray());
            Assert.Equal(new MessageContentType().ToString(), new MessageLinkedResource(new byte[] { 1 }).ContentType?.ToString());
        }

        [Fact]
        public void ARecruitingJobOfTodayPassesItsDateRanges()
        {
            // Each property is validated alone through MemberName, so a start of today and an end
            // one month on must each pass their own attributes.
            var job = new Garlavik.Daldezo.Services.DataContracts.Recruiting.Job { StartingDate = DateTime.Today, EndingDate = DateTime.Today.AddMonths(1) };
            var results = new List<ValidationResult>();
            Assert.True(Validator.TryValidateProperty(job.StartingDate, new ValidationContext(job) { MemberName = "StartingDate" }, results));
            Assert.True(Validator.TryValidateProperty(job.EndingDate, new ValidationContext(job) { MemberName = "EndingDate" }, results));
        }
    }
}

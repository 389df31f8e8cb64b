using System;
using System.Collections.Generic;
using System.Linq;
using Garlavik.Ats.Model;
using Garlavik.Ats.Model.iPost;
using Xunit;
using Seeking = Garlavik.Daldezo.Services.DataContracts.Seeking;

namespace Resume.Tests
{
    public class LibrariesTests
    {
        [Fact]
        public void AtsJobMatchesAResumeAgainstItsAgeAndDegreeFilters()
        {
            var job = new Job();
            job.AgeFilter.MinValue = 20;
            job.AgeFilter.MaxValue = 30;
            job.AgeFilter.Schema = FilterSchema.Reject;
            job.DegreeFilter.MinValue = 3;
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

            parsed.Language = Seeking.ResumeLanguage.English;
            parsed.PersonalInfomation.Name = "Tom\tLee";
            var english = new UserResume(parsed, "http://www.example.com/");
            Assert.Equal(2, english.LanguageStatus);
            Assert.Equal("Tom\tLee", english.UserInfo.NameEn);
            Assert.Equal("TomLee", english.GetNameOrEmail());
        }
    }
}

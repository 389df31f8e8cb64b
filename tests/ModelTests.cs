/*
 * Checks that the reflection helper's field maps over the resume model hold the paragraphs,
 * sub-paragraphs and job types the parser relies on, and that every field name they yield is a
 * label the phrase marker can produce. A second test sends a resume with one education entry and
 * one work entry through the data-contract serializer and reads each value back.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.Common.ViewModel;
using Daldezo.ResumeParse.Service.Common;
using Xunit;

namespace Resume.Tests
{
    public class ModelTests
    {
        [Fact]
        public void ReflectHelperBuildsTheParsersFieldListsOverTheResumeModel()
        {
            // The assertions below index these results by name, so a paragraph or job type that
            // disappears fails the test just as a missing field does.
            var paragraphs = ReflectHelper.GetAllParagraphField(typeof(AnalyseRawResume));
            var subParagraphs = ReflectHelper.GetAllSubParagraphField(typeof(AnalyseRawResume));
            var jobTypes = ReflectHelper.GetAllJobTypeField(typeof(AnalyseRawResume));
            var fields = ReflectHelper.GetAllField(typeof(AnalyseRawResume), "AnalyseRawResume");

            // A paragraph holds both a value field and its key field, as School and KeySchool show
            // here.
            Assert.Contains("School", paragraphs["Education"]);
            Assert.Contains("KeySchool", paragraphs["Education"]);
            Assert.Contains("Name", paragraphs["PersonalInfomation"]);
            Assert.Contains("PersonalInformationKeyName", paragraphs["PersonalInfomation"]);
            Assert.Contains("CertificationName", paragraphs["Certification"]);
            Assert.Contains("Course", paragraphs["TraingInfo"]);
            Assert.Contains("Company", paragraphs["JobInfo"]);
            // The same field name, Company, may sit both in a paragraph (JobInfo) and in a
            // sub-paragraph (WorkExperience).
            Assert.Contains("Company", subParagraphs["WorkExperience"]);
            Assert.Contains("ProjectName", subParagraphs["ProjectExperience"]);
            Assert.Contains("Salary", subParagraphs["CareerObjective"]);
            Assert.Contains("KeyCurrentCompany", subParagraphs["CurrentJob"]);
            Assert.Contains("KeyAppliedPositionTitle", subParagraphs["AppliedPosition"]);
            // 039 ParagraphFilter indexes these five job types directly.
            foreach (string jobType in new[] { "CareerObjective", "CurrentJob", "AppliedPosition", "ProjectExperience", "WorkExperience" })
            {
                // Only requires at least one field per job type, since which fields each holds is
                // not fixed here.
                Assert.NotEmpty(jobTypes[jobType]);
            }
            // Every field name is a label the phrase marker can give.
            var labels = PhraseLabel.GetAllFields();
            // Flattens every field list, keeps the names missing from the label set and expects
            // none; Distinct only keeps a name shared by several paragraphs from repeating in the
            // failure message.
            Assert.Empty(fields.Values.SelectMany(f => f).Where(f => !labels.Contains(f)).Distinct());
        }

        [Fact]
        public void ResumeWithEducationAndWorkExperienceSurvivesDataContractRoundTrip()
        {
            // The text given under the "WorkExperience" key comes back as WorkExperienceText, so
            // the constructor's dictionary carries paragraph texts.
            var resume = new AnalyseRawResume(new Dictionary<string, string> { { "WorkExperience", "2010-2012 某公司 工程师" } });
            resume.ResumeLanguage = ResumeLanguage.Chinese;
            resume.Educations = new Dictionary<int, EduInfoViewModel>
            {
                { 0, new EduInfoViewModel { EduInfo = new RawEducation { School = "北京大学", Degree = "本科", StartingDate = "2006.9" }, KeyEduInfo = new KeyEducation { KeySchool = "学校" } } }
            };
            resume.WorkExperiences = new Dictionary<int, WorkExperienceViewModel>
            {
                { 0, new WorkExperienceViewModel { workExpInfo = new RawWorkExperience { Company = "某公司", JobTitle = "工程师" }, workExpKey = new KeyWorkExperience { KeyCompany = "公司" } } }
            };

            var serializer = new DataContractSerializer(typeof(AnalyseRawResume));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, resume);
            // Rewinds the stream so ReadObject starts at the written XML rather than at its end.
            stream.Position = 0;
            var copy = (AnalyseRawResume)serializer.ReadObject(stream);

            // Each value is compared on the deserialized copy, so a member the serializer skips
            // would come back null or default and fail here.
            Assert.Equal(ResumeLanguage.Chinese, copy.ResumeLanguage);
            Assert.Equal("2010-2012 某公司 工程师", copy.WorkExperienceText);
            Assert.Equal("北京大学", copy.Educations[0].EduInfo.School);
            Assert.Equal("2006.9", copy.Educations[0].EduInfo.StartingDate);
            Assert.Equal("学校", copy.Educations[0].KeyEduInfo.KeySchool);
            Assert.Equal("某公司", copy.WorkExperiences[0].workExpInfo.Company);
            Assert.Equal("工程师", copy.WorkExperiences[0].workExpInfo.JobTitle);
            Assert.Equal("公司", copy.WorkExperiences[0].workExpKey.KeyCompany);
        }
    }
}

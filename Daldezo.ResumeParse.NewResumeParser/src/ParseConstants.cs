using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.Common.ParagraphCommon;

namespace Daldezo.ResumeParse.NewResumeParser
{
    // The constant classes the parser's files name. Field names are labels of PhraseLabel and
    // section names are those of ResumeParagraphNames; where a file has a twin in the resume
    // parser (039), the twin's literal decides the value.

    /// <summary>
    /// Personal-information fields matched by ParagraphTreeMatch; each value is the label whose
    /// check the matching case applies (an ID-card check for AddressPostalcode, a postal-code
    /// check for AddressName, ...). They are case labels, so they must stay distinct.
    /// </summary>
    internal static class ResumeFieldNames
    {
        internal const string PersonName = PhraseLabel.Name;
        internal const string PersonNameKey = PhraseLabel.PersonalInformationKeyName;
        internal const string TelePhone = PhraseLabel.Phone;
        internal const string Email = PhraseLabel.Email;
        internal const string EmailKey = PhraseLabel.KeyEmail;
        internal const string Gender = PhraseLabel.Gender;
        internal const string GenderKey = PhraseLabel.KeyGender;
        internal const string Birthday = PhraseLabel.Date;
        internal const string BirthdayKey = PhraseLabel.KeyBirthday;
        internal const string Nationality = PhraseLabel.Nation;
        internal const string NationalityKey = PhraseLabel.KeyNation;
        internal const string HireType = PhraseLabel.Height;
        internal const string HireTypeKey = PhraseLabel.KeyHeight;
        internal const string RegisteredResidenceType = PhraseLabel.HuKou;
        internal const string Graduate = PhraseLabel.KeyMajor;
        internal const string Major = PhraseLabel.Major;
        internal const string AddressName = PhraseLabel.Postcode;
        internal const string AddressPostalcode = PhraseLabel.IDNumber;
    }

    internal static class ParagraphNames
    {
        internal const string PersonalInfo = ResumeParagraphNames.PersonalInfomation_Paragraph;
    }

    internal static class ParagraphNameDefinition
    {
        internal const string Education = ResumeParagraphNames.Education_Paragraph;
        internal const string Cultural = ResumeParagraphNames.TraingInfo_Paragraph;
    }

    internal static class ENameOfParagraph
    {
        internal const string Education = ResumeParagraphNames.Education_Paragraph;
        internal const string TrainingInformation = ResumeParagraphNames.TraingInfo_Paragraph;
    }

    internal static class ParseConstants
    {
        internal const string LOCATIONTYPE_EDUCATION = ResumeParagraphNames.Education_Paragraph;
    }

    /// <summary>
    /// AssignedField may hold a section and a field joined by this separator
    /// ("WorkExperience:Company").
    /// </summary>
    internal static class SpecialChar
    {
        internal const string AssignSeperator = ":";
    }

    /// <summary>
    /// Section names of the reflected AnalyseRawResume tables and the padding field, as in 039's
    /// ParagraphFieldHelper. Name, Email and PersonalSituation key ParserFieldDic, which is read by
    /// section name; its lists hold personal-information fields.
    /// </summary>
    internal static class FieldNameDefine
    {
        internal const string Name = PhraseLabel.Name;
        internal const string Email = PhraseLabel.Email;
        internal const string PersonalSituation = ResumeParagraphNames.PersonalInfomation_Paragraph;

        internal const string AlbumParagraph = "Default";
        internal const string OriginalIndustryParagraph = "Date";
        internal const string AwardExperienceParagraph = ResumeParagraphNames.ProjectExperience_Paragraph;
        internal const string TopKeywordParagraph = "JobInfo";
        internal const string CertificateParagraph = ResumeParagraphNames.InternShipExperience_Paragraph;
        internal const string EducationExperienceParagraph = ResumeParagraphNames.WorkExperience_Paragraph;
        internal const string TargetParagraph = ResumeParagraphNames.Certification_Paragraph;
        internal const string ProjectParagraph = ResumeParagraphNames.Education_Paragraph;
        internal const string TrainingExperienceParagraph = ResumeParagraphNames.TraingInfo_Paragraph;
        internal const string EmploymentExperienceParagraph = ResumeParagraphNames.CurrentJob_Paragraph;
        internal const string SelfEvaluationParagraph = ResumeParagraphNames.AppliedPosition_Paragraph;
        internal const string ProfessionalInformationParagraph = ResumeParagraphNames.PersonalInfomation_Paragraph;
        internal const string COMMON = PhraseLabel.Date;

        internal const string MainCity = PhraseLabel.Address;
        internal const string ForeignCity = PhraseLabel.Address;
        internal const string AccountLocation = PhraseLabel.HuKou;
        internal const string OtherCity = PhraseLabel.Postcode;
        internal const string ChineseCity = PhraseLabel.Address;
        internal const string Gender = PhraseLabel.Gender;
        internal const string Nationality = PhraseLabel.Nationality;
        internal const string Ethnicity = PhraseLabel.Nation;
        internal const string Brith = PhraseLabel.Date;
        internal const string CurrentIndustry = PhraseLabel.YearsOfWorkExperience;
        internal const string TargetArea = PhraseLabel.Address;
        internal const string TargetFunction = PhraseLabel.PoliticalStatus;
        internal const string MonthlySalary = PhraseLabel.Age;
        internal const string CurrentProvince = PhraseLabel.Address;
        internal const string TargetProvince = PhraseLabel.HuKou;
        internal const string ForeignProvinceTo = PhraseLabel.Nationality;
        internal const string ManyambitowNarodowosci = PhraseLabel.Nation;
        internal const string MaritalStatus = PhraseLabel.MaritalStatus;
        internal const string OutsideContact = PhraseLabel.IMAccount;
        internal const string OutsidePhone = PhraseLabel.Phone;
        internal const string AccountLocationTo = PhraseLabel.HuKou;
    }

    /// <summary>
    /// Labels that steer the education split (ResumeTreeMatch.DivideEducation).
    /// </summary>
    internal static class ParagraphPhraseFieldKey
    {
        internal const string FiledKeyBasic = "Key";
        internal const string FiedlTimeGrammar = PhraseLabel.Date;
        internal const string FieldTime = PhraseLabel.Date;
        internal const string FieldName = PhraseLabel.Name;
        internal const string FieldKeyPosition = PhraseLabel.KeyJobTitle;
        internal const string FieldKeyOrganization = PhraseLabel.KeySchool;
        internal const string FieldKeySubject = PhraseLabel.KeyMajor;
        internal const string FieldKeyDegree = PhraseLabel.KeyDegree;
        internal const string FieldKeyProject = PhraseLabel.KeyProjectName;
        internal const string FieldKeyJobDescription = PhraseLabel.KeyJobDescription;
        internal const string FieldKeyCourse = PhraseLabel.KeyCourse;
        internal const string FieldKeyCoursePrefix = "Key";
        internal const string FieldKeyCourseDetail = PhraseLabel.Course;
    }

    /// <summary>
    /// Labels that steer the work split (ResumeTreeMatch.DivideWorkExperience); the date label is counted through
    /// time ranges, two indexes per entry.
    /// </summary>
    internal static class GlobalConst
    {
        internal const string 教育经历 = PhraseLabel.Date;
        internal const string Content = PhraseLabel.Description;
    }

    /// <summary>
    /// Labels that steer the generic split (ResumeTreeMatch.DivideParagraphMainRange).
    /// </summary>
    internal static class SRKeys
    {
        internal const string Item = PhraseLabel.Date;
    }

    internal static class DatumKeys
    {
        internal const string Title = PhraseLabel.JobTitle;
        internal const string Description = PhraseLabel.JobDescription;
        internal const string Detail = PhraseLabel.Description;
    }

    internal static class OtherKeys
    {
        internal const string OtherKey_CompanyName = PhraseLabel.Company;
    }

    /// <summary>
    /// The end-of-field tag: of tied patterns, one that holds it is preferred
    /// (PatternReconizer.GetPatternWithinLength, which nothing calls).
    /// </summary>
    internal static class Constants
    {
        internal const string TagLabel_FieldEND = "FieldEND";
    }
}

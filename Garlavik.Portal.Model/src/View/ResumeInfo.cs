/*
 * View models that hold a resume for display, with most text fields paired with an English "En"
 * twin. Resume ties the section objects together. Display-ready strings are computed on every read
 * and never stored. The Html properties HTML-encode free text and then turn "\n" into "<br/>".
 * Intention flattens its category lists into joined strings: names with "/" and ids with ",". A
 * separate Language enum sits in the parent namespace and shares its name with the Language class
 * here.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace Garlavik.Portal.Model.View
{
    /// <summary>
    /// Flat personal details. Each coded value (document type, HuKou, nationality, country,
    /// province, city) is kept as an id beside its Chinese and English names, so a view can show
    /// either language without a lookup.
    /// </summary>
    public class BasicInfo
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string UserNameEn { get; set; }
        public int Sex { get; set; }
        public int Year { get; set; }
        public int Month { get; set; }
        public int Day { get; set; }
        public int Marriage { get; set; }
        public int DocumentType { get; set; }
        public string DocumentTypeName { get; set; }
        public string DocumentTypeNameEn { get; set; }
        public string DocumentNumber { get; set; }
        /// <summary>
        /// Nullable, unlike NationalityId and the other ids, so a missing value reads as null
        /// rather than 0.
        /// </summary>
        public int? HuKouId { get; set; }
        public string HuKouName { get; set; }
        public string HuKouNameEn { get; set; }
        public int NationalityId { get; set; }
        public string NationalityName { get; set; }
        public string NationalityNameEn { get; set; }
        public string Phone { get; set; }
        public string AlternativePhone { get; set; }
        public int Country { get; set; }
        public string CountryName { get; set; }
        public string CountryNameEn { get; set; }
        public int Province { get; set; }
        public string ProvinceName { get; set; }
        public string ProvinceNameEn { get; set; }
        public int City { get; set; }
        public string CityName { get; set; }
        public string CityNameEn { get; set; }
        public string Address { get; set; }
        public string AddressEn { get; set; }
        public string Postcode { get; set; }
        public string PhotoUrl { get; set; }
        public int Status { get; set; }
        public int WorkYears { get; set; }
        /// <summary>
        /// An int rather than a bool, and nothing here limits it to 0 or 1.
        /// </summary>
        public int IsShowPhoto { get; set; }
    }

    /// <summary>
    /// One school entry linked to its resume by ResumeId.
    /// </summary>
    public class Education
    {
        public int Id { get; set; }
        public int ResumeId { get; set; }
        public int DegreeId { get; set; }
        public string Degree { get; set; }
        public string DegreeEn { get; set; }
        public int MajorId { get; set; }
        public string Major { get; set; }
        public string MajorEn { get; set; }
        public int SchoolId { get; set; }
        public string School { get; set; }
        public string SchoolEn { get; set; }
        /// <summary>
        /// Year and month parts are strings, so nothing here parses or range-checks them. Sorting
        /// them as text puts "10" before "9".
        /// </summary>
        public string StartYear { get; set; }
        public string StartMonth { get; set; }
        public string EndYear { get; set; }
        public string EndMonth { get; set; }
    }

    /// <summary>
    /// One job entry linked to its resume by ResumeId. Its coded fields follow the same
    /// id-plus-two-names pattern as BasicInfo, and the four Html properties derive markup from the
    /// free-text fields.
    /// </summary>
    public class Experience
    {
        public int Id { get; set; }
        public int ResumeId { get; set; }
        public string StartYear { get; set; }
        public string StartMonth { get; set; }
        public string EndYear { get; set; }
        public string EndMonth { get; set; }
        public string Company { get; set; }
        public string CompanyEn { get; set; }
        public int IndustryId { get; set; }
        public string IndustryName { get; set; }
        public string IndustryNameEn { get; set; }
        public int CompanyTypeId { get; set; }
        public string CompanyTypeName { get; set; }
        public string CompanyTypeNameEn { get; set; }
        public string Role { get; set; }
        public string RoleEn { get; set; }
        public int CountryId { get; set; }
        public string CountryName { get; set; }
        public string CountryNameEn { get; set; }
        public int ProvinceId { get; set; }
        public string ProvinceName { get; set; }
        public string ProvinceNameEn { get; set; }
        public int CityId { get; set; }
        public string CityName { get; set; }
        public string CityNameEn { get; set; }
        public int SalaryType { get; set; }
        public string SalaryTypeName { get; set; }
        public string SalaryTypeNameEn { get; set; }
        /// <summary>
        /// A string beside the int SalaryType, so the amount is never parsed or checked as a number
        /// here.
        /// </summary>
        public string Salary { get; set; }
        public string Responsibility { get; set; }
        public string ResponsibilityEn { get; set; }
        public string ReportObject { get; set; }
        public string ReportObjectEn { get; set; }
        /// <summary>
        /// The only free-text field here without an En counterpart.
        /// </summary>
        public string Subordinate { get; set; }
        public string Achievement { get; set; }
        public string AchievementEn { get; set; }
        /// <summary>
        /// Only "\n" is replaced, so a "\r\n" break keeps its "\r" before the "&lt;br/&gt;". The
        /// text is HTML-encoded first, so any markup already in Responsibility is shown as
        /// text. Null and empty both give "".
        /// </summary>
        public string ResponsibilityHtml
        {
            get
            {
                if (string.IsNullOrEmpty(Responsibility)) return "";
                // Encoding has to come before the replace. In the other order the inserted "<br/>"
                // would itself be encoded and show up as literal text. For example, "a<b\nc" gives
                // "a&lt;b<br/>c".
                return WebUtility.HtmlEncode(Responsibility).Replace("\n", "<br/>");
            }
        }
        /// <summary>
        /// Same transform as ResponsibilityHtml, applied to ResponsibilityEn.
        /// </summary>
        public string ResponsibilityHtmlEn
        {
            get
            {
                if (string.IsNullOrEmpty(ResponsibilityEn)) return "";
                return WebUtility.HtmlEncode(ResponsibilityEn).Replace("\n", "<br/>");
            }
        }
        /// <summary>
        /// HTML-encodes Achievement, then turns each "\n" into "&lt;br/&gt;". For example
        /// "a\nb" becomes "a&lt;br/&gt;b". Null or empty gives "".
        /// </summary>
        public string AchievementHtml
        {
            get
            {
                if (string.IsNullOrEmpty(Achievement)) return "";
                return WebUtility.HtmlEncode(Achievement).Replace("\n", "<br/>");
            }
        }
        /// <summary>
        /// Same transform as AchievementHtml, applied to AchievementEn.
        /// </summary>
        public string AchievementHtmlEn
        {
            get
            {
                if (string.IsNullOrEmpty(AchievementEn)) return "";
                return WebUtility.HtmlEncode(AchievementEn).Replace("\n", "<br/>");
            }
        }
    }

    /// <summary>
    /// One skill entry for a resume. UsedYears is an int, while LastYear is kept as a string.
    /// </summary>
    public class Skill
    {
        public int Id { get; set; }
        public int ResumeId { get; set; }
        public int SkillId { get; set; }
        public string SkillName { get; set; }
        public int UsedYears { get; set; }
        public string LastYear { get; set; }
        public int LevelId { get; set; }
        public string LevelName { get; set; }
        public string LevelNameEn { get; set; }
    }

    /// <summary>
    /// Job preferences. The three lists must be set before any joined-name or id property is read,
    /// because foreach over a null list throws NullReferenceException. An empty list yields "".
    /// </summary>
    public class Intention
    {
        public List<Garlavik.Category.Model.Area> LocationList { get; set; }
        public List<Garlavik.Category.Model.Industry> IndustryList { get; set; }
        public List<Garlavik.Category.Model.JobFunction> RoleList { get; set; }
        public int JobType { get; set; }
        public int StartTime { get; set; }
        public int SalaryType { get; set; }
        public string Salary { get; set; }
        /// <summary>
        /// Joins Industry names with "/". For example, names "IT" and "Finance" give "IT/Finance",
        /// and a single item gives just its name.
        /// </summary>
        public string IndustryNames
        {
            get
            {
                string result = "";
                foreach (Garlavik.Category.Model.Industry item in IndustryList)
                {
                    // The separator check tests whether result is still empty, not whether this is
                    // the first item. If the first name is null or empty, result stays empty and
                    // the next name gets no "/". So "", "A", "B" gives "A/B".
                    result += string.IsNullOrEmpty(result) ? item.Name : "/" + item.Name;
                }
                return result;
            }
        }
        /// <summary>
        /// English version of IndustryNames, with the same "/" joining and the same empty-name
        /// behaviour.
        /// </summary>
        public string IndustryNameEns
        {
            get
            {
                string result = "";
                foreach (Garlavik.Category.Model.Industry item in IndustryList)
                {
                    result += string.IsNullOrEmpty(result) ? item.NameEn : "/" + item.NameEn;
                }
                return result;
            }
        }

        /// <summary>
        /// Joins Area ids with ",", the id-list format, unlike the "/" used for names. For example,
        /// ids 3 and 15 give "3,15".
        /// </summary>
        public string LocationIds
        {
            get
            {
                string result = "";
                foreach (Garlavik.Category.Model.Area item in LocationList)
                {
                    // An int's ToString is never empty, so from the second id onward the comma is
                    // always added.
                    result += string.IsNullOrEmpty(result) ? item.Id.ToString() : "," + item.Id.ToString();
                }
                return result;
            }
        }

        /// <summary>
        /// Same comma-joined id list as LocationIds, built from RoleList.
        /// </summary>
        public string RoleIds
        {
            get
            {
                string result = "";
                foreach (Garlavik.Category.Model.JobFunction item in RoleList)
                {
                    result += string.IsNullOrEmpty(result) ? item.Id.ToString() : "," + item.Id.ToString();
                }
                return result;
            }
        }
        /// <summary>
        /// Location names joined with "/". An empty or null name is skipped in the same way as in
        /// IndustryNames.
        /// </summary>
        public string LocationNames
        {
            get
            {
                string result = "";
                foreach (Garlavik.Category.Model.Area item in LocationList)
                {
                    result += string.IsNullOrEmpty(result) ? item.Name : "/" + item.Name;
                }
                return result;
            }
        }
        /// <summary>
        /// English version of LocationNames.
        /// </summary>
        public string LocationNameEns
        {
            get
            {
                string result = "";
                foreach (Garlavik.Category.Model.Area item in LocationList)
                {
                    result += string.IsNullOrEmpty(result) ? item.NameEn : "/" + item.NameEn;
                }
                return result;
            }
        }
        /// <summary>
        /// JobFunction names from RoleList joined with "/".
        /// </summary>
        public string RoleNames
        {
            get
            {
                string result = "";
                foreach (Garlavik.Category.Model.JobFunction item in RoleList)
                {
                    result += string.IsNullOrEmpty(result) ? item.Name : "/" + item.Name;
                }
                return result;
            }
        }
        /// <summary>
        /// English version of RoleNames.
        /// </summary>
        public string RoleNameEns
        {
            get
            {
                string result = "";
                foreach (Garlavik.Category.Model.JobFunction item in RoleList)
                {
                    result += string.IsNullOrEmpty(result) ? item.NameEn : "/" + item.NameEn;
                }
                return result;
            }
        }
    }

    /// <summary>
    /// One language entry for a resume. It has two separate levels, LevelId and OralLevelId, each
    /// with Chinese and English names.
    /// </summary>
    public class Language
    {
        public int Id { get; set; }
        public int ResumeId { get; set; }
        public int LanguageId { get; set; }
        public string LanguageName { get; set; }
        public string LanguageNameEn { get; set; }
        public int LevelId { get; set; }
        public string LevelName { get; set; }
        public string LevelNameEn { get; set; }
        public int OralLevelId { get; set; }
        public string OralLevelName { get; set; }
        public string OralLevelNameEn { get; set; }
    }

    /// <summary>
    /// Remaining resume fields: intended job type, currency, salary, start time, self-evaluation,
    /// language grade and an experience detail text. Each coded field again carries an id with two
    /// names.
    /// </summary>
    public class Other
    {
        public int ResumeId { get; set; }
        public int IntendJobTypeId { get; set; }
        public string IntendJobTypeName { get; set; }
        public string IntendJobTypeNameEn { get; set; }
        public int IntendCurrenyTypeId { get; set; }
        public string IntendCurrenyTypeName { get; set; }
        public string IntendCurrenyTypeNameEn { get; set; }
        public string IntendSalary { get; set; }
        public int StartWorkId { get; set; }
        public string StartWorkName { get; set; }
        public string StartWorkNameEn { get; set; }
        public string SelfEvaluation { get; set; }
        public string SelfEvaluationEn { get; set; }
        public int LanguageGradeId { get; set; }
        public string LanguageGradeName { get; set; }
        public string LanguageGradeNameEn { get; set; }
        public string ExperienceDetail { get; set; }
        public string ExperienceDetailEn { get; set; }
        /// <summary>
        /// The text is HTML-encoded, then each "\n" becomes "&lt;br/&gt;".
        /// Null or empty gives "".
        /// </summary>
        public string ExperienceDetailHtml
        {
            get 
            { 
                if (string.IsNullOrEmpty(ExperienceDetail)) return "";
                return WebUtility.HtmlEncode(ExperienceDetail).Replace("\n", "<br/>"); 
            }
        }

        /// <summary>
        /// Same transform as ExperienceDetailHtml, applied to ExperienceDetailEn.
        /// </summary>
        public string ExperienceDetailHtmlEn
        {
            get
            {
                if (string.IsNullOrEmpty(ExperienceDetailEn)) return "";
                return WebUtility.HtmlEncode(ExperienceDetailEn).Replace("\n", "<br/>");
            }
        }
        /// <summary>
        /// Converts SelfEvaluation line breaks to "&lt;br/&gt;" after HTML encoding. Null or
        /// empty gives "".
        /// </summary>
        public string SelfEvaluationHtml
        {
            get
            {
                if (string.IsNullOrEmpty(SelfEvaluation)) return "";
                // Same order as the other Html properties: encode first, then insert "<br/>". So
                // "x & y\nz" gives "x &amp; y<br/>z".
                return WebUtility.HtmlEncode(SelfEvaluation).Replace("\n", "<br/>");
            }
        }

        /// <summary>
        /// Same transform as SelfEvaluationHtml, applied to SelfEvaluationEn.
        /// </summary>
        public string SelfEvaluationHtmlEn
        {
            get 
            {
                if (string.IsNullOrEmpty(SelfEvaluationEn)) return "";
                return WebUtility.HtmlEncode(SelfEvaluationEn).Replace("\n", "<br/>"); 
            }
        }
        
    }

    /// <summary>
    /// Gathers one resume's sections. Nothing here creates the lists or section objects, so they
    /// stay null until the caller fills them.
    /// </summary>
    public class Resume
    {
        public string Email { get; set; }
        public BasicInfo BasicInfo { get; set; }
        public UserResume ResumeInfo { get; set; }
        public Intention Intention { get; set; }
        public List<Experience> Experiences { get; set; }
        public List<Education> Educations { get; set; }
        /// <summary>
        /// Here Language means the View class, not the enum in Garlavik.Portal.Model, because a
        /// type in the enclosing namespace is found first.
        /// </summary>
        public List<Language> Languages { get; set; }
        public AdditionalInfo AdditionalInfo { get; set; }
        public Other Other { get; set; }
    }


}

namespace Garlavik.Portal.Model
{
    /// <summary>
    /// Unknown is 0, so it is the value of any field of this enum that was never assigned. Code
    /// inside the View namespace must qualify this name to reach the enum instead of the Language
    /// class.
    /// </summary>
    public enum Language
    {
        Unknown = 0,
        Chinese = 1,
        English = 2
    }
}

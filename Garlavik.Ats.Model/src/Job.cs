/*
 * Holds one job posting and checks a candidate's résumé against the job's requirements. The
 * requirements are a list of range filters. The constructor seeds four of them: Age, Degree,
 * EnglishLevel and WorkYear. The getters such as AgeFilter look them up by filter type.
 * MatchResume reads the resume's UserInfo and EducationExperiences and compares them with those
 * filters. It returns one MatchResumeResult for each requirement the resume has data for.
 * NameWithCode and NameWithCodeAndInternalCode build display labels from Name, Code and
 * InternalCode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Garlavik.Ats.Model.iPost;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 职位
    /// </summary>
    [Serializable]
    public class Job
    {
        /// <summary>
        /// Seeds the requirement list with four filters, so the type getters find real entries that
        /// callers can edit. Gender is not among them: GenderFilter falls back to a fresh object
        /// unless a Gender filter is added to JobRangeFilters or the list is replaced.
        /// </summary>
        public Job()
        {
            this.JobRangeFilters = new List<JobRangeFilter>();
            this.JobRangeFilters.Add(new JobRangeFilter(JobRangeFilterType.Age));
            this.JobRangeFilters.Add(new JobRangeFilter(JobRangeFilterType.Degree));
            this.JobRangeFilters.Add(new JobRangeFilter(JobRangeFilterType.EnglishLevel));
            this.JobRangeFilters.Add(new JobRangeFilter(JobRangeFilterType.WorkYear));
        }
        /// <summary>
        /// Starts as an empty string. A null can still be stored through the setter, but the getter
        /// hides it.
        /// </summary>
        private string _InternalCode = string.Empty;
        public virtual int Id { get; set; }

        [Required(ErrorMessage = "请输入职位名称")]
        public virtual string Name { get; set; }

        public virtual string Code { get; set; }

        /// <summary>
        /// The getter never returns null, because a stored null comes back as string.Empty.
        /// NameWithCodeAndInternalCode depends on this when it calls Trim.
        /// </summary>
        public virtual string InternalCode
        {
            get
            {
                if (this._InternalCode != null)
                {
                    return _InternalCode;
                }

                return string.Empty;
            }
            set
            {
                _InternalCode = value;
            }
        }

        public virtual int EmployerId { get; set; }

        [Required(ErrorMessage = "请选择部门")]
        public virtual int DeptId { get; set; }

        [Required(ErrorMessage = "请选择工作地区")]
        public virtual int AreaId { get; set; }

        public virtual int ParentAreaId { get; set; }

        public virtual int Number { get; set; }

        public virtual int SalaryLower { get; set; }

        public virtual int SalaryUpper { get; set; }

        /// <summary>
        /// Enterprise Library validation bounds the description length between 20 and 5000. It is
        /// checked only when that validation block is run on the object.
        /// </summary>
        [StringLengthValidator(20, 5000, MessageTemplate = "职位描述必须在20~5000个非空格字符之间")]
        public virtual string Description { get; set; }

        public virtual int Hm { get; set; }

        [Required(ErrorMessage = "请选择招聘负责人")]
        public virtual int Recruiter { get; set; }

        public virtual DateTime StartDate { get; set; }

        public virtual DateTime EndDate { get; set; }

        public virtual string ReceiveEmail { get; set; }

        public virtual int PostNumber { get; set; }

        public virtual DateTime PostDate { get; set; }

        public virtual int PostBy { get; set; }

        public virtual JobStatus Status { get; set; }

        public virtual string DeptName { get; set; }

        /// <summary>
        /// True only for a published job whose EndDate lies 1 to 3 whole days after today. Any
        /// other status always gives false.
        /// </summary>
        public virtual bool WillSoonExpire
        {
            get
            {
                bool flag = false;
                if (this.Status == JobStatus.Published)
                {
                    // TimeSpan.Days counts whole days and drops the rest. If EndDate is today plus
                    // 3 days, Days is 3 and the job counts as soon to expire. If EndDate is today,
                    // Days is 0, and a past EndDate gives a negative value; both give false.
                    TimeSpan ts = this.EndDate - DateTime.Today;
                    if (ts.Days > 0 && ts.Days <= 3)
                    {
                        flag = true;
                    }
                } 
                return flag;
            }
        }

        public virtual int? CreatedBy { get; set; }
        public virtual DateTime? CreatedDate { get; set; }
        public virtual int? UpdatedBy { get; set; }
        public virtual DateTime? UpdatedDate { get; set; }

        public virtual int RequiredAnswer { get; set; }

        public virtual IEnumerable<JobJobfunction> JobFunctions { get; set; }

        public virtual IEnumerable<JobJobtype> JobTypes { get; set; }

        public virtual IEnumerable<JobRecruitType> JobRecruitTypes { get; set; }

        public virtual IEnumerable<JobRecruiter> JobRecruiters { get; set; }

        public virtual int ExpiredDays { get; set; }

        public virtual JobPublicStatus PublicStatus { get; set; }

        /// <summary>
        /// 匹配所传入的 UserResume
        /// 将返回匹配结果的集合, 其中包括了匹配的条件和匹配的结果
        /// </summary>
        public virtual List<MatchResumeResult> MatchResume(UserResume userResume)
        {
            // A null resume is rejected at once. Missing parts inside the resume only cause the
            // matching checks to be skipped.
            if (userResume == null)
            {
                throw new ArgumentNullException("userResume");
            }

            // Results appear in a fixed order: age, work years, degree, gender. A check whose
            // resume data is missing adds nothing, so an empty list means no data could be
            // compared.
            List<MatchResumeResult> results = new List<MatchResumeResult>();

            //年龄过滤
            JobRangeFilter ageFilter = this.AgeFilter;
            // A null birthday, or one equal to default(DateTime), means the age is unknown, so no
            // age result is added.
            if (userResume.UserInfo != null && userResume.UserInfo.Birthday != null && userResume.UserInfo.Birthday.Value != default(DateTime))
            {
                // Age is the difference in calendar years, ignoring month and day. For example, a
                // birth year of 1990 gives 34 during any day of 2024.
                int age = DateTime.Now.Year - userResume.UserInfo.Birthday.Value.Year;
                // Starts as true. If the filter has neither a minimum nor a maximum, no branch
                // runs, and an always-matching age item is still added.
                bool isMatch = true;

                // Bounds are inclusive and either one may be absent. With Min 25 and Max 35, an
                // age of 25 or 35 matches, while 36 does not. With only Min 25, any age of 25 or
                // more matches.
                if (ageFilter.MinValue != null && ageFilter.MaxValue == null)
                {
                    isMatch = age >= ageFilter.MinValue.Value;
                }
                else if (ageFilter.MinValue == null && ageFilter.MaxValue != null)
                {
                    isMatch = age <= ageFilter.MaxValue.Value;
                }
                else if (ageFilter.MinValue != null && ageFilter.MaxValue != null)
                {
                    isMatch = age >= ageFilter.MinValue.Value && age <= ageFilter.MaxValue.Value;
                }

                results.Add(new MatchResumeResult() { IsMatch = isMatch, ItemName = "年龄",Schema = ageFilter.Schema });
            }

            //工作年限过滤
            JobRangeFilter workYearFilter = this.WorkYearFilter;
            // Uses the same inclusive, optional-bound logic as the age check, applied to the
            // resume's WorkYears value.
            if (userResume.UserInfo != null && userResume.UserInfo.WorkYears != null)
            {
                int workYears = userResume.UserInfo.WorkYears.Value;

                bool isMatch = true;

                if (workYearFilter.MinValue != null && workYearFilter.MaxValue == null)
                {
                    isMatch = workYears >= workYearFilter.MinValue.Value;
                }
                else if (workYearFilter.MinValue == null && workYearFilter.MaxValue != null)
                {
                    isMatch = workYears <= workYearFilter.MaxValue.Value;
                }
                else if (workYearFilter.MinValue != null && workYearFilter.MaxValue != null)
                {
                    isMatch = workYears >= workYearFilter.MinValue.Value && workYears <= workYearFilter.MaxValue.Value;
                }

                results.Add(new MatchResumeResult() { IsMatch = isMatch, ItemName = "工作年限" ,Schema = workYearFilter.Schema});
            }

            //最高学历过滤
            JobRangeFilter degreeFilter = this.DegreeFilter;
            // Both UserInfo and EducationExperiences must be non-null, even though only the
            // education list is read.
            if (userResume.UserInfo != null && userResume.EducationExperiences != null)
            {
                int degreeId = 0;
                try
                {
                    // Takes the largest DegreeId across all education entries and compares it to
                    // the filter bounds as plain numbers. This means the filter must use the same
                    // id scale as DegreeId. An empty list makes Max throw; the catch keeps
                    // degreeId at 0.
                    degreeId = userResume.EducationExperiences.Max(x => x.DegreeId);
                }
                catch
                { }

                // A degreeId of 0, from an empty list or entries with no degree, adds no degree
                // result.
                if (degreeId != 0)
                {
                    bool isMatch = true;

                    if (degreeFilter.MinValue != null && degreeFilter.MaxValue == null)
                    {
                        isMatch = degreeId >= degreeFilter.MinValue.Value;
                    }
                    else if (degreeFilter.MinValue == null && degreeFilter.MaxValue != null)
                    {
                        isMatch = degreeId <= degreeFilter.MaxValue.Value;
                    }
                    else if (degreeFilter.MinValue != null && degreeFilter.MaxValue != null)
                    {
                        isMatch = degreeId >= degreeFilter.MinValue.Value && degreeId <= degreeFilter.MaxValue.Value;
                    }

                    results.Add(new MatchResumeResult() { IsMatch = isMatch, ItemName = "学历",Schema = degreeFilter.Schema });
                }
            }
            // The constructor does not seed a Gender filter. By default this returns the fallback
            // object from GenderFilter.
            JobRangeFilter genderFilter = this.GenderFilter;
            //性别过滤
            if ((genderFilter.MinValue ?? 0) > 0 && userResume.UserInfo != null && userResume.UserInfo.Sex != null)
            {
                int genderId = userResume.UserInfo.Sex.Value;

                // Any resume Sex value other than 1 or 2 adds no gender result at all, rather than
                // a non-match.
                if (genderId == 1 || genderId == 2)  //1:Male, 2:Female, 3:Other
                {
                    // This is an exact comparison. With MinValue 2, a resume Sex of 2 matches and
                    // 1 does not.
                    bool isMatch = genderId.Equals(genderFilter.MinValue.Value);
                    results.Add(new MatchResumeResult() { IsMatch = isMatch, ItemName = "性别", Schema = genderFilter.Schema });
                }
            } 

            return results;
        }
        //职位标签
        public virtual string JobLabel { get; set; }

        /// <summary>
        /// 职位名称及编号 
        /// </summary>
        public virtual string NameWithCode
        {
            get
            {
                // An empty or null Name yields an empty string, even when Code is set.
                if (!string.IsNullOrEmpty(Name))
                {
                    // For example, Name "Sales" with Code "J01" gives "Sales(J01)". A null Code
                    // gives "Sales()".
                    return string.Format("{0}({1})", Name, Code);
                }

                return string.Empty;
            }
        }
        /// <summary>
        /// 职位名称、编号及内部职位编号
        /// </summary>
        public virtual string NameWithCodeAndInternalCode
        {
            get
            {
                string nameWithcode = this.NameWithCode;
                // Uses the InternalCode getter, so Trim never sees null. A blank or
                // whitespace-only code adds nothing.
                if (InternalCode.Trim() != string.Empty)
                {
                    // For example, "Sales(J01)" with InternalCode "X9" gives "Sales(J01)_X9". An
                    // empty Name with "X9" gives "_X9".
                    nameWithcode = nameWithcode + "_" + InternalCode;
                } 
                return nameWithcode;
            }
        }

        public virtual bool AutoRecommend { get; set; }

        public virtual int? JobCategory { get; set; }
        public virtual DateTime? RequireStartDate { get; set; }
        public virtual int? RequireNumber { get; set; }

        public virtual DateTime? RequireOnboardDate { get; set; }

        public virtual JobRequireType? RequireType { get; set; }

        public virtual bool IncludedPickUpService { get; set; }

        public virtual int? JobGrade { get; set; }

        /// <summary>
        /// 职位的要求集合
        /// </summary>
        public virtual IList<JobRangeFilter> JobRangeFilters { get; set; }

        /// <summary>
        /// 获取职位的年龄要求
        /// </summary>
        public virtual JobRangeFilter AgeFilter
        {
            get
            {
                // Returns the first Age filter in the list. If none exists, it builds a new
                // JobRangeFilter on each call that is never added to the list, so values set on
                // that fallback are lost.
                return this.JobRangeFilters.FirstOrDefault(x => x.FilterType == JobRangeFilterType.Age) ?? new JobRangeFilter();
            }
        }

        /// <summary>
        /// 获取职位的学历要求
        /// </summary>
        public virtual JobRangeFilter DegreeFilter
        {
            get
            {
                return this.JobRangeFilters.FirstOrDefault(x => x.FilterType == JobRangeFilterType.Degree) ?? new JobRangeFilter();
            }
        }

        /// <summary>
        /// 获取职位的英文要求
        /// </summary>
        public virtual JobRangeFilter EnglishLevelFilter
        {
            get
            {
                return this.JobRangeFilters.FirstOrDefault(x => x.FilterType == JobRangeFilterType.EnglishLevel) ?? new JobRangeFilter();
            }
        }

        /// <summary>
        /// 获取职位的工作年限要求
        /// </summary>
        public virtual JobRangeFilter WorkYearFilter
        {
            get
            {
                return this.JobRangeFilters.FirstOrDefault(x => x.FilterType == JobRangeFilterType.WorkYear) ?? new JobRangeFilter();
            }
        }

        /// <summary>
        /// 获取职位的性别要求
        /// </summary>
        public virtual JobRangeFilter GenderFilter
        {
            get
            {
                // Looked up like the others. Since the constructor adds no Gender entry, this
                // usually returns an unstored fallback that MatchResume reads for the gender
                // check.
                return this.JobRangeFilters.FirstOrDefault(x => x.FilterType == JobRangeFilterType.Gender) ?? new JobRangeFilter();
            }
        }


        /// <summary>
        /// 获取职位的自有申请表设置项
        /// </summary>
        public virtual JobApplicationFormSetting ApplicationFormSetting { get; set; }

        public virtual Guid EvaluationSheetTemplateID { get; set; }

        /// <summary>
        /// 职位的所属行业
        /// </summary>
        public virtual int IndustryId { get; set; }

        public virtual IEnumerable<JobLineManager> JobLineManagers { get; set; }

        public virtual Nullable<int> MatchSettingId { get; set; }


        /// <summary>
        /// 职位的图片
        /// </summary>
        public virtual IEnumerable<UserImage> Images { get; set; }
    }
}

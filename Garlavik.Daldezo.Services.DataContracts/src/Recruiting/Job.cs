/*
 * Job posting contracts in which Job wraps a JobDetail and an Employer together with dates,
 * openings and contact fields. Job and JobDetail both combine DataAnnotations attributes with an
 * IValidatableObject check. Validator.TryValidateObject runs the attributes first and calls
 * Validate only when they all pass. Job.Clone copies Detail through JobDetail.Clone but shares the
 * Employer. The copy therefore gets a new JobDetail, while the ranges, arrays and dictionary
 * inside it stay shared with the source.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Garlavik.Daldezo.Services.DataContracts.Recruiting
{
    /// <summary>
    /// The KnownType entry lets a string[] held as an object value in CustomDatas be serialized and
    /// read back.
    /// </summary>
    [DataContract]
    [KnownType(typeof(string[]))]
    public sealed class JobDetail:IExtensibleDataObject,ICloneable,IValidatableObject
    {
        [DataMember(IsRequired=true)]
        [Required(AllowEmptyStrings=false)]
        public string Title { get; set; }

        /// <summary>
        /// [Range(1,4)] accepts 1 to 4 inclusive, so the default value 0 fails validation.
        /// </summary>
        [DataMember(IsRequired=true)]
        [Range(1,4)]
        public int Type { get; set; }

        /// <summary>
        /// On an array, [Required] only rejects null. An empty array passes here and is caught by
        /// Validate instead.
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        public int[] Position { get; set; }


        /// <summary>
        /// Rejects 0 and negative values, so 1 is the smallest Location accepted.
        /// </summary>
        [DataMember(IsRequired = true)]
        [Range(1,int.MaxValue)]
        public int Location { get; set; }

        [DataMember]
        public RangeItem<int> MonthlySalary { get; set; }

        [DataMember(IsRequired = true)]
        [Required(AllowEmptyStrings=false)]
        public string Description { get; set; }

        [DataMember]
        public RangeItem<int?> Age { get; set; }
        [DataMember]
        public RangeItem<int?> YearsOfExperience { get; set; }
        [DataMember]
        public int? Degree { get; set; }

        [DataMember]
        public int? EnglishLevel { get; set; }

        /// <summary>
        /// Values are typed as object, so anything other than primitives and string[] needs its own
        /// known-type registration to serialize.
        /// </summary>
        [DataMember]
        public IDictionary<string, object> CustomDatas { get; set; }

        public ExtensionDataObject ExtensionData
        {
            get;
            set;
        }

        #region ICloneable 成员

        /// <summary>
        /// Shallow copy: Age, MonthlySalary, YearsOfExperience, Position, CustomDatas and
        /// ExtensionData are shared with the source, so changing them changes both.
        /// </summary>
        public object Clone()
        {
            return new JobDetail {
                Age = this.Age,
                CustomDatas = this.CustomDatas,
                Degree = this.Degree,
                Description = this.Description,
                EnglishLevel = this.EnglishLevel,
                ExtensionData = this.ExtensionData,
                Location = this.Location,
                MonthlySalary = this.MonthlySalary,
                Position = this.Position,
                Title = this.Title,
                Type = this.Type,
                YearsOfExperience = this.YearsOfExperience
            };
        }

        #endregion

        #region IValidatableObject 成员

        /// <summary>
        /// Example: Position = new int[0] passes [Required] but yields one result here, and a null
        /// Position yields the same single result.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            if (this.Position == null || this.Position.Length == 0)
            {
                yield return new ValidationResult("Position不能为空，且长度不能为0.");
            }

            yield break;
        }

        #endregion
    }

    [DataContract]
    public sealed class Job:IExtensibleDataObject,ICloneable,IValidatableObject
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string Code { get; set; }
        
        /// <summary>
        /// Required only rejects a null Detail. Validator does not descend into it, so the rules of
        /// JobDetail need a separate validation call.
        /// </summary>
        [DataMember(IsRequired=true)]
        [Required]
        public JobDetail Detail { get; set; }

        [DataMember(IsRequired=true)]
        [Required]
        public Employer Employer { get; set; }
        /// <summary>
        /// Zero is allowed, so a posting with no openings still validates.
        /// </summary>
        [DataMember(IsRequired = true)]
        [Range(0, int.MaxValue)]
        public int NumberOfOpenings { get; set; }
        [DataMember]
        public string RecruitingDepartment { get; set; }
        /// <summary>
        /// Both bounds are inclusive and parsed as DateTime, so an unset date, DateTime.MinValue,
        /// fails.
        /// </summary>
        [DataMember(IsRequired=true)]
        [Range(typeof(DateTime),"2010-01-01T00:00:00","9999-12-31T23:59:59")]
        public DateTime StartingDate { get; set; }
        [DataMember(IsRequired=true)]
        [Range(typeof(DateTime),"2010-01-01T00:00:00","9999-12-31T23:59:59")]
        public DateTime EndingDate { get; set; }
        [DataMember]
        public string PublishUrl { get; set; }
        [DataMember(IsRequired = true)]
        [Required(AllowEmptyStrings=false)]
        public string ResumeReceiveEmail { get; set; }

        [DataMember]
        public int Industry { get; set; }

        [DataMember]
        public string Recruiter { get; set; }

        public ExtensionDataObject ExtensionData
        {
            get;
            set;
        }

        #region ICloneable 成员

        /// <summary>
        /// Detail is cloned through JobDetail.Clone, and a null Detail stays null. Employer and
        /// ExtensionData are shared with the source.
        /// </summary>
        public object Clone()
        {
            return new Job {
                Code = this.Code,
                Detail = this.Detail==null? null : (JobDetail)this.Detail.Clone(),
                Employer = this.Employer,
                EndingDate = this.EndingDate,
                ExtensionData = this.ExtensionData,
                ID = this.ID,
                Industry =this.Industry,
                NumberOfOpenings = this.NumberOfOpenings,
                PublishUrl = this.PublishUrl,
                Recruiter = this.Recruiter,
                RecruitingDepartment = this.RecruitingDepartment,
                ResumeReceiveEmail = this.ResumeReceiveEmail,
                StartingDate = this.StartingDate
            };
        }

        #endregion

        #region IValidatableObject 成员

        /// <summary>
        /// The test is &gt;=, so equal start and end times also yield the result. Only an
        /// EndingDate strictly later than StartingDate passes.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            if (this.StartingDate >= this.EndingDate)
            {
                yield return new ValidationResult("截止日期必须大于开始日期");
            }

            yield break;
        }

        #endregion
    }

    /// <summary>
    /// Employer fields carry no validation attributes, and Job.Clone shares one Employer instance
    /// between the copy and the source.
    /// </summary>
    [DataContract]
    public sealed class Employer:IExtensibleDataObject
    {
        [DataMember]
        public string Website { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public int CompanyType { get; set; }
        public ExtensionDataObject ExtensionData
        {
            get;
            set;
        }
    }
}

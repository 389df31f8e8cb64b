/*
 * Converts an extracted resume from the service's Seeking contracts into the AnalyseRawResume view
 * model used for scoring. TransferAnalyseMode is the entry point: it takes the Seeking.RawResume,
 * passes each section to a private Transfer helper, and wraps each result with an empty Key
 * object. Each helper takes an object, casts it to the matching Seeking type, and copies fields
 * one by one. Dates, numbers and salaries become strings through ToString, and lists of strings
 * become one newline-joined string. A null section maps to null, not to an empty object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Daldezo.ResumeParse.Common.DataContracts;
using Seeking = Garlavik.Daldezo.Services.DataContracts.Seeking;
using Daldezo.ResumeParse.Common.ViewModel;
using Garlavik.Daldezo.Services.Clients.ResumeExtraction;
 

namespace Daldezo.ResumeParse.ResumeScore.ResumeHelper
{
    /// <summary>
    /// Stateless mapper with only static methods, so concurrent calls share no data.
    /// </summary>
    public class RawResume2AnalyseResumeHelper
    {
          
        
        /// <summary>
        /// Maps one extraction result to an AnalyseRawResume. Personal info, career objective and
        /// additional information always get a view model wrapper, even when the source section is
        /// null. Educations and work experiences become dictionaries keyed by position in the
        /// source array.
        /// </summary>
        public static AnalyseRawResume TransferAnalyseMode(ResumeExtractedResultOfRawResume theResume)
        {
            AnalyseRawResume result = new AnalyseRawResume();
            Seeking.RawResume rawResume = theResume.Resume;
            // A result without a parsed resume stops here, before any section is read, so callers
            // get an exception instead of a half-filled model.
            if (rawResume == null)
            {
                throw new Exception("The extracted resume is empty.");
            }

            // BaseInfo is null when the source has no personal information. KeyBase is still a
            // fresh, empty key object.
            var rawPersonalInfomation = TransferRawPersonalInformation(rawResume.PersonalInfomation); 
            result.PersonalInfomation = new BaseInfoViewModel () {
             BaseInfo =(RawPersonalInformation) rawPersonalInfomation,
             KeyBase = new KeytPersonalInformation ()
            
            };
             
            // Same pattern as personal info: CareerInfo may be null, and CareerKey starts empty.
            var rawCareerInfomation = TransferRawCareerIntension(rawResume.CareerObjective);
            result.CareerObjective = new CareerIntensionViewModel (){CareerInfo = (RawCareerIntension) rawCareerInfomation ,CareerKey = new KeyCareerIntension ()};
             
             var rawEducationsViewModel = TransferRawEducation(rawResume.Educations);
            // Keys follow source order. For three source entries, the keys are 0, 1 and 2, with
            // key 0 for the first array element.
            int receivingIndex = 0;   
            // Creates the dictionary only if the new result does not already supply one. A null or
            // empty source array leaves it as an empty dictionary.
            if (result.Educations == null)
            {
                result.Educations = new Dictionary<int, EduInfoViewModel >();
            }
            if (rawEducationsViewModel != null)
            {
                foreach (RawEducation edu in rawEducationsViewModel)
                {
                     // Dictionary.Add throws on a duplicate key, so the keys must stay unique; the
                     // post-increment gives each entry the next free index.
                     result.Educations.Add( receivingIndex++,new EduInfoViewModel (){EduInfo= edu,KeyEduInfo = new KeyEducation ()});
                }
            }

            // Resets the counter so work-experience keys also start at 0, independent of how many
            // educations were added.
            receivingIndex = 0;
            var rawWorkExperiencesViewModel = TransferRawWorkExperience(rawResume.WorkExperiences);
            if (result.WorkExperiences  == null)
            {
                result.WorkExperiences = new Dictionary<int, WorkExperienceViewModel >();
            }
            if (rawWorkExperiencesViewModel != null)
            {
                foreach (RawWorkExperience work in rawWorkExperiencesViewModel)
                {
                    // Each work entry gets its own empty KeyWorkExperience, paired with the copied
                    // data under the same index.
                    result.WorkExperiences.Add(receivingIndex++, new WorkExperienceViewModel() { workExpInfo = work, workExpKey = new KeyWorkExperience()});
                }
            }

           var rawAdditionalInfomationViewModel = TransferRawAdditionalInfomation(rawResume.AdditionalInformation);
           // AddInfo may be null. The wrapper and its empty AddKey are created either way.
           result.AdditionalInformation = new AditionalInfomationViewModel () {AddInfo = rawAdditionalInfomationViewModel,AddKey = new KeyAdditionalInformation ()};

            return result;
        }
        /// <summary>
        /// NoInlining keeps this helper as its own stack frame; the copy logic is unchanged. The
        /// same attribute is on every helper below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static RawPersonalInformation TransferRawPersonalInformation(object theInfomation)
        {
            // A missing section returns null. An object of any other type than
            // Seeking.RawPersonalInformation fails at the first cast with InvalidCastException.
            if (theInfomation == null)
            {
                return null;
            }
            var info = new RawPersonalInformation();

           
            // Text fields are copied by reference, not converted, so null source values stay null.
            info.Name = ((Seeking.RawPersonalInformation)theInfomation).Name;
            info.Nationality = ((Seeking.RawPersonalInformation)theInfomation).Nationality;
            info.IDNumber = ((Seeking.RawPersonalInformation)theInfomation).IDNumber;
            info.IDType = ((Seeking.RawPersonalInformation)theInfomation).IDType;
            info.HuKou = ((Seeking.RawPersonalInformation)theInfomation).HuKou;
            info.MaritalStatus = ((Seeking.RawPersonalInformation)theInfomation).MaritalStatus;
            info.Phone = ((Seeking.RawPersonalInformation)theInfomation).Phone;
            info.AlternativePhone = ((Seeking.RawPersonalInformation)theInfomation).AlternativePhone;
            info.Address = ((Seeking.RawPersonalInformation)theInfomation).Address;
            // Date of birth and years of experience are turned into their ToString text, so the
            // result depends on the current culture's date and number format.
            info.DateOfBirth = ((Seeking.RawPersonalInformation)theInfomation).DateOfBirth.ToString();
            info.Email = ((Seeking.RawPersonalInformation)theInfomation).Email;
            info.Gender = ((Seeking.RawPersonalInformation)theInfomation).Gender;
            info.Postcode = ((Seeking.RawPersonalInformation)theInfomation).Postcode;
            info.YearsOfWorkExperience = ((Seeking.RawPersonalInformation)theInfomation).YearsOfWorkExperience.ToString();

            

            return info;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static RawCareerIntension TransferRawCareerIntension(object theCareerObjective)
        {
            // Like the other helpers, a missing career objective maps to null.
            if (theCareerObjective == null)
            {
                return null;
            }
            RawCareerIntension info = new RawCareerIntension();

            // Each list field becomes one string with entries separated by "\n". For example, the
            // locations Beijing and Shanghai become "Beijing\nShanghai". A null list becomes ""
            // rather than null.
            info.Availability = ((Seeking.RawCareerObjective)theCareerObjective).Availability == null ? "" : string.Join("\n", ((Seeking.RawCareerObjective)theCareerObjective).Availability);
            info.Industry = ((Seeking.RawCareerObjective)theCareerObjective).DesiredIndustry == null ? "" : string.Join("\n", ((Seeking.RawCareerObjective)theCareerObjective).DesiredIndustry);
            info.Location = ((Seeking.RawCareerObjective)theCareerObjective).DesiredLocation == null ? "" : string.Join("\n", ((Seeking.RawCareerObjective)theCareerObjective).DesiredLocation);
            info.Position = ((Seeking.RawCareerObjective)theCareerObjective).DesiredPosition == null ? "" : string.Join("\n", ((Seeking.RawCareerObjective)theCareerObjective).DesiredPosition);
            // Salary is turned into text with ToString and has no null-to-empty handling like the
            // joined fields above. The currency is copied as is.
            info.DesiredSalary = (((Seeking.RawCareerObjective)theCareerObjective).DesiredSalary).ToString();
            info.DesiredSalaryCurrency = ((Seeking.RawCareerObjective)theCareerObjective).DesiredSalaryCurrency;
            info.TypeOfEmployment = ((Seeking.RawCareerObjective)theCareerObjective).DesiredTypeOfEmployment == null ? "" : string.Join("\n", ((Seeking.RawCareerObjective)theCareerObjective).DesiredTypeOfEmployment);
        

            return info;
        }
  
    [MethodImpl(MethodImplOptions.NoInlining)]
        static List<RawEducation> TransferRawEducation(object theRawEducations)
        {
            // Returns null, not an empty list, for a missing array. An empty array gives an empty
            // list, and the caller then adds no entries.
            if (theRawEducations == null)
            {
                return null;
            }

            var educations = new List<RawEducation>();
            // The object must be a Seeking.RawEducation array, or the cast throws. Output order
            // matches input order, which fixes the dictionary keys in TransferAnalyseMode.
            foreach (var education in (Seeking.RawEducation[])theRawEducations)
            {
                var e = new RawEducation();
                e.Degree = education.Degree;
                // Start and end dates become their ToString text, using the current culture.
                e.EndingDate = (education.EndingDate).ToString();
                e.StartingDate = (education.StartingDate).ToString();
                e.School = education.School;
                e.Major = education.Major;
                educations.Add(e);
            }
            return educations;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static List<RawWorkExperience> TransferRawWorkExperience(object theRawWorkExperiences)
        {
            if (theRawWorkExperiences == null)
            {
                return null;
            }

            var workExperiences = new List<RawWorkExperience>();
            // Same copy pattern as educations: one output entry per source entry, in the same
            // order.
            foreach (var experience in (Seeking.RawWorkExperience[])theRawWorkExperiences)
            {
                var w = new RawWorkExperience();
                w.Achievement = experience.Achievement;
                w.Company = experience.Company;
                w.CompanyType = experience.CompanyType;
                w.DirectReportTo = experience.DirectReportTo;
                w.StartingDate = (experience.StartingDate).ToString();
                w.EndingDate = (experience.EndingDate).ToString();
                w.Industry = experience.Industry;
                w.JobDescription = experience.JobDescription;
                w.JobTitle = experience.JobTitle;
                w.Location = experience.Location;
                // MonthlySalary and NumberOfSubordinates are numeric in the source and stored as
                // text under the names Salary and Subordinates.
                w.Salary = (experience.MonthlySalary).ToString();
                w.Subordinates = (experience.NumberOfSubordinates).ToString();
                workExperiences.Add(w);
            }
            return workExperiences;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static RawAdditionalInformation TransferRawAdditionalInfomation(object theInfomation)
        {
            if (theInfomation == null)
            {
                return null;
            }
            var info = new RawAdditionalInformation();
            // Only SelfAssessment is carried over into the view model.
            info.SelfAssessment = ((Seeking.RawAdditionalInformation)theInfomation).SelfAssessment;
            

            return info;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static RawCertification[] TransferRawCertification(object theCertifications)
        {
            // Certification, IT skill, language skill and training helpers return arrays built
            // through a List. A null input gives null, and an empty input gives an empty array.
            if (theCertifications == null)
            {
                return null;
            }
            var certifications = new List<RawCertification>();
            var array = (Seeking.RawCertification[])theCertifications;
            for (int i = 0; i < array.Length; i++)
            {
                var cert = array[i];
                var c = new RawCertification();
                c.Name = cert.Name;
                // Receiving date and score are turned into text. The name is copied unchanged.
                c.ReceivingDate = cert.ReceivingDate.ToString();
                c.Score = cert.Score.ToString();
                certifications.Add(c);
            }
            return certifications.ToArray();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static RawSkill[] TransferRawITSkill(object theSkills)
        {
            if (theSkills == null)
            {
                return null;
            }
            var skills = new List<RawSkill>();
            var array = (Seeking.RawITSkill[])theSkills;
            for (int i = 0; i < array.Length; i++)
            {
                var cSkill = array[i];
                var s = new RawSkill();
                s.Skill = cSkill.Skill;
                s.Level = cSkill.Level;
                // Level is copied as is. Experience is turned into its ToString text.
                s.Experience = cSkill.Experience.ToString();
                skills.Add(s);
            }
            return skills.ToArray();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static RawLanguageSkill[] TransferLanguageSkill(object theSkills)
        {
            if (theSkills == null)
            {
                return null;
            }
            var skills = new List<RawLanguageSkill>();
            var array = (Seeking.RawLanguageSkill[])theSkills;
            for (int i = 0; i < array.Length; i++)
            {
                var cSkill = array[i];
                var s = new RawLanguageSkill();
                s.Language = cSkill.Language;
                // All three language fields are assigned directly with no conversion.
                s.LanguageLevel = cSkill.LanguageLevel;
                s.OralLevel = cSkill.OralLevel;
                skills.Add(s);
            }
            return skills.ToArray();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static RawTraining[] TransferTraining(object theTrainings)
        {
            if (theTrainings == null)
            {
                return null;
            }
            var trainings = new List<RawTraining>();
            var array = (Seeking.RawTraining[])theTrainings;
            for (int i = 0; i < array.Length; i++)
            {
                var cTraining = array[i];
                var t = new RawTraining();
                t.AchievedCertification = cTraining.AchievedCertification;
                t.Course = cTraining.Course;
                // Unlike the education and work helpers, training dates are assigned directly
                // rather than through ToString.
                t.StartingDate = cTraining.StartingDate;
                t.EndingDate = cTraining.EndingDate;
                t.TrainingInstitution = cTraining.TrainingInstitution;
                t.TrainingLocation = cTraining.TrainingLocation;
                trainings.Add(t);
            }
            return trainings.ToArray();
        }

    }
}

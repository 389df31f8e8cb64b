/*
 * Holds one resume row from an Excel import as raw text, plus the import outcome. Bind excludes
 * ResumeLanguageId, which is computed from ResumeLanguage. IsNullOrEmpty tells whether the row's
 * key fields are all blank.
 */
using System;
using System.Web.Mvc;
using Garlavik.Ats.Model.iTalent;


namespace Garlavik.Ats.Model.ViewModel
{
    [Serializable]
    [Bind(Exclude = "ResumeLanguageId")]
    public class ImportResumeFromExcelView
    {
        /// <summary>
        /// Every field is a string, so cell text is kept exactly as read; Age, WorkYears and the
        /// salary fields are not parsed here.
        /// </summary>
        public string  Name { get; set; }
        public string Gender { get; set; }
        public string Age { get; set; }
        
        public string Province{ get; set; }
        public string City { get; set; }
        public string Address { get; set; }
        public string Tel { get; set; }//座机
        public string Mobile{ get; set; }//手机
         public string Ethnic{ get; set; }//民族

         public string Email { get; set; }
        public string WorkYears { get; set; }
        public string IntendSalary { get; set; }
        public string Degree { get; set; }
        public string University { get; set; }
        public string Major { get; set; }
        public string CurrentCompany { get; set; }
        public string CurrentTitle { get; set; }

        public string Salary { get; set; }  

        public bool IsSuccess { get; set; }
        public string ResumeLanguage { get; set; }

        /// <summary>
        /// Only the exact text "英文" gives English. Everything else falls back to Chinese, including
        /// null, blank, "中文", unrecognized text and "英文 " with a trailing space.
        /// </summary>
        public EditResumeLanguage ResumeLanguageId
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(ResumeLanguage))
                {
                    if (ResumeLanguage.Equals("英文"))
                    {
                        return EditResumeLanguage.English;
                    }
                }
                return EditResumeLanguage.Chinese;
            }
        }

        public string RecruitChannel { get; set; }
        public string UserName { get; set; }
        public string UserEmail { get; set; }
        public string IdNumber { get; set; }

        public string Message { get; set; }

        /// <summary>是否为空
        /// 
        /// </summary>
        /// <returns></returns>
        public bool IsNullOrEmpty()
        {
            // Checks only Name, Gender, Age, Tel, Mobile, Email, University and CurrentTitle,
            // returning true when all eight are null, empty or whitespace. A row holding only
            // Address, Salary or IdNumber still counts as empty.
            if (!string.IsNullOrWhiteSpace(Name))
            {
                return false;
            }
            if (!string.IsNullOrWhiteSpace(Gender))
            {
                return false;
            }
            if (!string.IsNullOrWhiteSpace(Age))
            {
                return false;
            }
            if (!string.IsNullOrWhiteSpace(Tel))
            {
                return false;
            }
            if (!string.IsNullOrWhiteSpace(Mobile))
            {
                return false;
            }
            if (!string.IsNullOrWhiteSpace(Email))
            {
                return false;
            }
            if (!string.IsNullOrWhiteSpace(University))
            {
                return false;
            }
            if (!string.IsNullOrWhiteSpace(CurrentTitle))
            {
                return false;
            }
            return true;
        }
    }
}

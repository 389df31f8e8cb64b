/*
 * Carries one imported account row as text, with resolved ids and an import result. Bind excludes
 * DeptId, RoleId, RoleType, DefaultLangageType and IsSuccess, so MVC model binding never fills
 * them from the request. DefaultLangageType turns the language text into an enum, and
 * IsNullOrEmpty detects a row with no text.
 */
using System;
using System.Web.Mvc;

namespace Garlavik.Ats.Model.ViewModel
{
    [Serializable]
    [Bind(Exclude = "DeptId,RoleId,RoleType,DefaultLangageType,IsSuccess")]
    public class ImportAccountView
    {
        public string UserAccount { get; set; }
        public string PassWord { get; set; }
        public string Name { get; set; }
        public string Tel { get; set; }
        public string Mobile { get; set; }
        public int DeptId { get; set; }
        public string DeptFullName { get; set; }

        public string Role { get; set; }
        public int RoleId { get; set; }
        public RoleType RoleType { get; set; }
        public string  IsEnable{ get; set; }
        public string DefaultLangage { get; set; }

        /// <summary>默认语言
        /// 
        /// </summary>
        public LanguageType DefaultLangageType
        {
            // Matches are exact and ordinal: "中文" gives CN and "英文" gives EN. Anything else,
            // including null, blank, or " 中文" with a leading space, gives Unknow.
            get { if (!string.IsNullOrWhiteSpace(DefaultLangage)) {
                if (DefaultLangage.Equals("中文"))
                {
                    return LanguageType.CN;
                }
                if (DefaultLangage.Equals("英文"))
                {
                    return LanguageType.EN;
                }
            }
                return LanguageType.Unknow;
            }
        }
        /// <summary>
        /// 是否导入成功
        /// </summary>
        public bool IsSuccess { get; set; }
        public string Message { get; set; }

        /// <summary>是否为空
        /// 
        /// </summary>
        /// <returns></returns>
        public bool IsNullOrEmpty()
        {
            // Returns false at the first text field with non-whitespace content, and true only
            // when all nine are blank. DeptId, RoleId, RoleType, IsSuccess and Message are not
            // checked, so a row with only DeptId set still counts as empty.
            if (!string.IsNullOrWhiteSpace(UserAccount)) { return false; }
            if (!string.IsNullOrWhiteSpace(PassWord)){return false;}
            if (!string.IsNullOrWhiteSpace(Name)) { return false; }
            if (!string.IsNullOrWhiteSpace(Tel)) { return false; }
            if (!string.IsNullOrWhiteSpace(Mobile)) { return false; }
            if (!string.IsNullOrWhiteSpace(DeptFullName)) { return false; }
            if (!string.IsNullOrWhiteSpace(Role)) { return false; }
            if (!string.IsNullOrWhiteSpace(IsEnable)) { return false; }
            if (!string.IsNullOrWhiteSpace(DefaultLangage)) { return false; }          
            return true;
        }
    }

}

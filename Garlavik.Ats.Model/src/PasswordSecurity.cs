/*
 * Holds an employer's password policy as a length and a complexity level, plus who last updated it
 * and when; Required attributes supply the validation messages.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 密码安全设置
    /// </summary>
    [Serializable]
    public class PasswordSecurity
	{
        [Required(ErrorMessage = "请输入雇主id")]
        public int EmployerId { get; set; }
        [Required(ErrorMessage = "请输入密码长度")]
        public int PasswordLength { get; set; }
        [Required(ErrorMessage = "请输入密码复杂度")]
        public int PasswordComplexity { get; set; }
        public int UpdateBy { get; set; }
        public DateTime UpdateDate { get; set; }
		public int Id { get; set; }

	}
}

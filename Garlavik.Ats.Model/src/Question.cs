/*
 * Holds a submitted question with contact email, contact details, company, title, body and
 * submission time; each DisplayName attribute supplies the Chinese label for its field.
 */
using System.ComponentModel;
using System;
namespace Garlavik.Ats.Model
{
    public class Question
    {
        public int ID { get; set; }
        [DisplayName("邮箱")]
        public string Email { get; set; }
        [DisplayName("联系方式")]
        public string Address { get; set; }
        [DisplayName("公司名")]
        public string Company { get; set; }
        [DisplayName("标题")]
        public string Title { get; set; }
        [DisplayName("内容")]
        public string Content { get; set; }
        [DisplayName("提问时间")]
        public DateTime CreateTime { get; set; }
    }
}

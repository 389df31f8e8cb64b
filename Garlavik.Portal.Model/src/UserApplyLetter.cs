/*
 * Row of t_UserApplyLetter holding the letter's title and text, the id of its user and the date it
 * was added.
 */
using System;

namespace Garlavik.Portal.Model
{
    /// <summary>
    /// 用户的求助信 (t_UserApplyLetter)
    /// </summary>
    public class UserApplyLetter
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public DateTime AddDate { get; set; }
    }
}

/*
 * Holds member-search criteria: an email fragment, a member state, and from/to bounds for both
 * registration and login dates. The constructor fills in defaults so that an untouched instance
 * spans a wide date range.
 */
using System;

namespace Garlavik.Portal.Model
{
    public class UserAccountSearch
    {
        private string _useremail;
        /// <summary>
        /// 会员邮箱  可模糊匹配
        /// </summary>
        public string UserEmail
        {
            get { return _useremail; }
            set { _useremail = value; }
        }
        private int _userstate;
        /// <summary>
        ///  会员状态  0、冻结  1、正常
        /// </summary>
        public int UserState
        {
            get { return _userstate; }
            set { _userstate = value; }
        }
        private DateTime _regdate;
        /// <summary>
        /// 起始注册时间
        /// </summary>
        public DateTime RegDate
        {
            get { return _regdate; }
            set { _regdate = value; }
        }
        private DateTime _regdate2;
        /// <summary>
        /// 截至注册时间
        /// </summary>
        public DateTime RegDate2
        {
            get { return _regdate2; }
            set { _regdate2 = value; }
        }
        private DateTime _logindate;
        /// <summary>
        /// 起始登录时间
        /// </summary>
        public DateTime LoginDate
        {
            get { return _logindate; }
            set { _logindate = value; }
        }
        private DateTime _logindate2;
        /// <summary>
        /// 截至登录时间
        /// </summary>
        public DateTime LoginDate2
        {
            get { return _logindate2; }
            set { _logindate2 = value; }
        }

        public UserAccountSearch()
        {
            _useremail = string.Empty;
            // Defaults to 1, the normal state according to UserState's comment; set it to 0 to
            // target frozen members.
            _userstate = 1;
            // DateTime.Parse reads this text with the current thread culture.
            _regdate = DateTime.Parse("2000-1-1");
            // MaxValue minus one day leaves room to add up to a day to the upper bound without
            // DateTime arithmetic throwing an overflow exception.
            _regdate2 = DateTime.MaxValue.AddDays(-1);
            _logindate = DateTime.Parse("2000-1-1");
            _logindate2 = DateTime.MaxValue.AddDays(-1);
        }
    }
}

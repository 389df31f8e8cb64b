/*
 * Holds one row of the message send log: ids, message type, state, sender, recipients, content,
 * result and timestamps. It is returned by GetMsgSendLog and carried inside MsgSendLogList. Each
 * property only reads and writes its own backing field, with no checks or conversions.
 */
using System;

namespace Garlavik.Messaging.Models
{
    /// <summary>
    /// The class has no DataContract attribute, so inside the MsgSendLogList contract the
    /// serializer handles it as a plain type and writes all its public read-write properties.
    /// </summary>
    public class MsgSendLog
    {
        private int _id;
        private string _gid;
        private int _msgid;
        private int _employerid;
        private string _funcname;
        /// <summary>
        /// The message type is kept as a plain int, not as the MessageType enum.
        /// </summary>
        private int _msgtype;
        /// <summary>
        /// The state is a string here, whereas MsgLogSearch filters on a nullable bool.
        /// </summary>
        private string _state;
        private string _sendto;
        private string _sendfrom;
        private string _msgcontent;
        private string _result;
        /// <summary>
        /// The three timestamps are non-nullable, so a time that was never set reads as
        /// DateTime.MinValue rather than null.
        /// </summary>
        private DateTime _createtime;
        private DateTime _sendtime;
        private DateTime _senttime;
        /// <summary>
        /// The only nullable field, so a missing recipient count stays distinguishable from zero.
        /// </summary>
        private int? _sendtocount;

        private long _counterurlid;

        /// <summary>
        /// Leaves every field at its default: numbers 0, strings null, dates DateTime.MinValue and
        /// SendToCount null.
        /// </summary>
        public MsgSendLog() { }

        #region Properties

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public string GID
        {
            get { return _gid; }
            set { _gid = value; }
        }

        public int MsgID
        {
            get { return _msgid; }
            set { _msgid = value; }
        }

        public int EmployerID
        {
            get { return _employerid; }
            set { _employerid = value; }
        }

        public string FuncName
        {
            get { return _funcname; }
            set { _funcname = value; }
        }

        public int MsgType
        {
            get { return _msgtype; }
            set { _msgtype = value; }
        }

        public string State
        {
            get { return _state; }
            set { _state = value; }
        }

        public string SendTo
        {
            get { return _sendto; }
            set { _sendto = value; }
        }

        public string SendFrom
        {
            get { return _sendfrom; }
            set { _sendfrom = value; }
        }

        public string MsgContent
        {
            get { return _msgcontent; }
            set { _msgcontent = value; }
        }

        public string Result
        {
            get { return _result; }
            set { _result = value; }
        }

        public DateTime CreateTime
        {
            get { return _createtime; }
            set { _createtime = value; }
        }

        public DateTime SendTime
        {
            get { return _sendtime; }
            set { _sendtime = value; }
        }

        public DateTime SentTime
        {
            get { return _senttime; }
            set { _senttime = value; }
        }

        public int? SendToCount
        {
            get { return _sendtocount; }
            set { _sendtocount = value; }
        }

        public long CounterUrlID {
            get { return _counterurlid; }
            set { _counterurlid = value; }
        }

        #endregion
    }
}

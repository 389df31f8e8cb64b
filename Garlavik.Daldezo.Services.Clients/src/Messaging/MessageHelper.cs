/*
 * Builds mail alternate views for meeting invitations, cancellations and reschedules, each as an
 * iCalendar text/calendar body and a matching plain-text body. Every public method runs the same
 * argument checks, assembles its text in a StringBuilder, encodes it as UTF-8 and wraps the bytes
 * with a content type in a MessageAlternateView. The calendar builders share one UTC timestamp
 * format. Clients link a request, a reschedule and a cancellation of one meeting through the UID
 * taken from guid, and SEQUENCE, taken from sendNumber, orders the later messages. Among the
 * calendar views, only the invitation embeds the summary, as HTML produced by ConvertToHtml.
 */
using System;
using System.Text;
using Garlavik.Messaging.Models;
using System.Net.Mail;
using System.Text.RegularExpressions;
using Microsoft.Practices.EnterpriseLibrary.Caching;

namespace Garlavik.Daldezo.Services.Clients.Messaging
{
	/// <summary>
	/// 表示邮件相关的辅助工具类。
	/// </summary>
	public static class MessageHelper
	{
		/// <summary>
		/// Custom format in which only T and Z are literals; every value is converted to UTC before
		/// formatting, so the trailing Z is accurate. Example: 5 March 2011 14:30:00 UTC formats as
		/// 20110305T143000Z.
		/// </summary>
		private static readonly string _CalendarDateFormat = "yyyyMMddTHHmmssZ";

		/// <summary>
		/// 创建会议请求日历视图。
		/// </summary>
		/// <param name="guid">表示会议的唯一标识。</param>
		/// <param name="organizer">表示组织者。</param>
		/// <param name="attendee">表示与会人。</param>
		/// <param name="topic">表示会议主题。</param>
		/// <param name="place">表示会议地点。</param>
		/// <param name="startDate">表示会议的开始时间。</param>
		/// <param name="endDate">表示会议的结束时间。</param>
		/// <param name="summary">表示会议的摘要。</param>
		/// <returns>创建的邮件视图。</returns>
		public static MessageAlternateView CreateMeetingRequestCalendarView(Guid guid, MessageAddress organizer, MessageAddress attendee, string topic, string place, DateTime startDate, DateTime endDate, string summary)
		{
			#region 参数验证

			// Organizer and attendee are dereferenced below for their addresses and display names,
			// so a null is rejected before any text is built.
			if (organizer == null)
			{
				throw new ArgumentNullException("organizer");
			}

			if (attendee == null)
			{
				throw new ArgumentNullException("attendee");
			}

			// Equal times are rejected too, so the event has a positive length; for example, 10:00
			// to 10:00 throws. DateTime comparison uses ticks alone and ignores Kind, so both
			// values should be of the same kind.
			if (startDate >= endDate)
			{
				throw new ArgumentException("结束时间必须大于开始时间");
			}

			#endregion

			#region 生成 Ics 文件

			// The builder starts with the first line and its CRLF already in place. Later lines
			// end with an explicit \r\n in formatted calls and with Environment.NewLine in
			// AppendLine calls.
			StringBuilder sb = new StringBuilder("BEGIN:VCALENDAR\r\n");
			sb.AppendLine("PRODID:-//Microsoft Corporation//Outlook 12.0 MIMEDIR//EN");
			sb.AppendLine("VERSION:2.0");
			// METHOD:REQUEST marks an invitation the attendee can answer; it agrees with the
			// method parameter of the content type set at the end.
			sb.AppendLine("METHOD:REQUEST");
			sb.AppendLine("X-MS-OLK-FORCEINSPECTOROPEN:TRUE");

			#region 事件信息

			sb.AppendLine("BEGIN:VEVENT");
			// RSVP=TRUE asks the attendee's client for a reply. The display name is written
			// unquoted into CN here, while the sender line further down quotes it.
			sb.AppendFormat("ATTENDEE;CN={0};RSVP=TRUE:mailto:{1}\r\n", attendee.DisplayName, attendee.Address);
			sb.AppendLine("CLASS:PUBLIC");
			// CREATED, DTSTAMP and LAST-MODIFIED all record the moment of building, so each call
			// yields fresh stamps regardless of when the meeting was arranged.
			sb.AppendFormat("CREATED:{0}\r\n", DateTime.Now.ToUniversalTime().ToString(_CalendarDateFormat));
			sb.AppendLine("DESCRIPTION:无");
			// ToUniversalTime treats a Local or Unspecified value as local time and shifts it, and
			// it keeps a Utc value as is. Example: 18:00 local at UTC+8 gives a time part of
			// 100000.
			sb.AppendFormat("DTEND:{0}\r\n", endDate.ToUniversalTime().ToString(_CalendarDateFormat));
			sb.AppendFormat("DTSTAMP:{0}\r\n", DateTime.Now.ToUniversalTime().ToString(_CalendarDateFormat));
			sb.AppendFormat("DTSTART:{0}\r\n", startDate.ToUniversalTime().ToString(_CalendarDateFormat));
			sb.AppendFormat("LAST-MODIFIED:{0}\r\n", DateTime.Now.ToUniversalTime().ToString(_CalendarDateFormat));
			sb.AppendFormat("LOCATION:{0}\r\n", place);
			// Only the address is written here through placeholder {1}; the organizer's display
			// name appears only in the X-MS-OLK-SENDER line.
			sb.AppendFormat("ORGANIZER:mailto:{1}\r\n", organizer.DisplayName, organizer.Address);
			sb.AppendLine("PRIORITY:5");
			// An initial invitation carries sequence 0. The reschedule and cancel builders take
			// theirs from sendNumber, so clients treat them as newer versions of the same UID.
			sb.AppendLine("SEQUENCE:0");
			sb.AppendFormat("SUMMARY:{0}\r\n", topic);
			sb.AppendLine("TRANSP:OPAQUE");
			// Calling code must reuse this guid in later reschedule and cancel views so clients
			// can match them to this meeting.
			sb.AppendFormat("UID:{0}\r\n", guid.ToString());
			// The summary is HTML-encoded and its line breaks become <br/>, so the whole value
			// stays on a single content line.
			sb.AppendFormat("X-ALT-DESC;FMTTYPE=text/html:{0}\r\n", string.Format(@"<!DOCTYPE HTML PUBLIC ""-//W3C//DTD HTML 3.2//EN""><html><head><meta name=""Generator"" content=""MS Exchange Server version 08.00.0681.000""><title></title></head><body>{0}</body></html>", ConvertToHtml(System.Net.WebUtility.HtmlEncode(summary ?? string.Empty))));
			sb.AppendLine("X-MICROSOFT-CDO-BUSYSTATUS:TENTATIVE");
			sb.AppendLine("X-MICROSOFT-CDO-IMPORTANCE:1");
			sb.AppendLine("X-MICROSOFT-CDO-INTENDEDSTATUS:BUSY");
			sb.AppendLine("X-MICROSOFT-DISALLOW-COUNTER:FALSE");
			sb.AppendLine("X-MS-OLK-ALLOWEXTERNCHECK:TRUE");
			sb.AppendLine("X-MS-OLK-AUTOSTARTCHECK:FALSE");
			sb.AppendLine("X-MS-OLK-CONFTYPE:0");
			sb.AppendFormat("X-MS-OLK-SENDER;CN=\"{0}\":mailto:{1}\r\n", organizer.DisplayName, organizer.Address);

			#endregion

			#region 提醒

			// The alarm block is nested inside VEVENT and must close before END:VEVENT.
			// TRIGGER:-PT15M shows the reminder 15 minutes before DTSTART.
			sb.AppendLine("BEGIN:VALARM");
			sb.AppendLine("TRIGGER:-PT15M");
			sb.AppendLine("ACTION:DISPLAY");
			sb.AppendLine("DESCRIPTION:Reminder");
			sb.AppendLine("END:VALARM");

			#endregion

			sb.AppendLine("END:VEVENT");
			sb.AppendLine("END:VCALENDAR");

			#endregion

			// UTF-8 bytes keep the Chinese text intact. The method parameter matches the METHOD
			// line, and the name parameter gives the part a file name.
			MessageAlternateView view = new MessageAlternateView(UTF8Encoding.UTF8.GetBytes(sb.ToString()), @"text/calendar; name=meeting.ics; method=REQUEST");
			return view;
		}

		/// <summary>
		/// 创建会议请求文本视图。
		/// </summary>
		/// <param name="organizer">表示组织者。</param>
		/// <param name="attendee">表示与会人。</param>
		/// <param name="topic">表示会议主题。</param>
		/// <param name="place">表示会议地点。</param>
		/// <param name="startDate">表示会议的开始时间。</param>
		/// <param name="endDate">表示会议的结束时间。</param>
		/// <param name="summary">表示会议的摘要。</param>
		/// <returns>创建的邮件视图。</returns>
		public static MessageAlternateView CreateMeetingRequestTextView(MessageAddress organizer, MessageAddress attendee, string topic, string place, DateTime startDate, DateTime endDate, string summary)
		{
			#region 参数验证

			if (organizer == null)
			{
				throw new ArgumentNullException("organizer");
			}

			if (attendee == null)
			{
				throw new ArgumentNullException("attendee");
			}

			if (startDate >= endDate)
			{
				throw new ArgumentException("结束时间必须大于开始时间");
			}

			#endregion

			#region 生成文本文件

			StringBuilder sb = new StringBuilder();
			// organizer and attendee are passed as objects, so these lines show whatever their
			// ToString returns, not specifically the address.
			sb.AppendFormat("组织者：{0}\r\n", organizer);
			sb.AppendFormat("与会人员：{0}\r\n", attendee);
			sb.AppendFormat("主题：{0}\r\n", topic);
			sb.AppendFormat("地点：{0}\r\n", place);
			// Times are printed with the current culture's default format and without UTC
			// conversion, unlike the calendar view.
			sb.AppendFormat("时间：{0}~{1}\r\n", startDate.ToString(), endDate.ToString());
			// A null summary, topic or place formats as an empty string, so the labelled line
			// still appears.
			sb.AppendFormat("内容：{0}\r\n", summary);

			#endregion

			// The charset parameter declares the UTF-8 encoding used for the bytes.
			MessageAlternateView view = new MessageAlternateView(UTF8Encoding.UTF8.GetBytes(sb.ToString()), @"text/plain; charset=""utf-8""");
			return view;
		}

		/// <summary>
		/// 创建会议取消日历视图。
		/// </summary>
		/// <param name="guid">表示会议的唯一标识。</param>
		/// <param name="organizer">表示组织者。</param>
		/// <param name="attendee">表示与会人。</param>
		/// <param name="topic">表示会议主题。</param>
		/// <param name="place">表示会议地点。</param>
		/// <param name="startDate">表示会议的开始时间。</param>
		/// <param name="endDate">表示会议的结束时间。</param>
		/// <param name="summary">表示会议的摘要。</param>
		/// <param name="sendNumber">表示会议安排的发送序号。</param>
		/// <returns>创建的邮件视图。</returns>
		public static MessageAlternateView CreateMeetingCancelCalendarView(Guid guid, MessageAddress organizer, MessageAddress attendee, string topic, string place, DateTime startDate, DateTime endDate, string summary, int sendNumber = 1)
		{
			#region 参数验证

			if (organizer == null)
			{
				throw new ArgumentNullException("organizer");
			}

			if (attendee == null)
			{
				throw new ArgumentNullException("attendee");
			}

			// Cancellations need the same valid range, so callers must supply the meeting's start
			// and end times.
			if (startDate >= endDate)
			{
				throw new ArgumentException("结束时间必须大于开始时间");
			}

			#endregion

			#region 生成 Ics 文件

			StringBuilder sb = new StringBuilder("BEGIN:VCALENDAR\r\n");
			sb.AppendLine("PRODID:-//Microsoft Corporation//Outlook 12.0 MIMEDIR//EN");
			sb.AppendLine("VERSION:2.0");
			// METHOD:CANCEL with the original UID and a current SEQUENCE lets clients remove the
			// event; the content type below repeats method=CANCEL.
			sb.AppendLine("METHOD:CANCEL");
			sb.AppendLine("X-MS-OLK-FORCEINSPECTOROPEN:TRUE");

			#region 事件信息

			sb.AppendLine("BEGIN:VEVENT");
			// Unlike the invitation, no CN or RSVP parameter is written, so no reply is requested.
			sb.AppendFormat("ATTENDEE:mailto:{0}\r\n", attendee.Address);
			sb.AppendLine("CLASS:PUBLIC");
			sb.AppendFormat("CREATED:{0}\r\n", DateTime.Now.ToUniversalTime().ToString(_CalendarDateFormat));
			sb.AppendLine("DESCRIPTION:无");
			sb.AppendFormat("DTEND:{0}\r\n", endDate.ToUniversalTime().ToString(_CalendarDateFormat));
			sb.AppendFormat("DTSTAMP:{0}\r\n", DateTime.Now.ToUniversalTime().ToString(_CalendarDateFormat));
			sb.AppendFormat("DTSTART:{0}\r\n", startDate.ToUniversalTime().ToString(_CalendarDateFormat));
			sb.AppendFormat("LAST-MODIFIED:{0}\r\n", DateTime.Now.ToUniversalTime().ToString(_CalendarDateFormat));
			sb.AppendFormat("LOCATION:{0}\r\n", place);
			sb.AppendFormat("ORGANIZER:mailto:{1}\r\n", organizer.DisplayName, organizer.Address);
			sb.AppendLine("PRIORITY:1");
			// sendNumber defaults to 1, one above the invitation's 0. Example: invitation 0, one
			// reschedule 1, then cancel 2.
			sb.AppendLine("SEQUENCE:" + sendNumber.ToString());
			// The topic gets a fixed cancelled prefix, so the entry reads differently in the
			// recipient's calendar.
			sb.AppendFormat("SUMMARY:已取消：{0}\r\n", topic);
			sb.AppendLine("TRANSP:OPAQUE");
			sb.AppendFormat("UID:{0}\r\n", guid.ToString());
			// The HTML description is empty, and the summary argument is not used in this view.
			sb.AppendLine("X-ALT-DESC;FMTTYPE=text/html:<html></html>");
			// The event is marked FREE rather than TENTATIVE, and no VALARM block follows, unlike
			// the request and reschedule views.
			sb.AppendLine("X-MICROSOFT-CDO-BUSYSTATUS:FREE");
			sb.AppendLine("X-MICROSOFT-CDO-IMPORTANCE:2");
			sb.AppendLine("X-MICROSOFT-DISALLOW-COUNTER:FALSE");
			sb.AppendLine("X-MS-OLK-ALLOWEXTERNCHECK:TRUE");
			sb.AppendFormat("X-MS-OLK-APPTSEQTIME:{0}\r\n", DateTime.Now.ToUniversalTime().ToString(_CalendarDateFormat));
			sb.AppendLine("X-MS-OLK-AUTOSTARTCHECK:FALSE");
			sb.AppendLine("X-MS-OLK-CONFTYPE:0");
			sb.AppendFormat("X-MS-OLK-SENDER;CN=\"{0}\":mailto:{1}\r\n", organizer.DisplayName, organizer.Address);

			#endregion

			sb.AppendLine("END:VEVENT");
			sb.AppendLine("END:VCALENDAR");

			#endregion

			MessageAlternateView view = new MessageAlternateView(UTF8Encoding.UTF8.GetBytes(sb.ToString()), @"text/calendar; name=meeting.ics; method=CANCEL");
			return view;
		}

		/// <summary>
		/// 创建会议取消文本视图。
		/// </summary>
		/// <param name="organizer">表示组织者。</param>
		/// <param name="attendee">表示与会人。</param>
		/// <param name="topic">表示会议主题。</param>
		/// <param name="place">表示会议地点。</param>
		/// <param name="startDate">表示会议的开始时间。</param>
		/// <param name="endDate">表示会议的结束时间。</param>
		/// <param name="summary">表示会议的摘要。</param>
		/// <returns>创建的邮件视图。</returns>
		public static MessageAlternateView CreateMeetingCancelTextView(MessageAddress organizer, MessageAddress attendee, string topic, string place, DateTime startDate, DateTime endDate, string summary)
		{
			#region 参数验证

			if (organizer == null)
			{
				throw new ArgumentNullException("organizer");
			}

			if (attendee == null)
			{
				throw new ArgumentNullException("attendee");
			}

			if (startDate >= endDate)
			{
				throw new ArgumentException("结束时间必须大于开始时间");
			}

			#endregion

			#region 生成文本文件

			// The constructor seeds a heading line announcing the cancellation; the remaining
			// lines match the request text view.
			StringBuilder sb = new StringBuilder("以下会议安排已取消" + "\r\n");
			sb.AppendFormat("组织者：{0}\r\n", organizer);
			sb.AppendFormat("与会人员：{0}\r\n", attendee);
			sb.AppendFormat("主题：{0}\r\n", topic);
			sb.AppendFormat("地点：{0}\r\n", place);
			sb.AppendFormat("时间：{0}~{1}\r\n", startDate.ToString(), endDate.ToString());
			sb.AppendFormat("内容：{0}\r\n", summary);

			#endregion

			MessageAlternateView view = new MessageAlternateView(UTF8Encoding.UTF8.GetBytes(sb.ToString()), @"text/plain; charset=""utf-8""");
			return view;
		}

		/// <summary>
		/// 创建会议重新安排日历视图。
		/// </summary>
		/// <param name="guid">表示会议的唯一标识。</param>
		/// <param name="organizer">表示组织者。</param>
		/// <param name="attendee">表示与会人。</param>
		/// <param name="topic">表示会议主题。</param>
		/// <param name="place">表示会议地点。</param>
		/// <param name="startDate">表示会议的开始时间。</param>
		/// <param name="endDate">表示会议的结束时间。</param>
		/// <param name="summary">表示会议的摘要。</param>
		/// <param name="sendNumber">表示会议安排的发送序号。</param>
		/// <returns>创建的邮件视图。</returns>
		public static MessageAlternateView CreateMeetingRescheduleCalendarView(Guid guid, MessageAddress organizer, MessageAddress attendee, string topic, string place, DateTime startDate, DateTime endDate, string summary, int sendNumber = 1)
		{
			#region 参数验证

			if (organizer == null)
			{
				throw new ArgumentNullException("organizer");
			}

			if (attendee == null)
			{
				throw new ArgumentNullException("attendee");
			}

			if (startDate >= endDate)
			{
				throw new ArgumentException("结束时间必须大于开始时间");
			}

			#endregion

			#region 生成 Ics 文件

			StringBuilder sb = new StringBuilder("BEGIN:VCALENDAR\r\n");
			sb.AppendLine("PRODID:-//Microsoft Corporation//Outlook 12.0 MIMEDIR//EN");
			sb.AppendLine("VERSION:2.0");
			// A reschedule goes out as another REQUEST. Clients update the existing event because
			// the UID matches and the SEQUENCE is higher.
			sb.AppendLine("METHOD:REQUEST");
			sb.AppendLine("X-MS-OLK-FORCEINSPECTOROPEN:TRUE");

			#region 事件信息

			sb.AppendLine("BEGIN:VEVENT");
			sb.AppendFormat("ATTENDEE;CN={0};RSVP=TRUE:mailto:{1}\r\n", attendee.DisplayName, attendee.Address);
			sb.AppendLine("CLASS:PUBLIC");
			sb.AppendFormat("CREATED:{0}\r\n", DateTime.Now.ToUniversalTime().ToString(_CalendarDateFormat));
			sb.AppendLine("DESCRIPTION:无");
			sb.AppendFormat("DTEND:{0}\r\n", endDate.ToUniversalTime().ToString(_CalendarDateFormat));
			sb.AppendFormat("DTSTAMP:{0}\r\n", DateTime.Now.ToUniversalTime().ToString(_CalendarDateFormat));
			sb.AppendFormat("DTSTART:{0}\r\n", startDate.ToUniversalTime().ToString(_CalendarDateFormat));
			sb.AppendFormat("LAST-MODIFIED:{0}\r\n", DateTime.Now.ToUniversalTime().ToString(_CalendarDateFormat));
			sb.AppendFormat("LOCATION:{0}\r\n", place);
			sb.AppendFormat("ORGANIZER:mailto:{1}\r\n", organizer.DisplayName, organizer.Address);
			sb.AppendLine("PRIORITY:5");
			// Example: the invitation went out with 0, the first reschedule passes 1 and a second
			// passes 2.
			sb.AppendLine("SEQUENCE:" + sendNumber.ToString());
			sb.AppendFormat("SUMMARY:{0}\r\n", topic);
			sb.AppendLine("TRANSP:OPAQUE");
			sb.AppendFormat("UID:{0}\r\n", guid.ToString());
			// Unlike the invitation, the HTML description is empty, so the summary is not
			// embedded.
			sb.AppendLine("X-ALT-DESC;FMTTYPE=text/html:<html></html>");
			sb.AppendLine("X-MICROSOFT-CDO-BUSYSTATUS:TENTATIVE");
			sb.AppendLine("X-MICROSOFT-CDO-IMPORTANCE:1");
			sb.AppendLine("X-MICROSOFT-CDO-INTENDEDSTATUS:BUSY");
			sb.AppendLine("X-MICROSOFT-DISALLOW-COUNTER:FALSE");
			sb.AppendLine("X-MS-OLK-ALLOWEXTERNCHECK:TRUE");
			// This stamp is written only by the reschedule and cancel views.
			sb.AppendFormat("X-MS-OLK-APPTSEQTIME:{0}\r\n", DateTime.Now.ToUniversalTime().ToString(_CalendarDateFormat));
			sb.AppendLine("X-MS-OLK-AUTOSTARTCHECK:FALSE");
			sb.AppendLine("X-MS-OLK-CONFTYPE:0");
			sb.AppendFormat("X-MS-OLK-SENDER;CN=\"{0}\":mailto:{1}\r\n", organizer.DisplayName, organizer.Address);

			#endregion

			#region 提醒

			// The reminder is written again, so the updated event keeps its 15-minute alarm.
			sb.AppendLine("BEGIN:VALARM");
			sb.AppendLine("TRIGGER:-PT15M");
			sb.AppendLine("ACTION:DISPLAY");
			sb.AppendLine("DESCRIPTION:Reminder");
			sb.AppendLine("END:VALARM");

			#endregion

			sb.AppendLine("END:VEVENT");
			sb.AppendLine("END:VCALENDAR");

			#endregion

			MessageAlternateView view = new MessageAlternateView(UTF8Encoding.UTF8.GetBytes(sb.ToString()), @"text/calendar; name=meeting.ics; method=REQUEST");
			return view;
		}

		/// <summary>
		/// 创建会议重新安排文本视图。
		/// </summary>
		/// <param name="organizer">表示组织者。</param>
		/// <param name="attendee">表示与会人。</param>
		/// <param name="topic">表示会议主题。</param>
		/// <param name="place">表示会议地点。</param>
		/// <param name="startDate">表示会议的开始时间。</param>
		/// <param name="endDate">表示会议的结束时间。</param>
		/// <param name="summary">表示会议的摘要。</param>
		/// <returns>创建的邮件视图。</returns>
		public static MessageAlternateView CreateMeetingRescheduleTextView(MessageAddress organizer, MessageAddress attendee, string topic, string place, DateTime startDate, DateTime endDate, string summary)
		{
			#region 参数验证

			if (organizer == null)
			{
				throw new ArgumentNullException("organizer");
			}

			if (attendee == null)
			{
				throw new ArgumentNullException("attendee");
			}

			if (startDate >= endDate)
			{
				throw new ArgumentException("结束时间必须大于开始时间");
			}

			#endregion

			#region 生成文本文件

			// The heading line announces the update; the remaining lines repeat the request text
			// view.
			StringBuilder sb = new StringBuilder("以下会议安排已更新" + "\r\n");
			sb.AppendFormat("组织者：{0}\r\n", organizer);
			sb.AppendFormat("与会人员：{0}\r\n", attendee);
			sb.AppendFormat("主题：{0}\r\n", topic);
			sb.AppendFormat("地点：{0}\r\n", place);
			sb.AppendFormat("时间：{0}~{1}\r\n", startDate.ToString(), endDate.ToString());
			sb.AppendFormat("内容：{0}\r\n", summary);

			#endregion

			MessageAlternateView view = new MessageAlternateView(UTF8Encoding.UTF8.GetBytes(sb.ToString()), @"text/plain; charset=""utf-8""");
			return view;
		}

		/// <summary>
		/// 将文本转换为 Html。
		/// </summary>
		/// <param name="text">表示文本。</param>
		/// <returns>转换后的结果。</returns>
		private static string ConvertToHtml(string text)
		{
			// Newlines are turned into breaks first. The next step turns every remaining
			// whitespace character, including the CR of a CRLF, into &nbsp;. For example, "a
			// b\r\nc" becomes "a&nbsp;b&nbsp;<br/>c".
			string html = Regex.Replace(text, @"\n", "<br/>");
			// In .NET, \s also matches tabs and Unicode spaces such as the full-width space, so
			// those become &nbsp; too. The text was HTML-encoded before this call, so the markup
			// inserted here is not escaped again.
			html = Regex.Replace(html, @"\s", "&nbsp;");
			return html;
		}
	}
}

/*
 * Adds the sent mail message to the messaging library's send result.
 */
using Garlavik.Messaging.Models;

namespace Garlavik.Ats.Model
{
    public class SendMailResult : SendResult
    {
        /// <summary>
        /// 邮件信息
        /// </summary>
        public Message MailMessage { get; set; }
    }
}

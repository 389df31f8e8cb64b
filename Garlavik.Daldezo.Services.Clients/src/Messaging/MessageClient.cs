/*
 * Gives callers a WCF client for the message service. Every operation forwards its arguments
 * unchanged to the channel ClientBase opens for the chosen endpoint and returns the service's
 * answer. The constructors only choose how that endpoint is found: from configuration by name, or
 * from an explicit binding and address. Disposing closes the client, so a using block ends it; the
 * type keeps no state of its own.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Garlavik.Messaging;
using Garlavik.Messaging.Models;

namespace Garlavik.Daldezo.Services.Clients.Messaging
{
    /// <summary>
    /// 消息服务客户端代理类
    /// </summary>
    public sealed class MessageClient : ClientBase<IMessageService>, IMessageService, IDisposable
    {
        /// <summary>
        /// Uses the endpoint configured by default for the IMessageService contract.
        /// </summary>
        public MessageClient()
        {
        }

        public MessageClient(string endpointConfigurationName) : base(endpointConfigurationName)
        {
        }

        public MessageClient(string endpointConfigurationName, string remoteAddress) : base(endpointConfigurationName, remoteAddress)
        {
        }

        public MessageClient(string endpointConfigurationName, EndpointAddress remoteAddress) : base(endpointConfigurationName, remoteAddress)
        {
        }

        public MessageClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// 发送消息。
        /// </summary>
        /// <param name="message">消息实体。</param>
        public bool Send(Message message)
        {
            // A null channel goes to the service as is; MessageClientHelper fills in a provider
            // before calling, but this overload does not.
            return Send(message, null);
        }

        /// <summary>
        /// 使用指定消息通道发送消息。
        /// </summary>
        /// <param name="message">消息实体。</param>
        /// <param name="channel">消息通道。</param>
        /// <remarks>如果不指定Provider，则使用配置文件中默认的通道。</remarks>
        public bool Send(Message message, MessageChannel channel)
        {
            return Channel.Send(message, channel);
        }

        /// <summary>
        /// 检查禁用消息
        /// </summary>
        /// <param name="msg">禁用消息。</param>
        /// <returns>去掉禁用词的消息。</returns>
        public string CheckDisableWord(string msg)
        {
            return Channel.CheckDisableWord(msg);
        }

        /// <summary>
        /// 获取消息发送日志。
        /// </summary>
        /// <param name="ID">消息ID。</param>
        /// <returns>消息发送日志对象。</returns>
        public MsgSendLog GetMsgSendLog(int ID)
        {
            return Channel.GetMsgSendLog(ID);
        }

        /// <summary>
        /// 获取消息日志列表
        /// </summary>
        /// <param name="logType">日志类型</param>
        public List<LogFileInfo> GetMsgLogFileList(LogType logType)
        {
            return Channel.GetMsgLogFileList(logType);
        }

        /// <summary>
        /// 读取日志文件
        /// </summary>
        /// <param name="logFilePath">日志文件路径</param>
        /// <returns>日志文件内容</returns>
        public string GetMsgLog(string logFilePath)
        {
            return Channel.GetMsgLog(logFilePath);
        }

        /// <summary>
        /// 获取消息发送日志。
        /// </summary>
        /// <param name="pageIndex">页索引。</param>
        /// <param name="pageCount">每页记录数。</param>
        /// <param name="msgLogSearch">消息查询实体。</param>
        /// <returns>消息发送日志列表对象。</returns>
        public MsgSendLogList GetMsgSendLogList(int pageIndex, int pageCount, MsgLogSearch msgLogSearch)
        {
            return Channel.GetMsgSendLogList(pageIndex, pageCount, msgLogSearch);
        }

        /// <summary>
        /// Re-implementing IDisposable routes Dispose here. Close on a faulted client throws a
        /// CommunicationException, so disposing after a failed call can raise an error;
        /// MessageClientHelper calls Abort in that case instead.
        /// </summary>
        void IDisposable.Dispose()
        {
            this.Close();
        }
    }
}

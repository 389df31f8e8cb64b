/*
 * Sends a message through a short-lived MessageClient created for each call and reports close
 * failures separately. Every Send overload funnels into the four-argument one, which opens a
 * client, sends and then closes it. Before sending, it fills in the channel's Provider when the
 * caller left it blank, first from the endpoint name and then from the MessageChannelProvider app
 * setting. A failure in the send itself is rethrown, while a failure during closing turns the
 * result false and comes back through ex.
 */
using System;
using System.Configuration;
using System.Linq;
using System.ServiceModel;
using Garlavik.Messaging.Models;

namespace Garlavik.Daldezo.Services.Clients.Messaging
{
    /// <summary>
    /// 消息服务客户端代理类助手。
    /// </summary>
    public static class MessageClientHelper
    {
        /// <summary>
        /// Read once when the type is first used; an absent setting becomes an empty string, which
        /// the send path treats as no default provider.
        /// </summary>
        private static string MessageChannelProvider = ConfigurationManager.AppSettings["MessageChannelProvider"] ?? "";

        /// <summary>
        /// 使用默认的消息通道发送消息。
        /// </summary>
        /// <param name="message">消息实体。</param>
        /// <returns>true/false.</returns>
        public static bool Send(Message message)
        {
            Exception ex;
            return Send(message, null, null, out ex);
        }

        /// <summary>
        /// 使用指定消息通道发送消息。
        /// </summary>
        /// <param name="message">消息实体。</param>
        /// <param name="channel">消息通道。</param>
        /// <returns>true/false.</returns>
        /// <remarks>如果不指定Provider，则使用配置文件中默认的通道。</remarks>
        public static bool Send(Message message, MessageChannel channel)
        {
            Exception ex;
            return Send(message, channel, null, out ex);
        }

        /// <summary>
        /// 使用指定消息通道发送消息。
        /// </summary>
        /// <param name="message">消息实体。</param>
        /// <param name="channel">消息通道。</param>
        /// <param name="ex">关闭客户端时发生的异常。</param>
        /// <returns>true/false.</returns>
        /// <remarks>如果不指定Provider，则使用配置文件中默认的通道。</remarks>
        public static bool Send(Message message, MessageChannel channel, out Exception ex)
        {
            return Send(message, channel, null, out ex);
        }

        /// <summary>
        /// 使用指定消息通道发送消息。
        /// </summary>
        /// <param name="message">消息实体。</param>
        /// <param name="channel">消息通道。</param>
        /// <param name="endpointConfigurationName">消息通道绑定配置名称。默认为null。</param>
        /// <returns>true/false.</returns>
        public static bool Send(Message message, MessageChannel channel, string endpointConfigurationName)
        {
            Exception ex;
            return Send(message, channel, endpointConfigurationName, out ex);
        }

        /// <summary>
        /// 使用指定消息通道发送消息。
        /// </summary>
        /// <param name="message">消息实体。</param>
        /// <param name="channel">消息通道。</param>
        /// <param name="endpointConfigurationName">消息通道绑定配置名称。默认为null。</param>
        /// <param name="ex">关闭客户端时发生的异常。</param>
        /// <returns>true/false.</returns>
        public static bool Send(Message message, MessageChannel channel, string endpointConfigurationName, out Exception ex)
        {
            bool result;
            MessageClient client = GetMessageClient(endpointConfigurationName);

            // An endpoint name of the form x_y supplies y as the provider, so "Ep_Main" gives
            // "Main", while "a_b_c" splits into three parts and sets nothing.
            if (!string.IsNullOrWhiteSpace(endpointConfigurationName) && endpointConfigurationName.Contains("_"))
            {
                // A caller-supplied channel is changed in place, so its Provider stays set after
                // the call returns.
                channel = channel ?? new MessageChannel();

                if (string.IsNullOrWhiteSpace(channel.Provider))
                {
                    var strArr=endpointConfigurationName.Split('_');
                    
                    if (strArr != null && strArr.Length == 2)
                    {
                        channel.Provider = strArr[1];
                    }
                }
            }

            // Runs after the endpoint step, so a provider taken from the endpoint name wins over
            // the app setting, and one set by the caller wins over both.
            if (! string.IsNullOrWhiteSpace(MessageChannelProvider))
            {
                channel = channel ?? new MessageChannel();
                if (string.IsNullOrWhiteSpace(channel.Provider))
                {
                    channel.Provider = MessageChannelProvider;
                }
            }

            // An exception thrown by Send itself escapes this method after the client is aborted;
            // only errors from closing are reported through ex.
            try
            {
                result = client.Send(message, channel);
            }
            catch
            {
                client.Abort();
                throw;
            }

            try
            {
                // A faulted client is not closed because Close would throw; the Send result is
                // kept and ex stays null.
                if (client.State != CommunicationState.Faulted)
                {
                    client.Close();
                }

                ex = null;

            }
            catch (Exception e)
            {
                // A send that succeeded but whose close failed is reported as false, with the
                // close error in ex.
                result = false;
                ex = e;
            }

            return result;
        }

        private static MessageClient GetMessageClient(string endpointConfigurationName)
        {
            // Only null picks the parameterless constructor; an empty or blank name goes to the
            // named constructor as is.
            return (endpointConfigurationName == null) ? new MessageClient() : new MessageClient(endpointConfigurationName);
        }
    }
}

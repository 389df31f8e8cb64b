/*
 * An Enterprise Library trace listener that writes log output to the console and can be configured
 * as a custom listener through CustomTraceListenerData. TraceData applies the listener's filter,
 * formats LogEntry data with the configured formatter when one exists and otherwise uses
 * data.ToString(), then sends the text through WriteLine.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;

namespace Garlavik.Logging
{
    /// <summary>
    /// 打印日志信息到控制台的
    /// </summary>
    [ConfigurationElementType(typeof(CustomTraceListenerData))]
    [Obfuscation(ApplyToMembers = false)]
    public sealed class ConsoleTraceListener : CustomTraceListener
    {
        /// <summary>
        /// This value is printed on its own line after every WriteLine message. It is null after
        /// the parameterless constructor, in which case an empty line is printed.
        /// </summary>
        private string m_InitData;

        public ConsoleTraceListener() { 
            
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="initData"></param>
        public ConsoleTraceListener(string initData) {

            this.m_InitData = initData;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="message"></param>
        public override void Write(string message)
        {
            // Write prints the message alone, without the extra init-data line.
            Console.Write(message);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="message"></param>
        public override void WriteLine(string message)
        {
            Console.WriteLine(message);
            Console.WriteLine(this.m_InitData);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="eventCache"></param>
        /// <param name="source"></param>
        /// <param name="eventType"></param>
        /// <param name="id"></param>
        /// <param name="data"></param>
        public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
        {
            // A null filter lets everything through.
            if (Filter == null || Filter.ShouldTrace(eventCache, source, eventType, id, null, null, data, null))
            {
                if (data is Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry && Formatter != null)
                {
                    WriteLine(Formatter.Format(data as Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry));
                }
                else
                {
                    // Non-LogEntry data, or a LogEntry when no formatter is configured, falls back
                    // to ToString.
                    WriteLine(data.ToString());
                }
            }
        }
    }
}

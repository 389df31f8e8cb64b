/*
 * Describes one log file in the GetMsgLogFileList result: its bare name, full physical path and
 * last modification time.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Garlavik.Messaging.Models
{
    /// <summary>
    /// No Namespace is given here, unlike most types in this assembly, so this contract takes the
    /// default namespace built from the CLR namespace.
    /// </summary>
    [DataContract]
    public class LogFileInfo
    {
        /// <summary>
        /// 纯文件名
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// 完整物理路径
        /// </summary>
        [DataMember]
        public string Path { get; set; }

        /// <summary>
        /// 最后修改时间
        /// </summary>
        [DataMember]
        public DateTime LastChangeTime { get; set; }
    }
}

/*
 * Defines the WCF contract of the messaging service: one operation sends a Message over a
 * MessageChannel, one checks a text string, and the rest read send logs. Logs are read either as
 * raw log files, listed by LogType or read one at a time by path, or as stored MsgSendLog records,
 * fetched one by ID or as a filtered page through MsgLogSearch. Every operation declares faults
 * for ArgumentNullException, ArgumentException and ArgumentOutOfRangeException, so clients can
 * expect those argument errors as typed faults.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Garlavik.Messaging.Models;

namespace Garlavik.Messaging {
    /// <summary>
    /// The namespace is written as a literal equal to StringHelper.DataContractNamespace; keeping
    /// the two the same puts the service and its data contracts in one XML namespace.
    /// </summary>
    [ServiceContract(Namespace = "Garlavik.Messaging.Models")]
    public interface IMessageService {
        /// <summary>
        /// 发送消息
        /// </summary>
        /// <param name="message">消息内容</param>
        /// <param name="channel">消息通道</param>
        [OperationContract]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(ArgumentException))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        bool Send(Message message, MessageChannel channel);

        /// <summary>
        /// The fault attributes are listed in a different order here, which has no effect on the
        /// contract.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(ArgumentException))]
        string CheckDisableWord(string msg); 


        /// <summary>
        /// 获取消息日志
        /// </summary>
        /// <param name="logFilePath">日志文件路径</param>
        /// <returns>日志数据</returns>
        [OperationContract]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(ArgumentException))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        string GetMsgLog(string logFilePath);

        /// <summary>
        /// 获取消息日志文件
        /// </summary>
        /// <param name="logType">消息类型</param>
        /// <returns>日志文件 列表</returns>
        [OperationContract]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(ArgumentException))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        List<LogFileInfo> GetMsgLogFileList(LogType logType);
        /// <summary>
        /// 获取某一条信息实体
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(ArgumentException))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        MsgSendLog GetMsgSendLog(int ID);
        /// <summary>
        /// 查询消息日志列表
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(ArgumentException))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        MsgSendLogList GetMsgSendLogList(int pageIndex, int pageCount, MsgLogSearch msgLogSearch);
    }
}

/*
 * Wraps a call's value with a code and a message; the constructor sets Code to 200, so a new
 * result reads as success.
 */
using System.Runtime.Serialization;

namespace Garlavik.ComponentModel
{
	/// <summary>
	/// 调用结果：Code 200 表示成功，否则为错误码（400 请求无效，500 处理失败），Message 为错误说明
	/// </summary>
	[DataContract]
	public class InvokedResult<T>
	{
		public InvokedResult()
		{
			Code = 200;
		}

		[DataMember]
		public int Code { get; set; }

		[DataMember]
		public string Message { get; set; }

		[DataMember]
		public T Value { get; set; }
	}
}

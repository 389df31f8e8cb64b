/*
 * Data contract pairing the extracted text with the array of extracted pictures.
 */
using System.Runtime.Serialization;

namespace Garlavik.DocumentExtractService.Contract
{
	/// <summary>
	/// 提取结果：文本与图片
	/// </summary>
	[DataContract]
	public class ExtractedResult
	{
		[DataMember]
		public string Text { get; set; }

		[DataMember]
		public Picture[] Images { get; set; }
	}
}

/*
 * Defines a WCF REST contract for document extraction over JSON: one request object carries the
 * file path and the extract options, and the call returns an InvokedResult that wraps an
 * ExtractedResult.
 */
using Garlavik.ComponentModel;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace Garlavik.DocumentExtractService.Contract
{
	/// <summary>
	/// IDocumentExtractService 的 JSON 端点：Mono 6.8 读不了两个参数的 Wrapped 请求体，
	/// 故请求体 {"Path":…,"Options":[…]} 作为一个对象读入，应答仍为 {"ExtractResult":…}
	/// </summary>
	[ServiceContract]
	public interface IDocumentExtractJsonService
	{
		/// <summary>
		/// WrappedResponse wraps only the reply, so the request body must be the bare object
		/// itself, not nested under a parameter name.
		/// </summary>
		[OperationContract, WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, UriTemplate = "ExtractDocument")]
		InvokedResult<ExtractedResult> Extract(ExtractDocumentRequest request);
	}

	/// <summary>
	/// ExtractDocument 的请求体
	/// </summary>
	[DataContract(Namespace = "")]
	public class ExtractDocumentRequest
	{
		[DataMember]
		public string Path { get; set; }

		[DataMember]
		public ExtractOption[] Options { get; set; }
	}
}

using Garlavik.ComponentModel;
using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Xml.Serialization;

namespace Garlavik.DocumentExtractService.Contract
{
	#region "Obsolete"

	/// <summary>
	/// 文档提取服务
	/// </summary>
	[ServiceContract, Obsolete("请使用IDocumentExtract2")]
	public interface IDocumentExtract
	{
		/// <summary>
		/// 抓取提取文本
		/// </summary>
		[OperationContract, Obsolete("请使用IDocumentExtract2中的Extract")]
		string ExtractTextFromFile(string filePath);


		/// <summary>
		/// 从htmlSource中提取文本
		/// </summary>
		[Obsolete("请使用IDocumentExtract2中的Extract"), OperationContract]
		string ExtractTextFromHtmlSource(string htmlSource);


		/// <summary>
		/// 从二进制数据中提取文本
		/// </summary>
		[Obsolete("请使用IDocumentExtract2中的Extract"), OperationContract]
		string ExtractTextFromFileData(string fileName, byte[] fileData);
	}

	/// <summary>
	/// 文档提取服务
	/// </summary>
	[ServiceContract(Namespace = @"http://schemas.vendor.example/2014/08/DocumentExtract")]
	public interface IDocumentExtract2
	{
		/// <summary>
		/// 从指定的数据中进行提取，此方法取代了ExtractTextFromFileData
		/// </summary>
		[Obsolete("建议使用Extract(extensionName,data,options)接口"), OperationContract]
		InvokedResult<string> Extract(string extensionName, byte[] data);

	}

	#endregion



	/// <summary>
	/// 文档提取服务
	/// </summary>
	[ServiceContract]
	public interface IDocumentExtractService
	{

		/// <summary>
		/// 文档提取方法
		/// </summary>
		/// <param name="path">网址、文件路径</param>
		[OperationContract, WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json, UriTemplate = "ExtractDocument")]
		InvokedResult<ExtractedResult> Extract([MessageParameter(Name = "Path")] string path, [MessageParameter(Name = "Options")] ExtractOption[] options);
	}
}

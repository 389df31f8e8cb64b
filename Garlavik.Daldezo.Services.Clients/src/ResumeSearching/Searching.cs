using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Garlavik.Daldezo.Services.Clients.ResumeSearching
{
	/// <summary>
	/// 取得缓存网页。
	/// </summary>
	[DebuggerStepThrough]
	[GeneratedCode("System.ServiceModel", "3.0.0.0")]
	public class CachedPageClient : ClientBase<ICachedPage>, ICachedPage
	{
		public CachedPageClient()
		{
		}

		public CachedPageClient(string endpointConfigurationName) :
			base(endpointConfigurationName)
		{
		}

		public CachedPageClient(string endpointConfigurationName, string remoteAddress) :
			base(endpointConfigurationName, remoteAddress)
		{
		}
		
		public CachedPageClient(string endpointConfigurationName, EndpointAddress remoteAddress):
			base(endpointConfigurationName, remoteAddress)
		{
		}
		
		public CachedPageClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) :
			base(binding, remoteAddress)
		{
		}
		
		/// <summary>
		/// 获取指定页面。
		/// </summary>
		/// <param name="key">表示页面的标识。</param>
		/// <returns>页面内容。</returns>
		public string GetPage(string key)
		{
			return Channel.GetPage(key);
		}
	}

	/// <summary>
	/// 搜索工厂。
	/// </summary>
	public static class SearchingClientFactory
	{
		/// <summary>
		/// 通用搜索客户端端点配置名称。
		/// </summary>
		public static string GenericSearchingClientEndpointConfigurationName = "Searching";

		/// <summary>
		/// 企业搜索客户端端点配置名称。
		/// </summary>
		public static string EnterpriseSearchingClientEndpointConfigurationName = "EnterpriseSearching";

		/// <summary>
		/// 创建一个通用搜索客户端。
		/// </summary>
		/// <returns>创建的通用搜索客户端。</returns>
		public static SearchingClient CreateGenericClient()
		{
			return new SearchingClient(GenericSearchingClientEndpointConfigurationName);
		}

		/// <summary>
		/// 创建一个企业搜索客户端。
		/// </summary>
		/// <returns>创建的企业搜索客户端。</returns>
		public static SearchingClient CreateEnterpriseClient()
		{
			return new SearchingClient(EnterpriseSearchingClientEndpointConfigurationName);
		}
	}

	[MessageContract(IsWrapped = false)]
	[DebuggerStepThrough]
	[GeneratedCode("System.ServiceModel", "3.0.0.0")]
	public class QueryRequest
	{
		[MessageBodyMember(Namespace = "http://schemas.daldezo.com/2011/01/ResumeSearching", Order = 0, Name = "Query")]
		public QueryRequestBody Body;

		public QueryRequest()
		{
		}

		public QueryRequest(QueryRequestBody Body)
		{
			this.Body = Body;
		}
	}

	[DataContract(Namespace = "http://schemas.daldezo.com/2011/01/ResumeSearching")]
	[DebuggerStepThrough]
	[GeneratedCode("System.ServiceModel", "3.0.0.0")]
	public class QueryRequestBody
	{
		/// <summary>
		/// 表示查询字符串。
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 0)]
		public string queryString;

		public QueryRequestBody() { }

		/// <param name="queryString">表示查询字符串。</param>
		public QueryRequestBody(string queryString)
		{
			this.queryString = queryString;
		}
	}
}

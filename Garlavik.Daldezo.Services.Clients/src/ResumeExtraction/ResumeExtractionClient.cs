namespace Garlavik.Daldezo.Services.Clients.ResumeExtraction
{
	using Garlavik.Daldezo.Services;
	using Garlavik.Daldezo.Services.DataContracts.Seeking;
	using System.CodeDom.Compiler;
	using System.Diagnostics;
	using System.Runtime.Serialization;
	using System.ServiceModel;
	using System.Xml.Serialization;
	
	
	[DebuggerStepThroughAttribute()]
	[GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
	[DataContractAttribute(Name="ExtractParameter", Namespace="http://schemas.daldezo.com/2011/01/ResumeExtraction")]
	public class ExtractParameter : object, System.Runtime.Serialization.IExtensibleDataObject
	{
		
		private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
		
		private bool IsContainsContactField;
		
		private ExtractMode ModeField;
		
		private double TemplateResumeCompletionField;
		
		private double ValidResumeCompletionField;
		
		public System.Runtime.Serialization.ExtensionDataObject ExtensionData
		{
			get
			{
				return this.extensionDataField;
			}
			set
			{
				this.extensionDataField = value;
			}
		}
		
		[DataMemberAttribute()]
		public bool IsContainsContact
		{
			get
			{
				return this.IsContainsContactField;
			}
			set
			{
				this.IsContainsContactField = value;
			}
		}
		
		[DataMemberAttribute()]
		public ExtractMode Mode
		{
			get
			{
				return this.ModeField;
			}
			set
			{
				this.ModeField = value;
			}
		}
		
		/// <summary>
		/// 定义模板的阈值（不小于此数值）。
		/// </summary>
		[DataMemberAttribute()]
		public double TemplateResumeCompletion
		{
			get
			{
				return this.TemplateResumeCompletionField;
			}
			set
			{
				this.TemplateResumeCompletionField = value;
			}
		}
		
		/// <summary>
		/// 系统认定为有效的简历阈值（不小于此数值）。
		/// </summary>
		[DataMemberAttribute()]
		public double ValidResumeCompletion
		{
			get
			{
				return this.ValidResumeCompletionField;
			}
			set
			{
				this.ValidResumeCompletionField = value;
			}
		}
	}
	
	[DebuggerStepThroughAttribute()]
	[GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
	[DataContractAttribute(Name="ResumeExtractedResult", Namespace="http://schemas.daldezo.com/2011/01/ResumeExtraction")]
	[KnownTypeAttribute(typeof(Garlavik.Daldezo.Services.Clients.ResumeExtraction.ResumeExtractedResultOfResume))]
	[KnownTypeAttribute(typeof(Garlavik.Daldezo.Services.Clients.ResumeExtraction.ResumeExtractedResultOfRawResume))]
	public class ResumeExtractedResult : object, System.Runtime.Serialization.IExtensibleDataObject
	{
		
		private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
		
		private double CompletionField;
		
		private ExtractMode ModeField;
		
		
		public System.Runtime.Serialization.ExtensionDataObject ExtensionData
		{
			get
			{
				return this.extensionDataField;
			}
			set
			{
				this.extensionDataField = value;
			}
		}
		
		[DataMemberAttribute()]
		public double Completion
		{
			get
			{
				return this.CompletionField;
			}
			set
			{
				this.CompletionField = value;
			}
		}
		
		[DataMemberAttribute()]
		public ExtractMode Mode
		{
			get
			{
				return this.ModeField;
			}
			set
			{
				this.ModeField = value;
			}
		}
	}
	
	[DebuggerStepThroughAttribute()]
	[GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
	[DataContractAttribute(Name="ResumeExtractedResultOfResume", Namespace="http://schemas.daldezo.com/2011/01/ResumeExtraction")]
	public class ResumeExtractedResultOfResume : ResumeExtractedResult
	{
		
		private Garlavik.Daldezo.Services.DataContracts.Seeking.Resume ResumeField;
		
		/// <summary>
		/// 提取的有效简历或模板。
		/// </summary>
		[DataMemberAttribute()]
		public Garlavik.Daldezo.Services.DataContracts.Seeking.Resume Resume
		{
			get
			{
				return this.ResumeField;
			}
			set
			{
				this.ResumeField = value;
			}
		}
	}
	
	[DebuggerStepThroughAttribute()]
	[GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
	[DataContractAttribute(Name="ResumeExtractedResultOfRawResume", Namespace="http://schemas.daldezo.com/2011/01/ResumeExtraction")]
	public class ResumeExtractedResultOfRawResume : ResumeExtractedResult
	{
		
		private Garlavik.Daldezo.Services.DataContracts.Seeking.RawResume ResumeField;
		
		/// <summary>
		/// 提取的无效简历。
		/// </summary>
		[DataMemberAttribute()]
		public Garlavik.Daldezo.Services.DataContracts.Seeking.RawResume Resume
		{
			get
			{
				return this.ResumeField;
			}
			set
			{
				this.ResumeField = value;
			}
		}
	}
	
	[DebuggerStepThroughAttribute()]
	[GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class ResumeExtractionClient : System.ServiceModel.ClientBase<Garlavik.Daldezo.Services.Clients.ResumeExtraction.IResumeExtraction>, Garlavik.Daldezo.Services.Clients.ResumeExtraction.IResumeExtraction
	{
		
		public ResumeExtractionClient()
		{
		}
		
		public ResumeExtractionClient(string endpointConfigurationName) : 
				base(endpointConfigurationName)
		{
		}
		
		public ResumeExtractionClient(string endpointConfigurationName, string remoteAddress) : 
				base(endpointConfigurationName, remoteAddress)
		{
		}
		
		public ResumeExtractionClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
				base(endpointConfigurationName, remoteAddress)
		{
		}
		
		public ResumeExtractionClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
				base(binding, remoteAddress)
		{
		}
		
		public ResumeExtractedResultOfRawResume ExtractRawResume(ExtractParameter parameter, Garlavik.Daldezo.Services.DataContracts.Seeking.ResumeText resumeText)
		{
			return base.Channel.ExtractRawResume(parameter, resumeText);
		}
		
		public ResumeExtractedResultOfResume ExtractResume(ExtractParameter parameter, Garlavik.Daldezo.Services.DataContracts.Seeking.ResumeText resumeText)
		{
			return base.Channel.ExtractResume(parameter, resumeText);
		}
	}
}

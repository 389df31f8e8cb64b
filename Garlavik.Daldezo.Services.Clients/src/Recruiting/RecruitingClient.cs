namespace Garlavik.Daldezo.Services.Clients.Recruiting
{
	using Garlavik.Daldezo.Services;
	using Garlavik.Daldezo.Services.DataContracts.HiPost;
	using Garlavik.Daldezo.Services.DataContracts.Recruiting;
	using System.CodeDom.Compiler;
	using System.Diagnostics;
	using System.Runtime.Serialization;
	using System.ServiceModel;
	using System.Xml.Serialization;
	
	
	/// <summary>
	/// 表征发布职位的结果。
	/// </summary>
	[DebuggerStepThroughAttribute()]
	[GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
	[DataContractAttribute(Name="JobPostedResult", Namespace="http://schemas.daldezo.com/2011/01/Recruiting")]
	public class JobPostedResult : Garlavik.Daldezo.Services.DataContracts.HiPost.PostedResult
	{
		
		private string JobBoardField;
		
		private string JobIDField;
		
		private string PostedJobLinkField;
		
		private string ServicePlanField;
		
		private string TargetJobIdField;
		
		/// <summary>
		/// 职位发布到的目标Jobboard。
		/// </summary>
		[DataMemberAttribute(IsRequired=true)]
		public string JobBoard
		{
			get
			{
				return this.JobBoardField;
			}
			set
			{
				this.JobBoardField = value;
			}
		}
		
		/// <summary>
		/// 表示发布后的职位Id,在职位刷新时需要提供.
		/// </summary>
		[DataMemberAttribute()]
		public string JobID
		{
			get
			{
				return this.JobIDField;
			}
			set
			{
				this.JobIDField = value;
			}
		}
		
		/// <summary>
		/// 职位发布到的目标网址。
		/// </summary>
		[DataMemberAttribute(IsRequired=true)]
		public string PostedJobLink
		{
			get
			{
				return this.PostedJobLinkField;
			}
			set
			{
				this.PostedJobLinkField = value;
			}
		}

		/// <summary>
		/// 使用的服务套餐级别。spWork蓝，spResume黄spCV橙
		/// </summary>
		[DataMemberAttribute(IsRequired = true)]
		public string ServicePlan
		{
			get
			{
				return this.ServicePlanField;
			}
			set
			{
				this.ServicePlanField = value;
			}
		}
		
		/// <summary>
		/// 企业名网上公告编号。刷新，更新，下架职位时需提供。
		/// </summary>
		[DataMemberAttribute(IsRequired=true)]
		public string TargetJobId
		{
			get
			{
				return this.TargetJobIdField;
			}
			set
			{
				this.TargetJobIdField = value;
			}
		}
	}

	/// <summary>
	/// 表征刷新职位的结果。
	/// </summary>
	[DebuggerStepThroughAttribute()]
	[GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
	[DataContractAttribute(Name="JobRefreshedResult", Namespace="http://schemas.daldezo.com/2011/01/Recruiting")]
	public class JobRefreshedResult : Garlavik.Daldezo.Services.DataContracts.HiPost.PostedResult
	{
		
		private string JobBoardField;
		
		private Garlavik.Daldezo.Services.DataContracts.Recruiting.RefreshingJob RefreshingJobField;
		
		/// <summary>
		/// 职位发布到的目标Jobboard。
		/// </summary>
		[DataMemberAttribute(IsRequired=true)]
		public string JobBoard
		{
			get
			{
				return this.JobBoardField;
			}
			set
			{
				this.JobBoardField = value;
			}
		}
		
		[DataMemberAttribute(IsRequired=true)]
		public Garlavik.Daldezo.Services.DataContracts.Recruiting.RefreshingJob RefreshingJob
		{
			get
			{
				return this.RefreshingJobField;
			}
			set
			{
				this.RefreshingJobField = value;
			}
		}
	}

	/// <summary>
	/// 购买简历的结果。
	/// </summary>
	[DebuggerStepThroughAttribute()]
	[GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
	[DataContractAttribute(Name="ResumeBoughtResult", Namespace="http://schemas.daldezo.com/2011/01/Recruiting")]
	public class ResumeBoughtResult : Garlavik.Daldezo.Services.DataContracts.HiPost.PostedResult
	{
		
		private string JobBoardField;
		
		private string ResumeTextField;
		
		private string ResumeUrlField;
		
		/// <summary>
		/// 购买简历发布到的目标Jobboard。
		/// </summary>
		[DataMemberAttribute(IsRequired=true)]
		public string JobBoard
		{
			get
			{
				return this.JobBoardField;
			}
			set
			{
				this.JobBoardField = value;
			}
		}
		
		/// <summary>
		/// 购买到的简历文本
		/// </summary>
		[DataMemberAttribute(IsRequired=true)]
		public string ResumeText
		{
			get
			{
				return this.ResumeTextField;
			}
			set
			{
				this.ResumeTextField = value;
			}
		}
		
		/// <summary>
		/// 购买简历的网址。
		/// </summary>
		[DataMemberAttribute(IsRequired=true)]
		public string ResumeUrl
		{
			get
			{
				return this.ResumeUrlField;
			}
			set
			{
				this.ResumeUrlField = value;
			}
		}
	}

	[DebuggerStepThroughAttribute()]
	[GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
	public class RecruitingClient : System.ServiceModel.ClientBase<Garlavik.Daldezo.Services.Clients.Recruiting.IRecruiting>, Garlavik.Daldezo.Services.Clients.Recruiting.IRecruiting
	{
		
		public RecruitingClient()
		{
		}
		
		public RecruitingClient(string endpointConfigurationName) : 
				base(endpointConfigurationName)
		{
		}
		
		public RecruitingClient(string endpointConfigurationName, string remoteAddress) : 
				base(endpointConfigurationName, remoteAddress)
		{
		}
		
		public RecruitingClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
				base(endpointConfigurationName, remoteAddress)
		{
		}
		
		public RecruitingClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
				base(binding, remoteAddress)
		{
		}

		/// <summary>
		/// 测试是否需要验证码
		/// </summary>
		/// <param name="board">人才网站</param>
		/// <returns>是否需要验证码</returns>
		public bool NeedCaptcha(Garlavik.Daldezo.Services.DataContracts.HiPost.JobBoard board)
		{
			return base.Channel.NeedCaptcha(board);
		}
		
		/// <summary>
		/// 获取验证码
		/// </summary>
		/// <param name="board">网站类型</param>
		/// <returns>含有验证码文件的返回信息</returns>
		public Garlavik.Daldezo.Services.DataContracts.HiPost.GeneralPostedResponse GetCaptcha(Garlavik.Daldezo.Services.DataContracts.HiPost.JobBoard board)
		{
			return base.Channel.GetCaptcha(board);
		}
		
		public Garlavik.Daldezo.Services.DataContracts.HiPost.SignInResult SignInTest(Garlavik.Daldezo.Services.DataContracts.HiPost.JobBoard board)
		{
			return base.Channel.SignInTest(board);
		}
		
		public JobPostedResult[] PostJob(Garlavik.Daldezo.Services.DataContracts.HiPost.JobBoard board, Garlavik.Daldezo.Services.DataContracts.Recruiting.Job[] jobs)
		{
			return base.Channel.PostJob(board, jobs);
		}
		
		public JobRefreshedResult[] RefreshJob(Garlavik.Daldezo.Services.DataContracts.HiPost.JobBoard board, Garlavik.Daldezo.Services.DataContracts.Recruiting.RefreshingJob[] jobs)
		{
			return base.Channel.RefreshJob(board, jobs);
		}

		public ResumeBoughtResult[] BuyResume(Garlavik.Daldezo.Services.DataContracts.HiPost.JobBoard board, string[] resumeUrls)
		{
			return base.Channel.BuyResume(board, resumeUrls);
		}
	}
}

namespace Garlavik.Daldezo.Services.Clients.Recruiting
{
    using System.CodeDom.Compiler;
    using System;
    using System.ServiceModel;
    using Garlavik.Daldezo.Services.DataContracts.Recruiting;
    using Garlavik.Daldezo.Services.DataContracts.HiPost;

    [GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [ServiceContractAttribute(Namespace="http://schemas.daldezo.com/2011/01/Recruiting", ConfigurationName="Garlavik.Daldezo.Services.Clients.Recruiting.IRecruiting")]
    public interface IRecruiting
    {
        [OperationContractAttribute(Action="http://schemas.daldezo.com/2011/01/Recruiting/IRecruiting/NeedCaptcha", ReplyAction="http://schemas.daldezo.com/2011/01/Recruiting/IRecruiting/NeedCaptchaResponse")]
        [FaultContractAttribute(typeof(System.ArgumentNullException), Action="http://schemas.daldezo.com/2011/01/Recruiting/IRecruiting/NeedCaptchaArgumentNul" +
			"lExceptionFault", Name="ArgumentNullException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        [FaultContractAttribute(typeof(System.ArgumentException), Action="http://schemas.daldezo.com/2011/01/Recruiting/IRecruiting/NeedCaptchaArgumentEx" +
            "ceptionFault", Name="ArgumentException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        bool NeedCaptcha(Garlavik.Daldezo.Services.DataContracts.HiPost.JobBoard board);
        
        [OperationContractAttribute(Action="http://schemas.daldezo.com/2011/01/Recruiting/IRecruiting/GetCaptcha", ReplyAction="http://schemas.daldezo.com/2011/01/Recruiting/IRecruiting/GetCaptchaResponse")]
        [FaultContractAttribute(typeof(System.ArgumentNullException), Action="http://schemas.daldezo.com/2011/01/Recruiting/IRecruiting/GetCaptchaArgument" +
			"NullExceptionFault", Name="ArgumentNullException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        [FaultContractAttribute(typeof(System.ArgumentException), Action="http://schemas.daldezo.com/2011/01/Recruiting/IRecruiting/GetCaptchaArgumentExcep" +
            "tionFault", Name="ArgumentException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        Garlavik.Daldezo.Services.DataContracts.HiPost.GeneralPostedResponse GetCaptcha(Garlavik.Daldezo.Services.DataContracts.HiPost.JobBoard board);
        
        [OperationContractAttribute(Action="http://schemas.daldezo.com/2011/01/Recruiting/IRecruiting/SignInTest", ReplyAction="http://schemas.daldezo.com/2011/01/Recruiting/IRecruiting/SignInTestResponse")]
        [FaultContractAttribute(typeof(System.ArgumentNullException), Action="http://schemas.daldezo.com/2011/01/Recruiting/IRecruiting/SignInTestArgumentNull" +
			"ExceptionFault", Name="ArgumentNullException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        [FaultContractAttribute(typeof(System.ArgumentException), Action="http://schemas.daldezo.com/2011/01/Recruiting/IRecruiting/SignInTestArgumentExce" +
            "ptionFault", Name="ArgumentException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        Garlavik.Daldezo.Services.DataContracts.HiPost.SignInResult SignInTest(Garlavik.Daldezo.Services.DataContracts.HiPost.JobBoard board);
        
        [OperationContractAttribute(Action="http://schemas.daldezo.com/2011/01/Recruiting/IRecruiting/PostJob", ReplyAction="http://schemas.daldezo.com/2011/01/Recruiting/IRecruiting/PostJobResponse")]
        [FaultContractAttribute(typeof(System.ArgumentNullException), Action="http://schemas.daldezo.com/2011/01/Recruiting/IRecruiting/PostJobArgumentNull" +
			"ExceptionFault", Name="ArgumentNullException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        [FaultContractAttribute(typeof(System.ArgumentException), Action="http://schemas.daldezo.com/2011/01/Recruiting/IRecruiting/PostJobArgumentExce" +
            "ptionFault", Name="ArgumentException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        [FaultContractAttribute(typeof(System.ArgumentOutOfRangeException), Action="http://schemas.daldezo.com/2011/01/Recruiting/IRecruiting/PostJobArgumen" +
            "tOutOfRangeExceptionFault", Name="ArgumentOutOfRangeException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        JobPostedResult[] PostJob(Garlavik.Daldezo.Services.DataContracts.HiPost.JobBoard board, Garlavik.Daldezo.Services.DataContracts.Recruiting.Job[] jobs);
        
        [OperationContractAttribute(Action="http://schemas.daldezo.com/2011/01/Recruiting/IRecruiting/RefreshJob", ReplyAction="http://schemas.daldezo.com/2011/01/Recruiting/IRecruiting/RefreshJobResponse")]
        [FaultContractAttribute(typeof(System.ArgumentNullException), Action="http://schemas.daldezo.com/2011/01/Recruiting/IRecruiting/RefreshJobArgumentNull" +
			"ExceptionFault", Name="ArgumentNullException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        [FaultContractAttribute(typeof(System.ArgumentException), Action="http://schemas.daldezo.com/2011/01/Recruiting/IRecruiting/RefreshJobArgumentExce" +
            "ptionFault", Name="ArgumentException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        [FaultContractAttribute(typeof(System.ArgumentOutOfRangeException), Action="http://schemas.daldezo.com/2011/01/Recruiting/IRecruiting/RefreshJobArgume" +
            "ntOutOfRangeExceptionFault", Name="ArgumentOutOfRangeException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        JobRefreshedResult[] RefreshJob(Garlavik.Daldezo.Services.DataContracts.HiPost.JobBoard board, Garlavik.Daldezo.Services.DataContracts.Recruiting.RefreshingJob[] jobs);
        
        [OperationContractAttribute(Action="http://schemas.daldezo.com/2011/01/Recruiting/IRecruiting/BuyResume", ReplyAction="http://schemas.daldezo.com/2011/01/Recruiting/IRecruiting/BuyResumeResponse")]
        ResumeBoughtResult[] BuyResume(Garlavik.Daldezo.Services.DataContracts.HiPost.JobBoard board, string[] resumeUrls);
    }
}

namespace Garlavik.Daldezo.Services.Clients.Seeking
{
    using System.CodeDom.Compiler;
    using System;
    using System.ServiceModel;
    using Garlavik.Daldezo.Services.DataContracts.Seeking;
    using Garlavik.Daldezo.Services.DataContracts.HiPost;
    using Garlavik.Daldezo.Services.ServiceContracts.HiPost;
    
    
    [GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [ServiceContractAttribute(Namespace="http://schemas.daldezo.com/2011/01/Seeking", ConfigurationName="Garlavik.Daldezo.Services.Clients.Seeking.ISeeking")]
    public interface ISeeking : Garlavik.Daldezo.Services.ServiceContracts.HiPost.ICaptcha
    {
        [OperationContractAttribute(Action="http://schemas.daldezo.com/2011/01/Seeking/ISeeking/MoveResume", ReplyAction="http://schemas.daldezo.com/2011/01/Seeking/ISeeking/MoveResumeResponse")]
        [FaultContractAttribute(typeof(System.ArgumentNullException), Action="http://schemas.daldezo.com/2011/01/Seeking/ISeeking/MoveResumeArgumentNullExcepti" +
			"onFault", Name="ArgumentNullException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        [FaultContractAttribute(typeof(System.ArgumentOutOfRangeException), Action="http://schemas.daldezo.com/2011/01/Seeking/ISeeking/MoveResumeArgumentOutOfRa" +
			"ngeExceptionFault", Name="ArgumentOutOfRangeException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        [FaultContractAttribute(typeof(System.ArgumentException), Action="http://schemas.daldezo.com/2011/01/Seeking/ISeeking/MoveResumeArgumentExcepti" +
            "onFault", Name="ArgumentException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        ResumeMoveResult MoveResume(Garlavik.Daldezo.Services.DataContracts.HiPost.JobBoard board);
    }
}

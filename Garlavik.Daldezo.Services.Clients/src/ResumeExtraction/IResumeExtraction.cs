namespace Garlavik.Daldezo.Services.Clients.ResumeExtraction
{
    using System.CodeDom.Compiler;
    using System;
    using System.ServiceModel;
    using System.Runtime.Serialization;

    [GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Name="ExtractMode", Namespace="http://schemas.daldezo.com/2011/01/ResumeExtraction")]
    public enum ExtractMode : byte
    {
        [EnumMember()]
        Default = 0,

        [EnumMember()]
        Template = 1,

        [EnumMember()]
        NonTemplate = 2,
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [ServiceContractAttribute(Namespace="http://schemas.daldezo.com/2011/01/ResumeExtraction", ConfigurationName="Garlavik.Daldezo.Services.Clients.ResumeExtraction.IResumeExtraction")]
    public interface IResumeExtraction
    {
        
        [OperationContractAttribute(Action="http://schemas.daldezo.com/2011/01/ResumeExtraction/IResumeExtraction/ExtractRawResume", ReplyAction="http://schemas.daldezo.com/2011/01/ResumeExtraction/IResumeExtraction/ExtractRawResu" +
            "meResponse")]
        [FaultContractAttribute(typeof(System.ArgumentOutOfRangeException), Action="http://schemas.daldezo.com/2011/01/ResumeExtraction/IResumeExtraction/ExtractRawResu" +
            "meArgumentOutOfRangeExceptionFault", Name="ArgumentOutOfRangeException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        [FaultContractAttribute(typeof(System.ArgumentException), Action="http://schemas.daldezo.com/2011/01/ResumeExtraction/IResumeExtraction/ExtractRawResu" +
            "meArgumentExceptionFault", Name="ArgumentException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        [FaultContractAttribute(typeof(System.ArgumentNullException), Action="http://schemas.daldezo.com/2011/01/ResumeExtraction/IResumeExtraction/ExtractRawResu" +
            "meArgumentNullExceptionFault", Name="ArgumentNullException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        ResumeExtractedResultOfRawResume ExtractRawResume(ExtractParameter parameter, Garlavik.Daldezo.Services.DataContracts.Seeking.ResumeText resumeText);
        
        [OperationContractAttribute(Action="http://schemas.daldezo.com/2011/01/ResumeExtraction/IResumeExtraction/ExtractResume", ReplyAction="http://schemas.daldezo.com/2011/01/ResumeExtraction/IResumeExtraction/ExtractResumeRespons" +
            "e")]
        [FaultContractAttribute(typeof(System.ArgumentNullException), Action="http://schemas.daldezo.com/2011/01/ResumeExtraction/IResumeExtraction/ExtractResumeArgu" +
            "mentNullExceptionFault", Name="ArgumentNullException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        [FaultContractAttribute(typeof(System.ArgumentException), Action="http://schemas.daldezo.com/2011/01/ResumeExtraction/IResumeExtraction/ExtractResumeArgu" +
            "mentExceptionFault", Name="ArgumentException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        [FaultContractAttribute(typeof(System.ArgumentOutOfRangeException), Action="http://schemas.daldezo.com/2011/01/ResumeExtraction/IResumeExtraction/ExtractResumeArgu" +
            "mentOutOfRangeExceptionFault", Name="ArgumentOutOfRangeException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        ResumeExtractedResultOfResume ExtractResume(ExtractParameter parameter, Garlavik.Daldezo.Services.DataContracts.Seeking.ResumeText resumeText);
    }
}

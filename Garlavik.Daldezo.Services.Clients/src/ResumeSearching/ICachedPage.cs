namespace Garlavik.Daldezo.Services.Clients.ResumeSearching
{
    using System.CodeDom.Compiler;
    using System;
    using System.ServiceModel;
    
    
    [GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [ServiceContractAttribute(Namespace="http://schemas.daldezo.com/2011/01/ResumeSearching", ConfigurationName="Garlavik.Daldezo.Services.Clients.ResumeSearching.ICachedPage")]
    public interface ICachedPage
    {
        [OperationContractAttribute(Action="http://schemas.daldezo.com/2011/01/ResumeSearching/ICachedPage/GetPage", ReplyAction="http://schemas.daldezo.com/2011/01/ResumeSearching/ICachedPage/GetPageResponse")]
        [FaultContractAttribute(typeof(System.ArgumentException), Action="http://schemas.daldezo.com/2011/01/ResumeSearching/ICachedPage/GetPageArgumentException" +
            "Fault", Name="ArgumentException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        string GetPage(string key);
    }
}

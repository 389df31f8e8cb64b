namespace Garlavik.Daldezo.Services.Clients.ResumeSearching
{
    using System.CodeDom.Compiler;
    using System;
    using System.ServiceModel;
    
    
    [GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [ServiceContractAttribute(Namespace="http://schemas.daldezo.com/2011/01/ResumeSearching", ConfigurationName="Garlavik.Daldezo.Services.Clients.ResumeSearching.ISearching")]
    public interface ISearching
    {
        
        [OperationContractAttribute(Action="http://schemas.daldezo.com/2011/01/ResumeSearching/ISearching/Query", ReplyAction="http://schemas.daldezo.com/2011/01/ResumeSearching/ISearching/QueryResponse")]
        Garlavik.Daldezo.Services.Clients.ResumeSearching.QueryResponse Query(Garlavik.Daldezo.Services.Clients.ResumeSearching.QueryRequest request);
    }
}

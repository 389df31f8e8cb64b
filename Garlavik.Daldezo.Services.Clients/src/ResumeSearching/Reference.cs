#pragma warning disable 1591

namespace Garlavik.Daldezo.Services.Clients.ResumeSearching {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class QueryResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="QueryResponse", Namespace="http://schemas.daldezo.example/2011/01/ResumeSearching", Order=0)]
        public Garlavik.Daldezo.Services.Clients.ResumeSearching.QueryResponseBody Body;
        
        public QueryResponse() {
        }
        
        public QueryResponse(Garlavik.Daldezo.Services.Clients.ResumeSearching.QueryResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.daldezo.example/2011/01/ResumeSearching")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class QueryResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public System.Xml.XmlElement QueryResult;
        
        public QueryResponseBody() {
        }
        
        public QueryResponseBody(System.Xml.XmlElement QueryResult) {
            this.QueryResult = QueryResult;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SearchingClient : System.ServiceModel.ClientBase<ISearching>, Garlavik.Daldezo.Services.Clients.ResumeSearching.ISearching {
        
        public SearchingClient() {
        }
        
        public SearchingClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SearchingClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SearchingClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SearchingClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Garlavik.Daldezo.Services.Clients.ResumeSearching.QueryResponse Garlavik.Daldezo.Services.Clients.ResumeSearching.ISearching.Query(Garlavik.Daldezo.Services.Clients.ResumeSearching.QueryRequest request) {
            return base.Channel.Query(request);
        }
        
        public System.Xml.XmlElement Query(string queryString) {
            Garlavik.Daldezo.Services.Clients.ResumeSearching.QueryRequest inValue = new Garlavik.Daldezo.Services.Clients.ResumeSearching.QueryRequest();
            inValue.Body = new Garlavik.Daldezo.Services.Clients.ResumeSearching.QueryRequestBody();
            inValue.Body.queryString = queryString;
            Garlavik.Daldezo.Services.Clients.ResumeSearching.QueryResponse retVal = ((Garlavik.Daldezo.Services.Clients.ResumeSearching.ISearching)(this)).Query(inValue);
            return retVal.Body.QueryResult;
        }
    }
}
#pragma warning restore 1591

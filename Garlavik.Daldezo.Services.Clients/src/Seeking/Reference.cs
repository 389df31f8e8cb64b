#pragma warning disable 1591

namespace Garlavik.Daldezo.Services.Clients.Seeking {
    using System.Runtime.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ResumeMoveResult", Namespace="http://schemas.daldezo.example/2011/01/Seeking")]
    public class ResumeMoveResult : Garlavik.Daldezo.Services.DataContracts.HiPost.PostedResult {
        
        private string JobBoardField;
        
        private Garlavik.Daldezo.Services.DataContracts.Seeking.ResumeText[] ResumesField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string JobBoard {
            get {
                return this.JobBoardField;
            }
            set {
                this.JobBoardField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Garlavik.Daldezo.Services.DataContracts.Seeking.ResumeText[] Resumes {
            get {
                return this.ResumesField;
            }
            set {
                this.ResumesField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SeekingClient : System.ServiceModel.ClientBase<ISeeking>, ISeeking, Garlavik.Daldezo.Services.ServiceContracts.HiPost.ICaptcha {
        
        public SeekingClient() {
        }
        
        public SeekingClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SeekingClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SeekingClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SeekingClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public bool NeedCaptcha(Garlavik.Daldezo.Services.DataContracts.HiPost.PostSite site) {
            return base.Channel.NeedCaptcha(site);
        }
        
        public Garlavik.Daldezo.Services.DataContracts.HiPost.GeneralPostedResponse GetCaptcha(Garlavik.Daldezo.Services.DataContracts.HiPost.PostSite site) {
            return base.Channel.GetCaptcha(site);
        }

        public ResumeMoveResult MoveResume(Garlavik.Daldezo.Services.DataContracts.HiPost.JobBoard board) {
            return base.Channel.MoveResume(board);
        }
    }
}
#pragma warning restore 1591

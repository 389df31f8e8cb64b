#pragma warning disable 1591

namespace Garlavik.Daldezo.Services.Clients.Trading {
    using System.Runtime.Serialization;
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="TradedResult", Namespace="http://schemas.daldezo.example/2011/01/Common/Trading")]
    internal class TradedResult : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private decimal BalanceField;
        
        private int ErrorCodeField;
        
        private string MessageField;
        
        private bool ResultField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal decimal Balance {
            get {
                return this.BalanceField;
            }
            set {
                this.BalanceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal int ErrorCode {
            get {
                return this.ErrorCodeField;
            }
            set {
                this.ErrorCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Message {
            get {
                return this.MessageField;
            }
            set {
                this.MessageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal bool Result {
            get {
                return this.ResultField;
            }
            set {
                this.ResultField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="TradeDetailQueryParameter", Namespace="http://schemas.daldezo.example/2011/01/Common/Trading")]
    internal class TradeDetailQueryParameter : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string EmployerNameField;
        
        private System.DateTime TradeDateEndingField;
        
        private System.DateTime TradeDateStartingField;
        
        private System.Nullable<int> TradeTypeField;
        
        private System.Nullable<int> TradingPlaceField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string EmployerName {
            get {
                return this.EmployerNameField;
            }
            set {
                this.EmployerNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal System.DateTime TradeDateEnding {
            get {
                return this.TradeDateEndingField;
            }
            set {
                this.TradeDateEndingField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal System.DateTime TradeDateStarting {
            get {
                return this.TradeDateStartingField;
            }
            set {
                this.TradeDateStartingField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal System.Nullable<int> TradeType {
            get {
                return this.TradeTypeField;
            }
            set {
                this.TradeTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal System.Nullable<int> TradingPlace {
            get {
                return this.TradingPlaceField;
            }
            set {
                this.TradingPlaceField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="TradeDetail", Namespace="http://schemas.daldezo.example/2011/01/Common/Trading")]
    internal class TradeDetail : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private decimal BalanceField;
        
        private decimal DiscountField;
        
        private int EmployerIdField;
        
        private int OperatorField;
        
        private Garlavik.Daldezo.Services.DataContracts.Trading.TradingPlace PlaceField;
        
        private decimal PriceField;
        
        private int QuantityField;
        
        private string RemarkField;
        
        private decimal TotalFeeField;
        
        private System.DateTime TradeDateField;
        
        private string TradeNoField;
        
        private Garlavik.Daldezo.Services.DataContracts.Trading.TradeType TradeTypeField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal decimal Balance {
            get {
                return this.BalanceField;
            }
            set {
                this.BalanceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal decimal Discount {
            get {
                return this.DiscountField;
            }
            set {
                this.DiscountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal int EmployerId {
            get {
                return this.EmployerIdField;
            }
            set {
                this.EmployerIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal int Operator {
            get {
                return this.OperatorField;
            }
            set {
                this.OperatorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal Garlavik.Daldezo.Services.DataContracts.Trading.TradingPlace Place {
            get {
                return this.PlaceField;
            }
            set {
                this.PlaceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal decimal Price {
            get {
                return this.PriceField;
            }
            set {
                this.PriceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal int Quantity {
            get {
                return this.QuantityField;
            }
            set {
                this.QuantityField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Remark {
            get {
                return this.RemarkField;
            }
            set {
                this.RemarkField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal decimal TotalFee {
            get {
                return this.TotalFeeField;
            }
            set {
                this.TotalFeeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal System.DateTime TradeDate {
            get {
                return this.TradeDateField;
            }
            set {
                this.TradeDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string TradeNo {
            get {
                return this.TradeNoField;
            }
            set {
                this.TradeNoField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal Garlavik.Daldezo.Services.DataContracts.Trading.TradeType TradeType {
            get {
                return this.TradeTypeField;
            }
            set {
                this.TradeTypeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="TradingPlace", Namespace="http://schemas.daldezo.example/2011/01/Common/Trading")]
    internal class TradingPlace : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string DescriptionField;
        
        private int IdField;
        
        private string NameField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Description {
            get {
                return this.DescriptionField;
            }
            set {
                this.DescriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal int Id {
            get {
                return this.IdField;
            }
            set {
                this.IdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="TradeType", Namespace="http://schemas.daldezo.example/2011/01/Common/Trading")]
    internal class TradeType : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string DescriptionField;
        
        private int IdField;
        
        private string NameField;
        
        private Garlavik.Daldezo.Services.DataContracts.Trading.TradeOperation OperationField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Description {
            get {
                return this.DescriptionField;
            }
            set {
                this.DescriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal int Id {
            get {
                return this.IdField;
            }
            set {
                this.IdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal Garlavik.Daldezo.Services.DataContracts.Trading.TradeOperation Operation {
            get {
                return this.OperationField;
            }
            set {
                this.OperationField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TradingClient : System.ServiceModel.ClientBase<ITrading>, Garlavik.Daldezo.Services.Clients.Trading.ITrading {
        
        public TradingClient() {
        }
        
        public TradingClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public TradingClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public TradingClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public TradingClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public Garlavik.Daldezo.Services.DataContracts.Trading.TradedResult Trade(int employerId, int operatorId, int tradeType, int tradingPlace, decimal price, int quantity, decimal discount, string remarks) {
            return base.Channel.Trade(employerId, operatorId, tradeType, tradingPlace, price, quantity, discount, remarks);
        }
        
        public void CreateAccountBalance(int employerId) {
            base.Channel.CreateAccountBalance(employerId);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TradingQueryClient : System.ServiceModel.ClientBase<ITradingQuery>, Garlavik.Daldezo.Services.Clients.Trading.ITradingQuery {
        
        public TradingQueryClient() {
        }
        
        public TradingQueryClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public TradingQueryClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public TradingQueryClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public TradingQueryClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public decimal QueryBalance(int employerId) {
            return base.Channel.QueryBalance(employerId);
        }

        public Garlavik.Daldezo.Services.DataContracts.Trading.TradeDetail[] QueryDetail(int employerId, Garlavik.Daldezo.Services.DataContracts.Trading.TradeDetailQueryParameter parameter) {
            return base.Channel.QueryDetail(employerId, parameter);
        }

        public Garlavik.Daldezo.Services.DataContracts.Trading.TradeDetail[] QueryDetailWithMultiEmployerId(int[] employerId, Garlavik.Daldezo.Services.DataContracts.Trading.TradeDetailQueryParameter parameter) {
            return base.Channel.QueryDetailWithMultiEmployerId(employerId, parameter);
        }
        
        public Garlavik.Daldezo.Services.DataContracts.Trading.TradeType[] GetTradeTypes() {
            return base.Channel.GetTradeTypes();
        }
    }
}
#pragma warning restore 1591

namespace Garlavik.Daldezo.Services.Clients.Trading
{
    using System.CodeDom.Compiler;
    using System;
    using System.ServiceModel;
    using Garlavik.Daldezo.Services.DataContracts.Trading;
    using System.Runtime.Serialization;
    
    
    [GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [ServiceContractAttribute(Namespace="http://sechemas.daldezo.com/2011/07/Trading", ConfigurationName="Garlavik.Daldezo.Services.DataContracts.Trading.ITrading")]
    public interface ITrading
    {
        [OperationContractAttribute(Action="http://sechemas.daldezo.com/2011/07/Trading/ITrading/Trade", ReplyAction="http://sechemas.daldezo.com/2011/07/Trading/ITrading/TradeResponse")]
        [FaultContractAttribute(typeof(System.ArgumentException), Action="http://sechemas.daldezo.com/2011/07/Trading/ITrading/TradeArgumentExceptionFault" +
			"", Name="ArgumentException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        [FaultContractAttribute(typeof(Garlavik.Daldezo.Services.DataContracts.Trading.TradingException), Action="http://sechemas.daldezo.com/2011/07/Trading/ITrading/TradeTradin" +
			"gExceptionFault", Name="TradingException", Namespace="http://schemas.datacontract.org/2004/07/Garlavik.Daldezo.Services.DataContracts.Tradin" +
			"g")]
        Garlavik.Daldezo.Services.DataContracts.Trading.TradedResult Trade(int employerId, int operatorId, int tradeType, int tradingPlace, decimal price, int quantity, decimal discount, string remarks);
        
        [OperationContractAttribute(Action="http://sechemas.daldezo.com/2011/07/Trading/ITrading/CreateAccountBalance", ReplyAction="http://sechemas.daldezo.com/2011/07/Trading/ITrading/CreateAccountBalanceResponse")]
        void CreateAccountBalance(int employerId);
    }

    [GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [DataContractAttribute(Name="TradeOperation", Namespace="http://schemas.daldezo.com/2011/01/Common/Trading")]
    internal enum TradeOperation : byte {
        
        [EnumMember()]
        Tally = 0,
        
        [EnumMember()]
        Income = 1,
        
        [EnumMember()]
        Expenditure = 2,
    }
    
    [GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [ServiceContractAttribute(Namespace="http://sechemas.daldezo.com/2011/07/Trading", ConfigurationName="Garlavik.Daldezo.Services.DataContracts.Trading.ITradingQuery")]
    public interface ITradingQuery
    {
        [OperationContractAttribute(Action="http://sechemas.daldezo.com/2011/07/Trading/ITradingQuery/QueryBalance", ReplyAction="http://sechemas.daldezo.com/2011/07/Trading/ITradingQuery/QueryBalanceResponse")]
        [FaultContractAttribute(typeof(System.ArgumentException), Action="http://sechemas.daldezo.com/2011/07/Trading/ITradingQuery/QueryBalanceArgumentExce" +
            "ptionFault", Name="ArgumentException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        decimal QueryBalance(int employerId);
        
        [OperationContractAttribute(Action="http://sechemas.daldezo.com/2011/07/Trading/ITradingQuery/QueryDetail", ReplyAction="http://sechemas.daldezo.com/2011/07/Trading/ITradingQuery/QueryDetailResponse")]
        [FaultContractAttribute(typeof(System.ArgumentException), Action="http://sechemas.daldezo.com/2011/07/Trading/ITradingQuery/QueryDetailArgumentExce" +
            "ptionFault", Name="ArgumentException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        Garlavik.Daldezo.Services.DataContracts.Trading.TradeDetail[] QueryDetail(int employerId, Garlavik.Daldezo.Services.DataContracts.Trading.TradeDetailQueryParameter parameter);

        [OperationContractAttribute(Action="http://sechemas.daldezo.com/2011/07/Trading/ITradingQuery/QueryDetailWithMultiEmployerId", ReplyAction="http://sechemas.daldezo.com/2011/07/Trading/ITradingQuery/QueryDetailWithMultiEmployerIdRespons" +
			"e")]
        [FaultContractAttribute(typeof(System.ArgumentException), Action="http://sechemas.daldezo.com/2011/07/Trading/ITradingQuery/QueryDetailWithMultiEmpl" +
			"oyerIdArgumentExceptionFault", Name="ArgumentException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        Garlavik.Daldezo.Services.DataContracts.Trading.TradeDetail[] QueryDetailWithMultiEmployerId(int[] employerId, Garlavik.Daldezo.Services.DataContracts.Trading.TradeDetailQueryParameter parameter);
        
        [OperationContractAttribute(Action="http://sechemas.daldezo.com/2011/07/Trading/ITradingQuery/GetTradeTypes", ReplyAction="http://sechemas.daldezo.com/2011/07/Trading/ITradingQuery/GetTradeTypesResponse")]
        [FaultContractAttribute(typeof(System.ArgumentException), Action="http://sechemas.daldezo.com/2011/07/Trading/ITradingQuery/GetTradeTypesArgumentEx" +
            "ceptionFault", Name="ArgumentException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        Garlavik.Daldezo.Services.DataContracts.Trading.TradeType[] GetTradeTypes();
    }
}

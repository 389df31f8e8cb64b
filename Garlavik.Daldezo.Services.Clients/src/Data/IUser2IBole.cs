namespace Garlavik.Daldezo.Services.Clients.Data
{
    using System.CodeDom.Compiler;
    using System;
    using System.ServiceModel;
    
    
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://schemas.daldezo.com/2011/01/Data", ConfigurationName="Garlavik.Daldezo.Services.Clients.Data.IUser2IBole")]
    public interface IUser2IBole
    {
        
        [OperationContractAttribute(Action="http://schemas.daldezo.com/2011/01/Data/IUser2IBole/InsertIBoleUser", ReplyAction="http://schemas.daldezo.com/2011/01/Data/IUser2IBole/InsertIBoleUserResponse")]
        [FaultContractAttribute(typeof(System.ArgumentException), Action="http://schemas.daldezo.com/2011/01/Data/IUser2IBole/InsertIBoleUserArgumentExceptionFault" +
            "", Name="ArgumentException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        [FaultContractAttribute(typeof(System.ArgumentOutOfRangeException), Action="http://schemas.daldezo.com/2011/01/Data/IUser2IBole/InsertIBoleUserArgumentO" +
            "utOfRangeExceptionFault", Name="ArgumentOutOfRangeException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        int InsertIBoleUser(int employerID, string account, int boleType, int boleStatus, bool userChoiceInternalBole);
        
        [OperationContractAttribute(Action="http://schemas.daldezo.com/2011/01/Data/IUser2IBole/DeleteIBoleUser", ReplyAction="http://schemas.daldezo.com/2011/01/Data/IUser2IBole/DeleteIBoleUserResponse")]
        [FaultContractAttribute(typeof(System.ArgumentException), Action="http://schemas.daldezo.com/2011/01/Data/IUser2IBole/DeleteIBoleUserArgumentExceptio" +
            "nFault", Name="ArgumentException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        [FaultContractAttribute(typeof(System.ArgumentOutOfRangeException), Action="http://schemas.daldezo.com/2011/01/Data/IUser2IBole/DeleteIBoleUserArgumentOu" +
            "tOfRangeExceptionFault", Name="ArgumentOutOfRangeException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        bool DeleteIBoleUser(int employerID, string account);
        
        [OperationContractAttribute(Action="http://schemas.daldezo.com/2011/01/Data/IUser2IBole/IsIBoleUserExists", ReplyAction="http://schemas.daldezo.com/2011/01/Data/IUser2IBole/IsIBoleUserExistsResponse")]
        [FaultContractAttribute(typeof(System.ArgumentException), Action="http://schemas.daldezo.com/2011/01/Data/IUser2IBole/IsIBoleUserExistsArgumentExcepti" +
            "onFault", Name="ArgumentException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        [FaultContractAttribute(typeof(System.ArgumentOutOfRangeException), Action="http://schemas.daldezo.com/2011/01/Data/IUser2IBole/IsIBoleUserExistsArgument" +
            "OutOfRangeExceptionFault", Name="ArgumentOutOfRangeException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        bool IsIBoleUserExists(int employerID, string account);
        
        [OperationContractAttribute(Action="http://schemas.daldezo.com/2011/01/Data/IUser2IBole/GetIBoleEmployerID", ReplyAction="http://schemas.daldezo.com/2011/01/Data/IUser2IBole/GetIBoleEmployerIDResponse")]
        [FaultContractAttribute(typeof(System.ArgumentException), Action="http://schemas.daldezo.com/2011/01/Data/IUser2IBole/GetIBoleEmployerIDArgumentExcep" +
            "tionFault", Name="ArgumentException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        [FaultContractAttribute(typeof(System.ArgumentOutOfRangeException), Action="http://schemas.daldezo.com/2011/01/Data/IUser2IBole/GetIBoleEmployerIDArgum" +
            "entOutOfRangeExceptionFault", Name="ArgumentOutOfRangeException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        int[] GetIBoleEmployerID(string account);
        
        [OperationContractAttribute(Action="http://schemas.daldezo.com/2011/01/Data/IUser2IBole/GetLastVisitEmployerID", ReplyAction="http://schemas.daldezo.com/2011/01/Data/IUser2IBole/GetLastVisitEmployerIDResponse")]
        [FaultContractAttribute(typeof(System.ArgumentException), Action="http://schemas.daldezo.com/2011/01/Data/IUser2IBole/GetLastVisitEmployerIDArgumen" +
            "tExceptionFault", Name="ArgumentException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        [FaultContractAttribute(typeof(System.ArgumentOutOfRangeException), Action="http://schemas.daldezo.com/2011/01/Data/IUser2IBole/GetLastVisitEmployerID" +
            "ArgumentOutOfRangeExceptionFault", Name="ArgumentOutOfRangeException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        int GetLastVisitEmployerID(string account);
        
        [OperationContractAttribute(Action="http://schemas.daldezo.com/2011/01/Data/IUser2IBole/UpdateLastVisitTime", ReplyAction="http://schemas.daldezo.com/2011/01/Data/IUser2IBole/UpdateLastVisitTimeResponse")]
        [FaultContractAttribute(typeof(System.ArgumentException), Action="http://schemas.daldezo.com/2011/01/Data/IUser2IBole/UpdateLastVisitTimeArgumentExc" +
            "eptionFault", Name="ArgumentException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        [FaultContractAttribute(typeof(System.ArgumentOutOfRangeException), Action="http://schemas.daldezo.com/2011/01/Data/IUser2IBole/UpdateLastVisitTimeArgume" +
            "ntOutOfRangeExceptionFault", Name="ArgumentOutOfRangeException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        bool UpdateLastVisitTime(int employerID, string account);
        
        [OperationContractAttribute(Action="http://schemas.daldezo.com/2011/01/Data/IUser2IBole/GetIBoleUser", ReplyAction="http://schemas.daldezo.com/2011/01/Data/IUser2IBole/GetIBoleUserResponse")]
        [FaultContractAttribute(typeof(System.ArgumentException), Action="http://schemas.daldezo.com/2011/01/Data/IUser2IBole/GetIBoleUserArgumentException" +
            "Fault", Name="ArgumentException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        [FaultContractAttribute(typeof(System.ArgumentOutOfRangeException), Action="http://schemas.daldezo.com/2011/01/Data/IUser2IBole/GetIBoleUserArgumentO" +
            "utOfRangeExceptionFault", Name="ArgumentOutOfRangeException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        IBoleUser GetIBoleUser(int employerID, string account);
        
        [OperationContractAttribute(Action="http://schemas.daldezo.com/2011/01/Data/IUser2IBole/GetIBoleUsers", ReplyAction="http://schemas.daldezo.com/2011/01/Data/IUser2IBole/GetIBoleUsersResponse")]
        [FaultContractAttribute(typeof(System.ArgumentException), Action="http://schemas.daldezo.com/2011/01/Data/IUser2IBole/GetIBoleUsersArgumentExceptio" +
            "nFault", Name="ArgumentException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        [FaultContractAttribute(typeof(System.ArgumentOutOfRangeException), Action="http://schemas.daldezo.com/2011/01/Data/IUser2IBole/GetIBoleUsersArgumentOu" +
            "tOfRangeExceptionFault", Name="ArgumentOutOfRangeException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        IBoleUser[] GetIBoleUsers(string account);
        
        [OperationContractAttribute(Action="http://schemas.daldezo.com/2011/01/Data/IUser2IBole/UpdateIBoleUser", ReplyAction="http://schemas.daldezo.com/2011/01/Data/IUser2IBole/UpdateIBoleUserResponse")]
        [FaultContractAttribute(typeof(System.ArgumentException), Action="http://schemas.daldezo.com/2011/01/Data/IUser2IBole/UpdateIBoleUserArgumentExcepti" +
            "onFault", Name="ArgumentException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        [FaultContractAttribute(typeof(System.ArgumentOutOfRangeException), Action="http://schemas.daldezo.com/2011/01/Data/IUser2IBole/UpdateIBoleUserArgument" +
            "OutOfRangeExceptionFault", Name="ArgumentOutOfRangeException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        bool UpdateIBoleUser(IBoleUser iboleUser);
    }
}

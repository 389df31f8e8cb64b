#pragma warning disable 1591

namespace Garlavik.Daldezo.Services.Clients.Data {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://schemas.daldezo.example/2011/01/Data", ConfigurationName="Garlavik.Daldezo.Services.Clients.Data.IConnection")]
    public interface IConnection {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.daldezo.example/2011/01/Data/IConnection/GetConnectionString", ReplyAction="http://schemas.daldezo.example/2011/01/Data/IConnection/GetConnectionStringResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ArgumentOutOfRangeException), Action="http://schemas.daldezo.example/2011/01/Data/IConnection/GetConnectionStringArgumentOutOfRange" +
            "ExceptionFault", Name="ArgumentOutOfRangeException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        string GetConnectionString(int employerID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.daldezo.example/2011/01/Data/IConnection/GetConnectionStrings", ReplyAction="http://schemas.daldezo.example/2011/01/Data/IConnection/GetConnectionStringsResponse")]
        string[] GetConnectionStrings();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.daldezo.example/2011/01/Data/IConnection/GetDatabases", ReplyAction="http://schemas.daldezo.example/2011/01/Data/IConnection/GetDatabasesResponse")]
        Garlavik.Daldezo.Services.Clients.Data.DatabaseInformation[] GetDatabases();

        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.daldezo.example/2011/01/Data/IConnection/MapDatabase", ReplyAction="http://schemas.daldezo.example/2011/01/Data/IConnection/MapDatabaseResponse")]
        bool MapDatabase(int employerID, int databaseID);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://schemas.daldezo.example/2011/01/Data", ConfigurationName="Garlavik.Daldezo.Services.Clients.Data.IEmployer")]
    public interface IEmployer {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.daldezo.example/2011/01/Data/IEmployer/InsertEmployer", ReplyAction="http://schemas.daldezo.example/2011/01/Data/IEmployer/InsertEmployerResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ArgumentException), Action="http://schemas.daldezo.example/2011/01/Data/IEmployer/InsertEmployerArgumentException" +
            "Fault", Name="ArgumentException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        int InsertEmployer(string employerName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.daldezo.example/2011/01/Data/IEmployer/DeleteEmployer", ReplyAction="http://schemas.daldezo.example/2011/01/Data/IEmployer/DeleteEmployerResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ArgumentException), Action="http://schemas.daldezo.example/2011/01/Data/IEmployer/DeleteEmployerArgumentExceptionFa" +
            "ult", Name="ArgumentException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        bool DeleteEmployer(string employerName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.daldezo.example/2011/01/Data/IEmployer/IsEmployerExists", ReplyAction="http://schemas.daldezo.example/2011/01/Data/IEmployer/IsEmployerExistsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ArgumentException), Action="http://schemas.daldezo.example/2011/01/Data/IEmployer/IsEmployerExistsArgumentExc" +
            "eptionFault", Name="ArgumentException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        bool IsEmployerExists(string employerName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.daldezo.example/2011/01/Data/IEmployer/GetEmployerIDs", ReplyAction="http://schemas.daldezo.example/2011/01/Data/IEmployer/GetEmployerIDsResponse")]
        int[] GetEmployerIDs();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.daldezo.example/2011/01/Data/IEmployer/GetEmployerName", ReplyAction="http://schemas.daldezo.example/2011/01/Data/IEmployer/GetEmployerNameResponse")]
        string GetEmployerName(int employerId);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://schemas.daldezo.example/2011/01/Data", ConfigurationName="Garlavik.Daldezo.Services.Clients.Data.IUser")]
    public interface IUser {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.daldezo.example/2011/01/Data/IUser/InsertUser", ReplyAction="http://schemas.daldezo.example/2011/01/Data/IUser/InsertUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ArgumentOutOfRangeException), Action="http://schemas.daldezo.example/2011/01/Data/IUser/InsertUserArgumentOutOfRang" +
            "eExceptionFault", Name="ArgumentOutOfRangeException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ArgumentException), Action="http://schemas.daldezo.example/2011/01/Data/IUser/InsertUserArgumentExceptionFau" +
            "lt", Name="ArgumentException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        int InsertUser(int employerID, string account);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.daldezo.example/2011/01/Data/IUser/DeleteUser", ReplyAction="http://schemas.daldezo.example/2011/01/Data/IUser/DeleteUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ArgumentException), Action="http://schemas.daldezo.example/2011/01/Data/IUser/DeleteUserArgumentExceptionFaul" +
            "t", Name="ArgumentException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ArgumentOutOfRangeException), Action="http://schemas.daldezo.example/2011/01/Data/IUser/DeleteUserArgumentOutOfRa" +
            "ngeExceptionFault", Name="ArgumentOutOfRangeException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        bool DeleteUser(int employerID, string account);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.daldezo.example/2011/01/Data/IUser/IsUserExists", ReplyAction="http://schemas.daldezo.example/2011/01/Data/IUser/IsUserExistsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ArgumentException), Action="http://schemas.daldezo.example/2011/01/Data/IUser/IsUserExistsArgumentExceptionFau" +
            "lt", Name="ArgumentException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ArgumentOutOfRangeException), Action="http://schemas.daldezo.example/2011/01/Data/IUser/IsUserExistsArgumentOutO" +
            "fRangeExceptionFault", Name="ArgumentOutOfRangeException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        bool IsUserExists(string account);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.daldezo.example/2011/01/Data/IUser/GetEmployerID", ReplyAction="http://schemas.daldezo.example/2011/01/Data/IUser/GetEmployerIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ArgumentException), Action="http://schemas.daldezo.example/2011/01/Data/IUser/GetEmployerIDArgumentExceptionFa" +
            "ult", Name="ArgumentException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        [System.ServiceModel.FaultContractAttribute(typeof(System.ArgumentOutOfRangeException), Action="http://schemas.daldezo.example/2011/01/Data/IUser/GetEmployerIDArgum" +
            "entOutOfRangeExceptionFault", Name="ArgumentOutOfRangeException", Namespace="http://schemas.datacontract.org/2004/07/System")]
        int GetEmployerID(string account);
    }
}
#pragma warning restore 1591

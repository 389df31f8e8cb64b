using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.ServiceModel;

[assembly: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Scope="member", Target="Garlavik.Daldezo.Services.Clients.Data.ConnectionClient.#GetConnectionString(System.Int32)")]
[assembly: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Scope="member", Target="Garlavik.Daldezo.Services.Clients.Data.ConnectionClient.#GetConnectionStrings()")]
[assembly: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Scope="member", Target="Garlavik.Daldezo.Services.Clients.Data.ConnectionClient.#GetDatabases()")]
[assembly: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Scope="member", Target="Garlavik.Daldezo.Services.Clients.Data.ConnectionClient.#MapDatabase(System.Int32,System.Int32)")]
[assembly: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Scope="member", Target="Garlavik.Daldezo.Services.Clients.Data.EmployerClient.#DeleteEmployer(System.String)")]
[assembly: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Scope="member", Target="Garlavik.Daldezo.Services.Clients.Data.EmployerClient.#GetEmployerIDs()")]
[assembly: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Scope="member", Target="Garlavik.Daldezo.Services.Clients.Data.EmployerClient.#GetEmployerName(System.Int32)")]
[assembly: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Scope="member", Target="Garlavik.Daldezo.Services.Clients.Data.EmployerClient.#InsertEmployer(System.String)")]
[assembly: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Scope="member", Target="Garlavik.Daldezo.Services.Clients.Data.EmployerClient.#IsEmployerExists(System.String)")]
[assembly: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Scope="member", Target="Garlavik.Daldezo.Services.Clients.Data.UserClient.#DeleteUser(System.Int32,System.String)")]
[assembly: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Scope="member", Target="Garlavik.Daldezo.Services.Clients.Data.UserClient.#GetEmployerID(System.String)")]
[assembly: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Scope="member", Target="Garlavik.Daldezo.Services.Clients.Data.UserClient.#InsertUser(System.Int32,System.String)")]
[assembly: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Scope="member", Target="Garlavik.Daldezo.Services.Clients.Data.UserClient.#IsUserExists(System.String)")]
[assembly: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Scope="member", Target="Garlavik.Daldezo.Services.Clients.Data.User2IBoleClient.#DeleteIBoleUser(System.Int32,System.String)")]
[assembly: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Scope="member", Target="Garlavik.Daldezo.Services.Clients.Data.User2IBoleClient.#GetIBoleEmployerID(System.String)")]
[assembly: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Scope="member", Target="Garlavik.Daldezo.Services.Clients.Data.User2IBoleClient.#GetIBoleUser(System.Int32,System.String)")]
[assembly: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Scope="member", Target="Garlavik.Daldezo.Services.Clients.Data.User2IBoleClient.#GetIBoleUsers(System.String)")]
[assembly: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Scope="member", Target="Garlavik.Daldezo.Services.Clients.Data.User2IBoleClient.#GetLastVisitEmployerID(System.String)")]
[assembly: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Scope="member", Target="Garlavik.Daldezo.Services.Clients.Data.User2IBoleClient.#InsertIBoleUser(System.Int32,System.String,System.Int32,System.Int32,System.Boolean)")]
[assembly: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Scope="member", Target="Garlavik.Daldezo.Services.Clients.Data.User2IBoleClient.#IsIBoleUserExists(System.Int32,System.String)")]
[assembly: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Scope="member", Target="Garlavik.Daldezo.Services.Clients.Data.User2IBoleClient.#UpdateIBoleUser(Garlavik.Daldezo.Services.Clients.Data.IBoleUser)")]
[assembly: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Scope="member", Target="Garlavik.Daldezo.Services.Clients.Data.User2IBoleClient.#UpdateLastVisitTime(System.Int32,System.String)")]

namespace Garlavik.Daldezo.Services.Clients.Data
{
    /// <summary>
    /// 数据库信息类
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DatabaseInformation", Namespace="http://schemas.daldezo.example/2011/01/Data")]
    public class DatabaseInformation : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string ConnectionStringField;
        
        private int EmployerCountField;
        
        private int EmployerTypeField;
        
        private int IDField;
        
        private string NameField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// 数据库连接字符创
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConnectionString {
            get {
                return this.ConnectionStringField;
            }
            set {
                this.ConnectionStringField = value;
            }
        }
        
        /// <summary>
        /// 雇员计数
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int EmployerCount {
            get {
                return this.EmployerCountField;
            }
            set {
                this.EmployerCountField = value;
            }
        }
        
        /// <summary>
        /// 雇员类型。0-内部雇员；1-外部雇员
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int EmployerType {
            get {
                return this.EmployerTypeField;
            }
            set {
                this.EmployerTypeField = value;
            }
        }
        
        /// <summary>
        /// 数据库ID
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int ID {
            get {
                return this.IDField;
            }
            set {
                this.IDField = value;
            }
        }
        
        /// <summary>
        /// 数据库名称
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }
    }
    
    /// <summary>
    /// 用于创建Connection的客户端代理类。
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class ConnectionClient : System.ServiceModel.ClientBase<IConnection>, IConnection {
        
        /// <summary>
        /// 初始化 <see cref="ConnectionClient"/> 类的新实例。 
        /// </summary>
        /// <exception cref="System.Configuration.ConfigurationErrorsException"/>
        public ConnectionClient() {
        }
        
        /// <summary>
        /// 初始化 <see cref="ConnectionClient"/> 类的新实例。 
        /// </summary>
        /// <param name="endpointConfigurationName">服务终结点名称</param>
        /// <exception cref="System.Configuration.ConfigurationErrorsException"/>
        public ConnectionClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <summary>
        /// 初始化 <see cref="ConnectionClient"/> 类的新实例。 
        /// </summary>
        /// <param name="endpointConfigurationName">服务终结点名称</param>
        /// <param name="remoteAddress">服务终结点的远程地址</param>
        /// <exception cref="System.Configuration.ConfigurationErrorsException"/>
        public ConnectionClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// 初始化 <see cref="ConnectionClient"/> 类的新实例。 
        /// </summary>
        /// <param name="endpointConfigurationName">服务终结点名称</param>
        /// <param name="remoteAddress">服务终结点的远程地址</param>
        /// <exception cref="System.Configuration.ConfigurationErrorsException"/>
        public ConnectionClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// 初始化 <see cref="ConnectionClient"/> 类的新实例。 
        /// </summary>
        /// <param name="binding">用于请求的绑定</param>
        /// <param name="remoteAddress">服务终结点的远程地址</param>
        /// <exception cref="System.Configuration.ConfigurationErrorsException"/>
        public ConnectionClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// 获取指定雇员的数据库连接字符串。
        /// </summary>
        /// <param name="employerID">雇员ID。</param>
        /// <returns>数据库连接字符串。</returns>
        public string GetConnectionString(int employerID) {
            return base.Channel.GetConnectionString(employerID);
        }
        
        /// <summary>
        /// 获取所有数据库连接字符串。
        /// </summary>
        /// <returns>数据库连接字符串数组。</returns>
        public string[] GetConnectionStrings() {
            return base.Channel.GetConnectionStrings();
        }
        
        /// <summary>
        /// 获取所有数据库信息。
        /// </summary>
        /// <returns>数据库信息数组。</returns>
        public Garlavik.Daldezo.Services.Clients.Data.DatabaseInformation[] GetDatabases() {
            return base.Channel.GetDatabases();
        }
        
        /// <summary>
        /// 指定雇员绑定到数据库。
        /// </summary>
        /// <param name="employerID">雇员ID。</param>
        /// <param name="databaseID">数据库ID。</param>
        /// <returns>true/false.</returns>
        public bool MapDatabase(int employerID, int databaseID) {
            return base.Channel.MapDatabase(employerID, databaseID);
        }
    }
    
    /// <summary>
    /// 用于创建Employer的客户端代理类。
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class EmployerClient : System.ServiceModel.ClientBase<IEmployer>, IEmployer {
        
        /// <summary>
        /// 初始化 <see cref="EmployerClient"/> 类的新实例。 
        /// </summary>
        /// <exception cref="System.Configuration.ConfigurationErrorsException"/>
        public EmployerClient() {
        }
        
        /// <summary>
        /// 初始化 <see cref="EmployerClient"/> 类的新实例。 
        /// </summary>
        /// <param name="endpointConfigurationName">服务终结点名称</param>
        /// <exception cref="System.Configuration.ConfigurationErrorsException"/>
        public EmployerClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <summary>
        /// 初始化 <see cref="EmployerClient"/> 类的新实例。 
        /// </summary>
        /// <param name="endpointConfigurationName">服务终结点名称</param>
        /// <param name="remoteAddress">服务终结点的远程地址</param>
        /// <exception cref="System.Configuration.ConfigurationErrorsException"/>
        public EmployerClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// 初始化 <see cref="EmployerClient"/> 类的新实例。 
        /// </summary>
        /// <param name="endpointConfigurationName">服务终结点名称</param>
        /// <param name="remoteAddress">服务终结点的远程地址</param>
        /// <exception cref="System.Configuration.ConfigurationErrorsException"/>
        public EmployerClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// 初始化 <see cref="EmployerClient"/> 类的新实例。 
        /// </summary>
        /// <param name="binding">用于请求的绑定</param>
        /// <param name="remoteAddress">服务终结点的远程地址</param>
        /// <exception cref="System.Configuration.ConfigurationErrorsException"/>
        public EmployerClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// 插入雇员。
        /// </summary>
        /// <param name="employerName">雇员名。</param>
        /// <returns>雇员ID.-1为添加失败.</returns>
        public int InsertEmployer(string employerName) {
            return base.Channel.InsertEmployer(employerName);
        }
        
        /// <summary>
        /// 删除雇员。
        /// </summary>
        /// <param name="employerName">雇员名。</param>
        /// <returns>true/false。</returns>
        public bool DeleteEmployer(string employerName) {
            return base.Channel.DeleteEmployer(employerName);
        }
        
        /// <summary>
        /// 判断是否存在指定雇员。
        /// </summary>
        /// <param name="employerName">雇员名。</param>
        /// <returns>true/false.</returns>
        public bool IsEmployerExists(string employerName) {
            return base.Channel.IsEmployerExists(employerName);
        }
        
        /// <summary>
        /// 获取所有雇员ID。
        /// </summary>
        /// <returns>雇员ID数组。</returns>
        public int[] GetEmployerIDs() {
            return base.Channel.GetEmployerIDs();
        }
        
        /// <summary>
        /// 获取指定雇员名。
        /// </summary>
        /// <param name="employerId">雇员ID。</param>
        /// <returns>雇员名。</returns>
        public string GetEmployerName(int employerId) {
            return base.Channel.GetEmployerName(employerId);
        }
    }
    
    /// <summary>
    /// 用于创建User的客户端代理类。
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class UserClient : System.ServiceModel.ClientBase<IUser>, IUser {
        
        /// <summary>
        /// 初始化 <see cref="UserClient"/> 类的新实例。 
        /// </summary>
        /// <exception cref="System.Configuration.ConfigurationErrorsException"/>
        public UserClient() {
        }
        
        /// <summary>
        /// 初始化 <see cref="UserClient"/> 类的新实例。 
        /// </summary>
        /// <param name="endpointConfigurationName">服务终结点名称</param>
        /// <exception cref="System.Configuration.ConfigurationErrorsException"/>
        public UserClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <summary>
        /// 初始化 <see cref="UserClient"/> 类的新实例。 
        /// </summary>
        /// <param name="endpointConfigurationName">服务终结点名称</param>
        /// <param name="remoteAddress">服务终结点的远程地址</param>
        /// <exception cref="System.Configuration.ConfigurationErrorsException"/>
        public UserClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// 初始化 <see cref="UserClient"/> 类的新实例。 
        /// </summary>
        /// <param name="endpointConfigurationName">服务终结点名称</param>
        /// <param name="remoteAddress">服务终结点的远程地址</param>
        /// <exception cref="System.Configuration.ConfigurationErrorsException"/>
        public UserClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// 初始化 <see cref="UserClient"/> 类的新实例。 
        /// </summary>
        /// <param name="binding">用于请求的绑定</param>
        /// <param name="remoteAddress">服务终结点的远程地址</param>
        /// <exception cref="System.Configuration.ConfigurationErrorsException"/>
        public UserClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// 插入用户。
        /// </summary>
        /// <param name="employerID">雇员ID。</param>
        /// <param name="account">账户名。</param>
        /// <returns>用户ID.-1为添加失败。</returns>
        public int InsertUser(int employerID, string account) {
            return base.Channel.InsertUser(employerID, account);
        }
        
        /// <summary>
        /// 删除用户。
        /// </summary>
        /// <param name="employerID">雇员ID。</param>
        /// <param name="account">账户名。</param>
        /// <returns>true/false。</returns>
        public bool DeleteUser(int employerID, string account) {
            return base.Channel.DeleteUser(employerID, account);
        }
        
        /// <summary>
        /// 判断是否存在指定用户。
        /// </summary>
        /// <param name="account">账户名</param>
        /// <returns>true/false.</returns>
        public bool IsUserExists(string account) {
            return base.Channel.IsUserExists(account);
        }
        
        /// <summary>
        /// 判断指定用户所属的雇员。
        /// </summary>
        /// <param name="account">账户名。</param>
        /// <returns>雇员ID。</returns>
        public int GetEmployerID(string account) {
            return base.Channel.GetEmployerID(account);
        }
    }
    
    /// <summary>
    /// 用于创建User2IBole的客户端代理类。
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class User2IBoleClient : System.ServiceModel.ClientBase<IUser2IBole>, IUser2IBole {
        
        /// <summary>
        /// 初始化 <see cref="User2IBoleClient"/> 类的新实例。 
        /// </summary>
        /// <exception cref="System.Configuration.ConfigurationErrorsException"/>
        public User2IBoleClient() {
        }
        
        /// <summary>
        /// 初始化 <see cref="User2IBoleClient"/> 类的新实例。 
        /// </summary>
        /// <param name="endpointConfigurationName">服务终结点名称</param>
        /// <exception cref="System.Configuration.ConfigurationErrorsException"/>
        public User2IBoleClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <summary>
        /// 初始化 <see cref="User2IBoleClient"/> 类的新实例。 
        /// </summary>
        /// <param name="endpointConfigurationName">服务终结点名称</param>
        /// <param name="remoteAddress">服务终结点的远程地址</param>
        /// <exception cref="System.Configuration.ConfigurationErrorsException"/>
        public User2IBoleClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// 初始化 <see cref="User2IBoleClient"/> 类的新实例。 
        /// </summary>
        /// <param name="endpointConfigurationName">服务终结点名称</param>
        /// <param name="remoteAddress">服务终结点的远程地址</param>
        /// <exception cref="System.Configuration.ConfigurationErrorsException"/>
        public User2IBoleClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// 初始化 <see cref="User2IBoleClient"/> 类的新实例。 
        /// </summary>
        /// <param name="binding">用于请求的绑定</param>
        /// <param name="remoteAddress">服务终结点的远程地址</param>
        /// <exception cref="System.Configuration.ConfigurationErrorsException"/>
        public User2IBoleClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <summary>
        /// 插入IBole用户。
        /// </summary>
        /// <param name="employerID">雇员ID。</param>
        /// <param name="account">账户名。</param>
        /// <param name="boleType">IBole类型。0-内网IBole；1-外网IBole。</param>
        /// <param name="boleStatus">IBole状态。0-正常；1-禁用。</param>
        /// <param name="userChoiceInternalBole">用户选择使用内网IBole。</param>
        /// <returns>用户ID.-1为添加失败。</returns>
        public int InsertIBoleUser(int employerID, string account, int boleType, int boleStatus, bool userChoiceInternalBole) {
            return base.Channel.InsertIBoleUser(employerID, account, boleType, boleStatus, userChoiceInternalBole);
        }
        
        /// <summary>
        /// 删除IBole用户。
        /// </summary>
        /// <param name="employerID">雇员ID。</param>
        /// <param name="account">账户名。</param>
        /// <returns>true/false。</returns>
        public bool DeleteIBoleUser(int employerID, string account) {
            return base.Channel.DeleteIBoleUser(employerID, account);
        }
        
        /// <summary>
        /// 判断是否存在指定IBole用户。
        /// </summary>
        /// <param name="employerID">雇员ID。</param>
        /// <param name="account">账户名。</param>
        /// <returns>true/false。</returns>
        public bool IsIBoleUserExists(int employerID, string account) {
            return base.Channel.IsIBoleUserExists(employerID, account);
        }
        
        /// <summary>
        /// 获取包含指定IBole用户的所有雇员ID。
        /// </summary>
        /// <param name="account">账户名。</param>
        /// <returns>雇员ID数组。</returns>
        public int[] GetIBoleEmployerID(string account) {
            return base.Channel.GetIBoleEmployerID(account);
        }
        
        /// <summary>
        /// 获取指定IBole用户最后一次访问的雇员ID。
        /// </summary>
        /// <param name="account">账户名。</param>
        /// <returns>雇员ID。</returns>
        public int GetLastVisitEmployerID(string account) {
            return base.Channel.GetLastVisitEmployerID(account);
        }
        
        /// <summary>
        /// 更新指定IBole用户的最后访问时间。
        /// </summary>
        /// <param name="employerID">雇员ID。</param>
        /// <param name="account">账户名。</param>
        /// <returns>true/false.</returns>
        public bool UpdateLastVisitTime(int employerID, string account) {
            return base.Channel.UpdateLastVisitTime(employerID, account);
        }
        
        /// <summary>
        /// 获取指定雇员和账户名的IBole用户。
        /// </summary>
        /// <param name="employerID">雇员ID。</param>
        /// <param name="account">账户名。</param>
        /// <returns>IBoleUser.如果不存在，则返回null。</returns>
        public Garlavik.Daldezo.Services.Clients.Data.IBoleUser GetIBoleUser(int employerID, string account) {
            return base.Channel.GetIBoleUser(employerID, account);
        }
        
        /// <summary>
        /// 获取指定账户名的IBoleUser。
        /// </summary>
        /// <param name="account">账户名。</param>
        /// <returns>IBoleUser数组.</returns>
        public Garlavik.Daldezo.Services.Clients.Data.IBoleUser[] GetIBoleUsers(string account) {
            return base.Channel.GetIBoleUsers(account);
        }
        
        /// <summary>
        /// 更新IBole用户。
        /// </summary>
        /// <param name="iboleUser">Iboleuse对象。</param>
        /// <returns>true/false.</returns>
        public bool UpdateIBoleUser(Garlavik.Daldezo.Services.Clients.Data.IBoleUser iboleUser) {
            return base.Channel.UpdateIBoleUser(iboleUser);
        }
    }
    
    /// <summary>
    /// IBole用户
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="IBoleUser", Namespace="http://schemas.daldezo.example/2011/01/Data")]
    public class IBoleUser : object {
        
        private string AccountField;
        
        private int BoleStatusField;
        
        private int BoleTypeField;
        
        private System.DateTime CreateTimeField;
        
        private int EmployerIDField;
        
        private System.DateTime LastVisitTimeField;
        
        private bool UserChoiceInternalBoleField;
        
        /// <summary>
        /// 账户名
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Account {
            get {
                return this.AccountField;
            }
            set {
                this.AccountField = value;
            }
        }
        
        /// <summary>
        /// IBole状态。0-正常；1-禁用。
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int BoleStatus {
            get {
                return this.BoleStatusField;
            }
            set {
                this.BoleStatusField = value;
            }
        }
        
        /// <summary>
        /// IBole类型。0-内网IBole；1-外网IBole。
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int BoleType {
            get {
                return this.BoleTypeField;
            }
            set {
                this.BoleTypeField = value;
            }
        }
        
        /// <summary>
        /// 创建时间
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime CreateTime {
            get {
                return this.CreateTimeField;
            }
            set {
                this.CreateTimeField = value;
            }
        }
        
        /// <summary>
        /// 雇员ID
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int EmployerID {
            get {
                return this.EmployerIDField;
            }
            set {
                this.EmployerIDField = value;
            }
        }
        
        /// <summary>
        /// 最后访问时间
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LastVisitTime {
            get {
                return this.LastVisitTimeField;
            }
            set {
                this.LastVisitTimeField = value;
            }
        }
        
        /// <summary>
        /// 用户选择使用内网IBole
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool UserChoiceInternalBole {
            get {
                return this.UserChoiceInternalBoleField;
            }
            set {
                this.UserChoiceInternalBoleField = value;
            }
        }
    }
}

#pragma warning disable 1591

namespace Garlavik.Daldezo.Database.Linq
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System.Threading;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.t_job")]
	public partial class t_job : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _id;
		
		private string _email;
		
		private string _title;
		
		private string _url;
		
		private string _detail;
		
		private System.Nullable<System.DateTime> _pubdate;
		
		private string _location;
		
		private string _amount;
		
		private string _experience;
		
		private string _language;
		
		private string _degree;
		
		private string _type;
		
		private string _major;
		
		private string _salary;
		
		private string _age;
		
		private string _company;
		
		private string _industry;
		
		private string _type_c;
		
		private string _size_c;
		
		private string _website_c;
		
		private string _address_c;
		
		private string _postalcode_c;
		
		private string _email_c;
		
		private string _phone_c;
		
		private string _contact_c;
		
		private string _fax_c;
		
		private string _introduction_c;
		
		private int _jobid;

        private PropertyChangingEventHandler propertyChangingHandler;
		
		private PropertyChangedEventHandler propertyChangedHandler;
		
		public t_job()
		{
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", DbType="VarChar(100) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string id
		{
			get
			{
				return this._id;
			}
			set
			{
				if ((this._id != value))
				{
					this.SendPropertyChanging();
					this._id = value;
					this.SendPropertyChanged("id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_email", DbType="VarChar(100)")]
		public string email
		{
			get
			{
				return this._email;
			}
			set
			{
				if ((this._email != value))
				{
					this.SendPropertyChanging();
					this._email = value;
					this.SendPropertyChanged("email");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_title", DbType="VarChar(500)")]
		public string title
		{
			get
			{
				return this._title;
			}
			set
			{
				if ((this._title != value))
				{
					this.SendPropertyChanging();
					this._title = value;
					this.SendPropertyChanged("title");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_url", DbType="VarChar(900) NOT NULL", CanBeNull=false)]
		public string url
		{
			get
			{
				return this._url;
			}
			set
			{
				if ((this._url != value))
				{
					this.SendPropertyChanging();
					this._url = value;
					this.SendPropertyChanged("url");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_detail", DbType="VarChar(MAX)")]
		public string detail
		{
			get
			{
				return this._detail;
			}
			set
			{
				if ((this._detail != value))
				{
					this.SendPropertyChanging();
					this._detail = value;
					this.SendPropertyChanged("detail");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_pubdate", DbType="DateTime")]
		public System.Nullable<System.DateTime> pubdate
		{
			get
			{
				return this._pubdate;
			}
			set
			{
				if ((this._pubdate != value))
				{
					this.SendPropertyChanging();
					this._pubdate = value;
					this.SendPropertyChanged("pubdate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_location", DbType="VarChar(200)")]
		public string location
		{
			get
			{
				return this._location;
			}
			set
			{
				if ((this._location != value))
				{
					this.SendPropertyChanging();
					this._location = value;
					this.SendPropertyChanged("location");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_amount", DbType="VarChar(100)")]
		public string amount
		{
			get
			{
				return this._amount;
			}
			set
			{
				if ((this._amount != value))
				{
					this.SendPropertyChanging();
					this._amount = value;
					this.SendPropertyChanged("amount");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_experience", DbType="VarChar(100)")]
		public string experience
		{
			get
			{
				return this._experience;
			}
			set
			{
				if ((this._experience != value))
				{
					this.SendPropertyChanging();
					this._experience = value;
					this.SendPropertyChanged("experience");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_language", DbType="VarChar(100)")]
		public string language
		{
			get
			{
				return this._language;
			}
			set
			{
				if ((this._language != value))
				{
					this.SendPropertyChanging();
					this._language = value;
					this.SendPropertyChanged("language");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_degree", DbType="VarChar(200)")]
		public string degree
		{
			get
			{
				return this._degree;
			}
			set
			{
				if ((this._degree != value))
				{
					this.SendPropertyChanging();
					this._degree = value;
					this.SendPropertyChanged("degree");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_type", DbType="VarChar(100)")]
		public string type
		{
			get
			{
				return this._type;
			}
			set
			{
				if ((this._type != value))
				{
					this.SendPropertyChanging();
					this._type = value;
					this.SendPropertyChanged("type");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_major", DbType="VarChar(100)")]
		public string major
		{
			get
			{
				return this._major;
			}
			set
			{
				if ((this._major != value))
				{
					this.SendPropertyChanging();
					this._major = value;
					this.SendPropertyChanged("major");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_salary", DbType="VarChar(100)")]
		public string salary
		{
			get
			{
				return this._salary;
			}
			set
			{
				if ((this._salary != value))
				{
					this.SendPropertyChanging();
					this._salary = value;
					this.SendPropertyChanged("salary");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_age", DbType="VarChar(100)")]
		public string age
		{
			get
			{
				return this._age;
			}
			set
			{
				if ((this._age != value))
				{
					this.SendPropertyChanging();
					this._age = value;
					this.SendPropertyChanged("age");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_company", DbType="VarChar(200)")]
		public string company
		{
			get
			{
				return this._company;
			}
			set
			{
				if ((this._company != value))
				{
					this.SendPropertyChanging();
					this._company = value;
					this.SendPropertyChanged("company");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_industry", DbType="VarChar(200)")]
		public string industry
		{
			get
			{
				return this._industry;
			}
			set
			{
				if ((this._industry != value))
				{
					this.SendPropertyChanging();
					this._industry = value;
					this.SendPropertyChanged("industry");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_type_c", DbType="VarChar(100)")]
		public string type_c
		{
			get
			{
				return this._type_c;
			}
			set
			{
				if ((this._type_c != value))
				{
					this.SendPropertyChanging();
					this._type_c = value;
					this.SendPropertyChanged("type_c");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_size_c", DbType="VarChar(100)")]
		public string size_c
		{
			get
			{
				return this._size_c;
			}
			set
			{
				if ((this._size_c != value))
				{
					this.SendPropertyChanging();
					this._size_c = value;
					this.SendPropertyChanged("size_c");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_website_c", DbType="VarChar(500)")]
		public string website_c
		{
			get
			{
				return this._website_c;
			}
			set
			{
				if ((this._website_c != value))
				{
					this.SendPropertyChanging();
					this._website_c = value;
					this.SendPropertyChanged("website_c");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_address_c", DbType="VarChar(500)")]
		public string address_c
		{
			get
			{
				return this._address_c;
			}
			set
			{
				if ((this._address_c != value))
				{
					this.SendPropertyChanging();
					this._address_c = value;
					this.SendPropertyChanged("address_c");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_postalcode_c", DbType="VarChar(100)")]
		public string postalcode_c
		{
			get
			{
				return this._postalcode_c;
			}
			set
			{
				if ((this._postalcode_c != value))
				{
					this.SendPropertyChanging();
					this._postalcode_c = value;
					this.SendPropertyChanged("postalcode_c");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_email_c", DbType="VarChar(100)")]
		public string email_c
		{
			get
			{
				return this._email_c;
			}
			set
			{
				if ((this._email_c != value))
				{
					this.SendPropertyChanging();
					this._email_c = value;
					this.SendPropertyChanged("email_c");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_phone_c", DbType="VarChar(100)")]
		public string phone_c
		{
			get
			{
				return this._phone_c;
			}
			set
			{
				if ((this._phone_c != value))
				{
					this.SendPropertyChanging();
					this._phone_c = value;
					this.SendPropertyChanged("phone_c");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_contact_c", DbType="VarChar(100)")]
		public string contact_c
		{
			get
			{
				return this._contact_c;
			}
			set
			{
				if ((this._contact_c != value))
				{
					this.SendPropertyChanging();
					this._contact_c = value;
					this.SendPropertyChanged("contact_c");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fax_c", DbType="VarChar(200)")]
		public string fax_c
		{
			get
			{
				return this._fax_c;
			}
			set
			{
				if ((this._fax_c != value))
				{
					this.SendPropertyChanging();
					this._fax_c = value;
					this.SendPropertyChanged("fax_c");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_introduction_c", DbType="VarChar(MAX)")]
		public string introduction_c
		{
			get
			{
				return this._introduction_c;
			}
			set
			{
				if ((this._introduction_c != value))
				{
					this.SendPropertyChanging();
					this._introduction_c = value;
					this.SendPropertyChanged("introduction_c");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_jobid", AutoSync=AutoSync.Always, DbType="Int NOT NULL IDENTITY", IsDbGenerated=true)]
		public int jobid
		{
			get
			{
				return this._jobid;
			}
			set
			{
				if ((this._jobid != value))
				{
					this.SendPropertyChanging();
					this._jobid = value;
					this.SendPropertyChanged("jobid");
				}
			}
		}

        public event PropertyChangingEventHandler PropertyChanging
        {
            add
            {
                PropertyChangingEventHandler propertyChanging = this.propertyChangingHandler;
                PropertyChangingEventHandler comparand;
                do
                {
                    comparand = propertyChanging;
                    PropertyChangingEventHandler value2 = (PropertyChangingEventHandler)Delegate.Combine(comparand, value);
                    propertyChanging = Interlocked.CompareExchange<PropertyChangingEventHandler>(ref this.propertyChangingHandler, value2, comparand);
                }
                while (propertyChanging != comparand);
            }
            remove
            {
                PropertyChangingEventHandler propertyChanging = this.propertyChangingHandler;
                PropertyChangingEventHandler comparand;
                do
                {
                    comparand = propertyChanging;
                    PropertyChangingEventHandler value2 = (PropertyChangingEventHandler)Delegate.Remove(comparand, value);
                    propertyChanging = Interlocked.CompareExchange<PropertyChangingEventHandler>(ref this.propertyChangingHandler, value2, comparand);
                }
                while (propertyChanging != comparand);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler propertyChanged = this.propertyChangedHandler;
                PropertyChangedEventHandler comparand;
                do
                {
                    comparand = propertyChanged;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Combine(comparand, value);
                    propertyChanged = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedHandler, value2, comparand);
                }
                while (propertyChanged != comparand);
            }
            remove
            {
                PropertyChangedEventHandler propertyChanged = this.propertyChangedHandler;
                PropertyChangedEventHandler comparand;
                do
                {
                    comparand = propertyChanged;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Remove(comparand, value);
                    propertyChanged = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedHandler, value2, comparand);
                }
                while (propertyChanged != comparand);
            }
        }

        protected virtual void SendPropertyChanging()
        {
            if (this.propertyChangingHandler != null)
            {
                this.propertyChangingHandler(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(string propertyName)
        {
            if (this.propertyChangedHandler != null)
            {
                this.propertyChangedHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [global::System.Data.Linq.Mapping.DatabaseAttribute(Name="ResumeCrawler")]
	public partial class ResumeCrawlerDataContext : System.Data.Linq.DataContext
	{
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
		
		public ResumeCrawlerDataContext() : 
				base(global::Garlavik.Daldezo.Database.Properties.Settings.Default.ResumeCrawlerConnectionString, mappingSource)
		{
		}
		
		public ResumeCrawlerDataContext(string connection) : 
				base(connection, mappingSource)
		{
		}
		
		public ResumeCrawlerDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
		}
		
		public ResumeCrawlerDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		
		public ResumeCrawlerDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		
		public System.Data.Linq.Table<t_web_pages> t_web_pages
		{
			get
			{
				return this.GetTable<t_web_pages>();
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.t_web_pages")]
	public partial class t_web_pages : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private long _id;
		
		private System.DateTime _discovered;
		
		private System.DateTime _last_modified;
		
		private string _host;
		
		private string _domain;
		
		private string _absolute_url;
		
		private string _content_type;
		
		private int _content_length;
		
		private int _status_code;
		
		private string _title;
		
		private byte _priority;
		
		private byte _minimum_depth;
		
		private string _hash;
		
		private byte _crawl_depth;
		
		private string _absolute_url_hash;
		
		private byte _authorization_type;
		
		private byte _page_type;
		
		private byte _link_type;
		
		private EntityRef<t_web_pages> _t_web_pages2;
		
		private EntityRef<t_web_pages> _t_web_pages1;

        private PropertyChangingEventHandler propertyChangingHandler;
		
		private PropertyChangedEventHandler propertyChangedHandler;
		
		public t_web_pages()
		{
			this._t_web_pages2 = default(EntityRef<t_web_pages>);
			this._t_web_pages1 = default(EntityRef<t_web_pages>);
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", AutoSync=AutoSync.OnInsert, DbType="BigInt NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public long id
		{
			get
			{
				return this._id;
			}
			set
			{
				if ((this._id != value))
				{
					if (this._t_web_pages1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._id = value;
					this.SendPropertyChanged("id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_discovered", DbType="DateTime NOT NULL")]
		public System.DateTime discovered
		{
			get
			{
				return this._discovered;
			}
			set
			{
				if ((this._discovered != value))
				{
					this.SendPropertyChanging();
					this._discovered = value;
					this.SendPropertyChanged("discovered");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_last_modified", DbType="DateTime NOT NULL")]
		public System.DateTime last_modified
		{
			get
			{
				return this._last_modified;
			}
			set
			{
				if ((this._last_modified != value))
				{
					this.SendPropertyChanging();
					this._last_modified = value;
					this.SendPropertyChanged("last_modified");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_host", DbType="VarChar(100) NOT NULL", CanBeNull=false)]
		public string host
		{
			get
			{
				return this._host;
			}
			set
			{
				if ((this._host != value))
				{
					this.SendPropertyChanging();
					this._host = value;
					this.SendPropertyChanged("host");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_domain", DbType="VarChar(100) NOT NULL", CanBeNull=false)]
		public string domain
		{
			get
			{
				return this._domain;
			}
			set
			{
				if ((this._domain != value))
				{
					this.SendPropertyChanging();
					this._domain = value;
					this.SendPropertyChanged("domain");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_absolute_url", DbType="VarChar(640) NOT NULL", CanBeNull=false)]
		public string absolute_url
		{
			get
			{
				return this._absolute_url;
			}
			set
			{
				if ((this._absolute_url != value))
				{
					this.SendPropertyChanging();
					this._absolute_url = value;
					this.SendPropertyChanged("absolute_url");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_content_type", DbType="VarChar(100) NOT NULL", CanBeNull=false)]
		public string content_type
		{
			get
			{
				return this._content_type;
			}
			set
			{
				if ((this._content_type != value))
				{
					this.SendPropertyChanging();
					this._content_type = value;
					this.SendPropertyChanged("content_type");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_content_length", DbType="Int NOT NULL")]
		public int content_length
		{
			get
			{
				return this._content_length;
			}
			set
			{
				if ((this._content_length != value))
				{
					this.SendPropertyChanging();
					this._content_length = value;
					this.SendPropertyChanged("content_length");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_status_code", DbType="Int NOT NULL")]
		public int status_code
		{
			get
			{
				return this._status_code;
			}
			set
			{
				if ((this._status_code != value))
				{
					this.SendPropertyChanging();
					this._status_code = value;
					this.SendPropertyChanged("status_code");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_title", DbType="VarChar(200) NOT NULL", CanBeNull=false)]
		public string title
		{
			get
			{
				return this._title;
			}
			set
			{
				if ((this._title != value))
				{
					this.SendPropertyChanging();
					this._title = value;
					this.SendPropertyChanged("title");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_priority", DbType="TinyInt NOT NULL")]
		public byte priority
		{
			get
			{
				return this._priority;
			}
			set
			{
				if ((this._priority != value))
				{
					this.SendPropertyChanging();
					this._priority = value;
					this.SendPropertyChanged("priority");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_minimum_depth", DbType="TinyInt NOT NULL")]
		public byte minimum_depth
		{
			get
			{
				return this._minimum_depth;
			}
			set
			{
				if ((this._minimum_depth != value))
				{
					this.SendPropertyChanging();
					this._minimum_depth = value;
					this.SendPropertyChanged("minimum_depth");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_hash", DbType="VarChar(80) NOT NULL", CanBeNull=false)]
		public string hash
		{
			get
			{
				return this._hash;
			}
			set
			{
				if ((this._hash != value))
				{
					this.SendPropertyChanging();
					this._hash = value;
					this.SendPropertyChanged("hash");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_crawl_depth", DbType="TinyInt NOT NULL")]
		public byte crawl_depth
		{
			get
			{
				return this._crawl_depth;
			}
			set
			{
				if ((this._crawl_depth != value))
				{
					this.SendPropertyChanging();
					this._crawl_depth = value;
					this.SendPropertyChanged("crawl_depth");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_absolute_url_hash", DbType="Char(40) NOT NULL", CanBeNull=false)]
		public string absolute_url_hash
		{
			get
			{
				return this._absolute_url_hash;
			}
			set
			{
				if ((this._absolute_url_hash != value))
				{
					this.SendPropertyChanging();
					this._absolute_url_hash = value;
					this.SendPropertyChanged("absolute_url_hash");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_authorization_type", DbType="TinyInt NOT NULL")]
		public byte authorization_type
		{
			get
			{
				return this._authorization_type;
			}
			set
			{
				if ((this._authorization_type != value))
				{
					this.SendPropertyChanging();
					this._authorization_type = value;
					this.SendPropertyChanged("authorization_type");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_page_type", DbType="TinyInt NOT NULL")]
		public byte page_type
		{
			get
			{
				return this._page_type;
			}
			set
			{
				if ((this._page_type != value))
				{
					this.SendPropertyChanging();
					this._page_type = value;
					this.SendPropertyChanged("page_type");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_link_type", DbType="TinyInt NOT NULL")]
		public byte link_type
		{
			get
			{
				return this._link_type;
			}
			set
			{
				if ((this._link_type != value))
				{
					this.SendPropertyChanging();
					this._link_type = value;
					this.SendPropertyChanged("link_type");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="t_web_pages_t_web_pages", Storage="_t_web_pages2", ThisKey="id", OtherKey="id", IsUnique=true, IsForeignKey=false)]
		public t_web_pages t_web_pages2
		{
			get
			{
				return this._t_web_pages2.Entity;
			}
			set
			{
				t_web_pages previousValue = this._t_web_pages2.Entity;
				if (((previousValue != value) 
							|| (this._t_web_pages2.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._t_web_pages2.Entity = null;
						previousValue.t_web_pages1 = null;
					}
					this._t_web_pages2.Entity = value;
					if ((value != null))
					{
						value.t_web_pages1 = this;
					}
					this.SendPropertyChanged("t_web_pages2");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="t_web_pages_t_web_pages", Storage="_t_web_pages1", ThisKey="id", OtherKey="id", IsForeignKey=true)]
		public t_web_pages t_web_pages1
		{
			get
			{
				return this._t_web_pages1.Entity;
			}
			set
			{
				t_web_pages previousValue = this._t_web_pages1.Entity;
				if (((previousValue != value) 
							|| (this._t_web_pages1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._t_web_pages1.Entity = null;
						previousValue.t_web_pages2 = null;
					}
					this._t_web_pages1.Entity = value;
					if ((value != null))
					{
						value.t_web_pages2 = this;
						this._id = value.id;
					}
					else
					{
						this._id = default(long);
					}
					this.SendPropertyChanged("t_web_pages1");
				}
			}
		}

        public event PropertyChangingEventHandler PropertyChanging
        {
            add
            {
                PropertyChangingEventHandler propertyChanging = this.propertyChangingHandler;
                PropertyChangingEventHandler comparand;
                do
                {
                    comparand = propertyChanging;
                    PropertyChangingEventHandler value2 = (PropertyChangingEventHandler)Delegate.Combine(comparand, value);
                    propertyChanging = Interlocked.CompareExchange<PropertyChangingEventHandler>(ref this.propertyChangingHandler, value2, comparand);
                }
                while (propertyChanging != comparand);
            }
            remove
            {
                PropertyChangingEventHandler propertyChanging = this.propertyChangingHandler;
                PropertyChangingEventHandler comparand;
                do
                {
                    comparand = propertyChanging;
                    PropertyChangingEventHandler value2 = (PropertyChangingEventHandler)Delegate.Remove(comparand, value);
                    propertyChanging = Interlocked.CompareExchange<PropertyChangingEventHandler>(ref this.propertyChangingHandler, value2, comparand);
                }
                while (propertyChanging != comparand);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler propertyChanged = this.propertyChangedHandler;
                PropertyChangedEventHandler comparand;
                do
                {
                    comparand = propertyChanged;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Combine(comparand, value);
                    propertyChanged = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedHandler, value2, comparand);
                }
                while (propertyChanged != comparand);
            }
            remove
            {
                PropertyChangedEventHandler propertyChanged = this.propertyChangedHandler;
                PropertyChangedEventHandler comparand;
                do
                {
                    comparand = propertyChanged;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Remove(comparand, value);
                    propertyChanged = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedHandler, value2, comparand);
                }
                while (propertyChanged != comparand);
            }
        }

        protected virtual void SendPropertyChanging()
        {
            if (this.propertyChangingHandler != null)
            {
                this.propertyChangingHandler(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(string propertyName)
        {
            if (this.propertyChangedHandler != null)
            {
                this.propertyChangedHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
#pragma warning restore 1591

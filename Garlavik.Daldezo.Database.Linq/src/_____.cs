/*
 * Maps three SQL Server tables, dbo.t_resume_skill, dbo.t_employer and dbo.t_resume, to LINQ to
 * SQL entity classes that a DataContext can query, insert and update. Every mapped property is
 * written the same way: the setter compares the new value with its backing field, and only when
 * they differ raises PropertyChanging, stores the value, then raises PropertyChanged with the
 * property's name. LINQ to SQL change tracking listens to PropertyChanging so it can record
 * original values before the first edit, which is why that notification must come before the
 * assignment. When rows are loaded, each column's Storage setting makes the framework write the
 * private field directly, so materializing a row raises no events. The classes have no association
 * properties; columns such as resume_id or employer_id are plain integers with no navigation to
 * another row.
 */
namespace Garlavik.Daldezo.Database.Linq
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	/// <summary>
	/// One row of dbo.t_resume_skill. Implementing both notification interfaces lets a DataContext
	/// copy an entity's original values only when it is about to change, instead of snapshotting
	/// every loaded row.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.t_resume_skill")]
	public class t_resume_skill : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared by every instance and every property. The changing notification carries an empty
		/// property name, so a PropertyChanging handler learns only that some property of the
		/// sender is about to change, not which one. Reusing one object avoids an allocation on
		/// each set.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _id;
		
		private int _resume_id;
		
		private string _skill;
		
		private int _used_years;
		
		private System.DateTime _last_year;
		
		private int _level_id;
		
		/// <summary>
		/// Nullable because the column lacks NOT NULL; null is stored as SQL NULL.
		/// </summary>
		private System.Nullable<int> _skill_id;
		
		public t_resume_skill()
		{
		}
		
		/// <summary>
		/// The database assigns this identity value on insert, and AutoSync.OnInsert makes LINQ to
		/// SQL read it back into _id after SubmitChanges. Until then a new entity holds 0, the int
		/// default.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, 
                         IsDbGenerated=true)]
		public int id
		{
			get
			{
				return this._id;
			}
			set
			{
				// The equality guard keeps a redundant assignment from raising events or marking
				// the entity modified; setting id to the value it already has does nothing.
				if ((this._id != value))
				{
					// Must run before the field changes: the change tracker copies the original
					// values in this callback, and after the assignment the old value would
					// already be gone.
					this.SendPropertyChanging();
					this._id = value;
					this.SendPropertyChanged("id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_resume_id", DbType="Int NOT NULL")]
		public int resume_id
		{
			get
			{
				return this._resume_id;
			}
			set
			{
				if ((this._resume_id != value))
				{
					this.SendPropertyChanging();
					this._resume_id = value;
					this.SendPropertyChanged("resume_id");
				}
			}
		}
		
		/// <summary>
		/// No NOT NULL, so null is allowed. The setter does no length check against the
		/// 2000-character column size.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_skill", DbType="NVarChar(2000)")]
		public string skill
		{
			get
			{
				return this._skill;
			}
			set
			{
				// String inequality compares contents, so assigning an equal but separate string
				// instance raises no events and leaves the entity unmodified.
				if ((this._skill != value))
				{
					this.SendPropertyChanging();
					this._skill = value;
					this.SendPropertyChanged("skill");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_used_years", DbType="Int NOT NULL")]
		public int used_years
		{
			get
			{
				return this._used_years;
			}
			set
			{
				if ((this._used_years != value))
				{
					this.SendPropertyChanging();
					this._used_years = value;
					this.SendPropertyChanged("used_years");
				}
			}
		}
		
		/// <summary>
		/// Non-nullable DateTime for a NOT NULL column. A new entity starts at DateTime.MinValue,
		/// year 1, which is earlier than the SQL Server datetime range (from 1753), so this must be
		/// set before the row is inserted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_last_year", DbType="DateTime NOT NULL")]
		public System.DateTime last_year
		{
			get
			{
				return this._last_year;
			}
			set
			{
				// DateTime equality compares ticks only, so a value that differs just in
				// DateTimeKind counts as unchanged and is not stored.
				if ((this._last_year != value))
				{
					this.SendPropertyChanging();
					this._last_year = value;
					this.SendPropertyChanged("last_year");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_level_id", DbType="Int NOT NULL")]
		public int level_id
		{
			get
			{
				return this._level_id;
			}
			set
			{
				if ((this._level_id != value))
				{
					this.SendPropertyChanging();
					this._level_id = value;
					this.SendPropertyChanged("level_id");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_skill_id", DbType="Int")]
		public System.Nullable<int> skill_id
		{
			get
			{
				return this._skill_id;
			}
			set
			{
				// Lifted comparison on int?: 3 to null or null to 3 counts as a change, while null
				// to null does not, so no events fire.
				if ((this._skill_id != value))
				{
					this.SendPropertyChanging();
					this._skill_id = value;
					this.SendPropertyChanged("skill_id");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// With no subscribers nothing is raised, so an entity that is not attached to a
		/// DataContext just updates its fields. Virtual so a subclass can change how notification
		/// happens.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike the changing path, this allocates fresh arguments carrying the property name, so
		/// handlers here can tell which column changed.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	/// <summary>
	/// One row of dbo.t_employer. Unlike the other two tables, its key is not generated by the
	/// database: id has no IDENTITY and no IsDbGenerated, so the caller must assign a unique id
	/// before inserting.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.t_employer")]
	public class t_employer : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private int _id;

		private System.DateTime _contract_date;

		private string _contract_description;

		private System.Nullable<int> _status;

		/// <summary>
		/// start_date and end_date may each be null, and neither setter compares them with the
		/// other, so any pair of values is accepted.
		/// </summary>
		private System.Nullable<System.DateTime> _start_date;

		private System.Nullable<System.DateTime> _end_date;

		private System.Nullable<int> _product_id;

		public t_employer()
		{
		}

		/// <summary>
		/// The key LINQ to SQL uses for identity tracking: within one DataContext, rows loaded with
		/// the same id resolve to one instance. LINQ to SQL rejects changing the key of a tracked
		/// entity, so set id only on a new object.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_id", DbType = "Int NOT NULL", IsPrimaryKey = true)]
		public int id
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_contract_date", DbType = "DateTime NOT NULL")]
		public System.DateTime contract_date
		{
			get
			{
				return this._contract_date;
			}
			set
			{
				if ((this._contract_date != value))
				{
					this.SendPropertyChanging();
					this._contract_date = value;
					this.SendPropertyChanged("contract_date");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_contract_description", DbType = "NVarChar(500)")]
		public string contract_description
		{
			get
			{
				return this._contract_description;
			}
			set
			{
				if ((this._contract_description != value))
				{
					this.SendPropertyChanging();
					this._contract_description = value;
					this.SendPropertyChanged("contract_description");
				}
			}
		}

		/// <summary>
		/// Nullable column; the setter accepts any int or null, with no check of allowed values.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_status", DbType = "Int")]
		public System.Nullable<int> status
		{
			get
			{
				return this._status;
			}
			set
			{
				if ((this._status != value))
				{
					this.SendPropertyChanging();
					this._status = value;
					this.SendPropertyChanged("status");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_start_date", DbType = "DateTime")]
		public System.Nullable<System.DateTime> start_date
		{
			get
			{
				return this._start_date;
			}
			set
			{
				if ((this._start_date != value))
				{
					this.SendPropertyChanging();
					this._start_date = value;
					this.SendPropertyChanged("start_date");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_end_date", DbType = "DateTime")]
		public System.Nullable<System.DateTime> end_date
		{
			get
			{
				return this._end_date;
			}
			set
			{
				if ((this._end_date != value))
				{
					this.SendPropertyChanging();
					this._end_date = value;
					this.SendPropertyChanged("end_date");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_product_id", DbType = "Int")]
		public System.Nullable<int> product_id
		{
			get
			{
				return this._product_id;
			}
			set
			{
				if ((this._product_id != value))
				{
					this.SendPropertyChanging();
					this._product_id = value;
					this.SendPropertyChanged("product_id");
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	/// <summary>
	/// One row of dbo.t_resume. employer_id and personal_id are NOT NULL ints, so a new row inserts
	/// 0 for them unless they are set first.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.t_resume")]
	public class t_resume : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private int _id;

		private int _completion;

		private int _completion_en;

		private System.DateTime _create_date;

		private System.DateTime _update_date;

		private System.Nullable<int> _search_status;

		private System.DateTime _accession_date;

		private string _source_uri;

		private System.Nullable<int> _language_status;

		private string _original_text;

		private System.Nullable<decimal> _completion_boost;

		private System.Nullable<int> _source_site;

		private System.Nullable<int> _resume_code;

		private int _channel;

		private string _resume_source;

		private int _employer_id;

		private int _personal_id;

		public t_resume()
		{
		}

		/// <summary>
		/// Identity key handled as in t_resume_skill: filled in by the database and copied back
		/// into _id after the insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_id", AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, 
						 IsDbGenerated = true)]
		public int id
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_completion", DbType = "Int NOT NULL")]
		public int completion
		{
			get
			{
				return this._completion;
			}
			set
			{
				if ((this._completion != value))
				{
					this.SendPropertyChanging();
					this._completion = value;
					this.SendPropertyChanged("completion");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_completion_en", DbType = "Int NOT NULL")]
		public int completion_en
		{
			get
			{
				return this._completion_en;
			}
			set
			{
				if ((this._completion_en != value))
				{
					this.SendPropertyChanging();
					this._completion_en = value;
					this.SendPropertyChanged("completion_en");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_create_date", DbType = "DateTime NOT NULL")]
		public System.DateTime create_date
		{
			get
			{
				return this._create_date;
			}
			set
			{
				if ((this._create_date != value))
				{
					this.SendPropertyChanging();
					this._create_date = value;
					this.SendPropertyChanged("create_date");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_update_date", DbType = "DateTime NOT NULL")]
		public System.DateTime update_date
		{
			get
			{
				return this._update_date;
			}
			set
			{
				if ((this._update_date != value))
				{
					this.SendPropertyChanging();
					this._update_date = value;
					this.SendPropertyChanged("update_date");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_search_status", DbType = "Int")]
		public System.Nullable<int> search_status
		{
			get
			{
				return this._search_status;
			}
			set
			{
				if ((this._search_status != value))
				{
					this.SendPropertyChanging();
					this._search_status = value;
					this.SendPropertyChanged("search_status");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_accession_date", DbType = "DateTime NOT NULL")]
		public System.DateTime accession_date
		{
			get
			{
				return this._accession_date;
			}
			set
			{
				if ((this._accession_date != value))
				{
					this.SendPropertyChanging();
					this._accession_date = value;
					this.SendPropertyChanged("accession_date");
				}
			}
		}

		/// <summary>
		/// VarChar rather than NVarChar, so the column is non-Unicode, with room for up to 640
		/// characters.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_source_uri", DbType = "VarChar(640)")]
		public string source_uri
		{
			get
			{
				return this._source_uri;
			}
			set
			{
				if ((this._source_uri != value))
				{
					this.SendPropertyChanging();
					this._source_uri = value;
					this.SendPropertyChanged("source_uri");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_language_status", DbType = "Int")]
		public System.Nullable<int> language_status
		{
			get
			{
				return this._language_status;
			}
			set
			{
				if ((this._language_status != value))
				{
					this.SendPropertyChanging();
					this._language_status = value;
					this.SendPropertyChanged("language_status");
				}
			}
		}

		/// <summary>
		/// UpdateCheck.Never keeps this column out of the optimistic concurrency check, so the
		/// WHERE clause of an UPDATE does not compare it with the original value; SQL Server does
		/// not allow equality comparison on the text type. A change by another user to this column
		/// alone is therefore not detected as a conflict.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_original_text", DbType = "Text", UpdateCheck = UpdateCheck.Never)]
		public string original_text
		{
			get
			{
				return this._original_text;
			}
			set
			{
				if ((this._original_text != value))
				{
					this.SendPropertyChanging();
					this._original_text = value;
					this.SendPropertyChanged("original_text");
				}
			}
		}

		/// <summary>
		/// Decimal(5,2) holds at most three digits before the point and two after, so 12.5 is
		/// stored as 12.50. The setter does not round or check the range.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_completion_boost", DbType = "Decimal(5,2)")]
		public System.Nullable<decimal> completion_boost
		{
			get
			{
				return this._completion_boost;
			}
			set
			{
				// Lifted decimal comparison compares values, so 1.5 and 1.50 count as equal and
				// setting one over the other raises no events.
				if ((this._completion_boost != value))
				{
					this.SendPropertyChanging();
					this._completion_boost = value;
					this.SendPropertyChanged("completion_boost");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_source_site", DbType = "Int")]
		public System.Nullable<int> source_site
		{
			get
			{
				return this._source_site;
			}
			set
			{
				if ((this._source_site != value))
				{
					this.SendPropertyChanging();
					this._source_site = value;
					this.SendPropertyChanged("source_site");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_resume_code", DbType = "Int")]
		public System.Nullable<int> resume_code
		{
			get
			{
				return this._resume_code;
			}
			set
			{
				if ((this._resume_code != value))
				{
					this.SendPropertyChanging();
					this._resume_code = value;
					this.SendPropertyChanged("resume_code");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_channel", DbType = "Int NOT NULL")]
		public int channel
		{
			get
			{
				return this._channel;
			}
			set
			{
				if ((this._channel != value))
				{
					this.SendPropertyChanging();
					this._channel = value;
					this.SendPropertyChanged("channel");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_resume_source", DbType = "NVarChar(50)")]
		public string resume_source
		{
			get
			{
				return this._resume_source;
			}
			set
			{
				if ((this._resume_source != value))
				{
					this.SendPropertyChanging();
					this._resume_source = value;
					this.SendPropertyChanged("resume_source");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_employer_id", DbType = "Int NOT NULL")]
		public int employer_id
		{
			get
			{
				return this._employer_id;
			}
			set
			{
				if ((this._employer_id != value))
				{
					this.SendPropertyChanging();
					this._employer_id = value;
					this.SendPropertyChanged("employer_id");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_personal_id", DbType = "Int NOT NULL")]
		public int personal_id
		{
			get
			{
				return this._personal_id;
			}
			set
			{
				if ((this._personal_id != value))
				{
					this.SendPropertyChanging();
					this._personal_id = value;
					this.SendPropertyChanged("personal_id");
				}
			}
		}

		/// <summary>
		/// LINQ to SQL subscribes to PropertyChanging when the entity is attached for tracking;
		/// PropertyChanged is available to any other listener, such as data binding.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Always passes the shared empty-name arguments, so overrides cannot rely on knowing which
		/// property is about to change.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		/// <summary>
		/// Raised after the field already holds the new value, so a handler reading the property
		/// sees the updated value.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}

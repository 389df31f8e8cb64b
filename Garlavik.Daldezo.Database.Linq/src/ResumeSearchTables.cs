namespace Garlavik.Daldezo.Database.Linq
{
	using System.Data.Linq.Mapping;

	/// <summary>
	/// One rank weight, named "section.key" (for example "weight.completion"); read by 016 BoostUtil.
	/// The table is named without a schema, so the mapping works on SQLite as well as SQL Server.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="t_resume_rank_config")]
	public partial class t_resume_rank_config
	{
		[global::System.Data.Linq.Mapping.ColumnAttribute(DbType="NVarChar(100) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string name { get; set; }

		[global::System.Data.Linq.Mapping.ColumnAttribute(DbType="Float NOT NULL")]
		public double value { get; set; }
	}

	/// <summary>
	/// The same weights for resumes without a name.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="t_resume_rank_config_old")]
	public partial class t_resume_rank_config_old
	{
		[global::System.Data.Linq.Mapping.ColumnAttribute(DbType="NVarChar(100) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string name { get; set; }

		[global::System.Data.Linq.Mapping.ColumnAttribute(DbType="Float NOT NULL")]
		public double value { get; set; }
	}

	/// <summary>
	/// Facet counts table of the context. No query reads it, so no column is mapped.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="t_facets_counts")]
	public partial class t_facets_counts
	{
	}
}

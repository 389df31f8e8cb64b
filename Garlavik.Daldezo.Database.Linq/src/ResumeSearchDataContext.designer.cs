namespace Garlavik.Daldezo.Database.Linq
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;

	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="ResumeSearch")]
	public partial class ResumeSearchDataContext : System.Data.Linq.DataContext
	{
		private static MappingSource mappingSource = new AttributeMappingSource();
		
        public ResumeSearchDataContext() : 
				base(global::Garlavik.Daldezo.Database.Properties.Settings.Default.ResumeSearchConnectionString, mappingSource)
		{
		}
		
		public ResumeSearchDataContext(string connection) : 
				base(connection, mappingSource)
		{
		}
		
		public ResumeSearchDataContext(IDbConnection connection) : 
				base(connection, mappingSource)
		{
		}
		
		public ResumeSearchDataContext(string connection, MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		
        public ResumeSearchDataContext(IDbConnection connection, MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}

        public global::System.Data.Linq.Table<t_facets_counts> t_facets_counts
		{
			get
			{
				return this.GetTable<t_facets_counts>();
			}
		}
		
		public global::System.Data.Linq.Table<t_resume_rank_config> t_resume_rank_config
		{
			get
			{
				return this.GetTable<t_resume_rank_config>();
			}
		}
		
		public global::System.Data.Linq.Table<t_resume_rank_config_old> t_resume_rank_config_old
		{
			get
			{
				return this.GetTable<t_resume_rank_config_old>();
			}
		}
	}
}

/*
 * Maps the GarlavikJob database through LINQ to SQL and exposes its t_company table as a queryable
 * Table. Each of the four constructors passes a connection string or an IDbConnection, plus a
 * mapping source, to DataContext and then runs the OnCreated partial hook.
 */
#pragma warning disable 1591

namespace Garlavik.Portal.Model
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;

	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="GarlavikJob")]
	public partial class GarlavikJobDataContext : System.Data.Linq.DataContext
	{
		
		/// <summary>
		/// One attribute-based mapping, read from the entity classes' attributes and shared across
		/// instances; the two constructors without a mappingSource argument use it.
		/// </summary>
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

		#region Extensibility Method Definitions
		partial void OnCreated();
		#endregion

		public GarlavikJobDataContext(string connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}

		public GarlavikJobDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}

		public GarlavikJobDataContext(string connection, MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}

		public GarlavikJobDataContext(System.Data.IDbConnection connection, MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}

		public System.Data.Linq.Table<t_company> t_company
		{
			get
			{
				return this.GetTable<t_company>();
			}
		}
	}	
	
	#pragma warning restore 1591
}

namespace Garlavik.Portal.Model
{
    /// <summary>
    /// LINQ entity for the company table of GarlavikJobDataContext. No query reads its columns, so
    /// only the table is mapped.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "dbo.t_company")]
    public partial class t_company
    {
    }
}

namespace Garlavik.Portal.Model
{
   /// <summary>
   /// Public fields, not properties, so binding code that reads only properties will not see them.
   /// </summary>
   public class JobCompany
    {
        public int CompanyId;
        /// <summary>
        /// 公司名称
        /// </summary>
        /// <value></value>
        public string CompanyName;
        /// <summary>
        /// 公司发布的职位数
        /// </summary>
        /// <value></value>
        public int TotalCount;
    }
}

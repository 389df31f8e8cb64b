namespace Garlavik.Ats.Model.ViewModel
{
    public class ImportFromLocalExcelModel
    {
        /// <summary>
        /// 导入简历来源，格式: ‘www.abc.com’
        /// </summary>
        public string ResumeSource { get; set; }
        /// <summary>
        /// Job the imported resumes are attached to.
        /// </summary>
        public int JobId { get; set; }
        /// <summary>
        /// 相同的必须覆盖的 0不用 1强制替换
        /// </summary>
        public int ForceReplace { get; set; }
    }
}

namespace Garlavik.DocumentExtractService.ContractTypes
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MSBuild", "14.0.25123.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://PDFExtractionSevice.example")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://PDFExtractionSevice.example", IsNullable = false)]
    public class ExtractTextFromFile
    {
        private string filePathField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string filePath
        {
            get
            {
                return this.filePathField;
            }
            set
            {
                this.filePathField = value;
            }
        }
    }
}

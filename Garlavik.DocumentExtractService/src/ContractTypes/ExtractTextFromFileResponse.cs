namespace Garlavik.DocumentExtractService.ContractTypes
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MSBuild", "14.0.25123.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://PDFExtractionSevice.example")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://PDFExtractionSevice.example", IsNullable = false)]
    public class ExtractTextFromFileResponse
    {
        private string extractTextFromFileResultField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string ExtractTextFromFileResult
        {
            get
            {
                return this.extractTextFromFileResultField;
            }
            set
            {
                this.extractTextFromFileResultField = value;
            }
        }
    }
}

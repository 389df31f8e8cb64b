using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Garlavik.DocumentExtractService.ContractTypes
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MSBuild", "14.0.25123.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://PDFExtractionSevice.daldezo.com")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://PDFExtractionSevice.daldezo.com", IsNullable=false)]
    public class ExtractTextFromFileData
    {
        private string fileNameField;
        private byte[] fileDataField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string fileName
        {
            get
            {
                return this.fileNameField;
            }
            set
            {
                this.fileNameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, DataType="base64Binary")]
        public byte[] fileData
        {
            get
            {
                return this.fileDataField;
            }
            set
            {
                this.fileDataField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MSBuild", "14.0.25123.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://PDFExtractionSevice.daldezo.com")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://PDFExtractionSevice.daldezo.com", IsNullable=false)]
    public class ExtractTextFromFileDataResponse
    {
        private string extractTextFromFileDataResultField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ExtractTextFromFileDataResult
        {
            get
            {
                return this.extractTextFromFileDataResultField;
            }
            set
            {
                this.extractTextFromFileDataResultField = value;
            }
        }
    }
}

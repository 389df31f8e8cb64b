using System;
using System.Threading.Tasks;

namespace Garlavik.DocumentExtractService.PDFExtractionSevice
{
    /// <summary>
    /// PDF提取服务
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://PDFExtractionSevice.docservice.example", ConfigurationName = "PDFExtractionSevice.IPDFExtract")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IPDFExtract
    {
        /// <summary>
        /// 获取Pdf中的文本
        /// </summary>
        /// <param name="filePath">完整路径</param>
        [System.ServiceModel.OperationContractAttribute(Action = "http://PDFExtractionSevice.docservice.example/IPDFExtract/ExtractTextFromFile", ReplyAction = "http://PDFExtractionSevice.docservice.example/IPDFExtract/ExtractTextFromFileResponse")]
        string ExtractTextFromFile(string filePath);

        [System.ServiceModel.OperationContractAttribute(Action = "http://PDFExtractionSevice.docservice.example/IPDFExtract/ExtractTextFromFile", ReplyAction = "http://PDFExtractionSevice.docservice.example/IPDFExtract/ExtractTextFromFileResponse")]
        System.Threading.Tasks.Task<string> ExtractTextFromFileAsync(string filePath);
        
        [System.ServiceModel.OperationContractAttribute(Action = "http://PDFExtractionSevice.docservice.example/IPDFExtract/ExtractTextFromFileData", ReplyAction = "http://PDFExtractionSevice.docservice.example/IPDFExtract/ExtractTextFromFileDataResponse")]
        string ExtractTextFromFileData(string fileName, byte[] fileData);
        
        [System.ServiceModel.OperationContractAttribute(Action = "http://PDFExtractionSevice.docservice.example/IPDFExtract/ExtractTextFromFileData", ReplyAction = "http://PDFExtractionSevice.docservice.example/IPDFExtract/ExtractTextFromFileDataResponse")]
        System.Threading.Tasks.Task<string> ExtractTextFromFileDataAsync(string fileName, byte[] fileData);
    }
}

namespace Garlavik.DocumentExtractService.PDFExtractionSevice
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class PDFExtractClient : System.ServiceModel.ClientBase<IPDFExtract>, IPDFExtract
    {

        public PDFExtractClient()
        {
        }

        public PDFExtractClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }

        public PDFExtractClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public PDFExtractClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public PDFExtractClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }

        public string ExtractTextFromFile(string filePath)
        {
            return base.Channel.ExtractTextFromFile(filePath);
        }

        public System.Threading.Tasks.Task<string> ExtractTextFromFileAsync(string filePath)
        {
            return base.Channel.ExtractTextFromFileAsync(filePath);
        }

        public string ExtractTextFromFileData(string fileName, byte[] fileData)
        {
            return base.Channel.ExtractTextFromFileData(fileName, fileData);
        }

        public System.Threading.Tasks.Task<string> ExtractTextFromFileDataAsync(string fileName, byte[] fileData)
        {
            return base.Channel.ExtractTextFromFileDataAsync(fileName, fileData);
        }
    }
}

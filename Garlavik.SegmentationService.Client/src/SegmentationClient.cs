using Garlavik.SegmentationService.Contract;
using System.Collections.Generic;

namespace Garlavik.SegmentationService.Client
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SegmentationClient : System.ServiceModel.ClientBase<Garlavik.SegmentationService.Contract.ISegmentation>
    {

        public SegmentationClient()
        {
        }

        public SegmentationClient(string endpointConfigurationName)
            :
                base(endpointConfigurationName)
        {
        }

        public SegmentationClient(string endpointConfigurationName, string remoteAddress)
            :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public SegmentationClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress)
            :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public SegmentationClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress)
            :
                base(binding, remoteAddress)
        {
        }

        public string ParagraphProcess(string sParagraph, int bPOStagged)
        {
            return base.Channel.ParagraphProcess(sParagraph, bPOStagged);
        }

        public System.Collections.Generic.List<RawSegmentResult> Segment2RawTermVector(string srcstr, bool isGetAllInfo)
        {
            return base.Channel.Segment2RawTermVector(srcstr, isGetAllInfo);
        }

        public System.Collections.Generic.List<SegmentResult> Segment2TermVector(string srcstr)
        {
            return base.Channel.Segment2TermVector(srcstr);
        }
    }
}

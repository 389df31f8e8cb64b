/*
 * Declares a WCF service contract with three operations that each take a source string and return
 * either a processed string or a list of segment records.
 */
using System.Collections.Generic;
using System.ServiceModel;


namespace Garlavik.SegmentationService.Contract {
  [ServiceContract(Namespace = "http://SegmentationService")]
  public interface ISegmentation {

    [OperationContract]
    string ParagraphProcess(string sParagraph, int bPOStagged);

    [OperationContract]
    List<RawSegmentResult> Segment2RawTermVector(string srcstr, bool isGetAllInfo);

    [OperationContract]
    List<SegmentResult> Segment2TermVector(string srcstr);

}
}

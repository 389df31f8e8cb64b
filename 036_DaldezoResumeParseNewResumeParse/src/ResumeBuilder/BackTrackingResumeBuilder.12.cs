namespace Daldezo.ResumeParse.NewResumeParser.ResumeBuilder {
    internal partial class BackTrackingResumeBuilder {
    }
}

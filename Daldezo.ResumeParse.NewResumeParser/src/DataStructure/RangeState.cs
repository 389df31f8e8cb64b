namespace Daldezo.ResumeParse.NewResumeParser.DataStructure
{
    /// <summary>
    /// Whether a range has been settled as a paragraph of its own by a divide pass; a new range
    /// starts unprocessed.
    /// </summary>
    public enum RangeState
    {
        UnProcessed,
        Paragraph,
    }
}

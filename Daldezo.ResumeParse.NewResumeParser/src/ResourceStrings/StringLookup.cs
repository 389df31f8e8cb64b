using System;

namespace Daldezo.ResumeParse.NewResumeParser.ResourceStrings
{
    /// <summary>
    /// The code reads its own strings (field and section names, patterns, setting keys) from an
    /// indexed string table. That table is not part of this source, so every lookup throws.
    /// </summary>
    internal static class StringLookup
    {
        internal static string Lookup(int index)
        {
            throw new NotSupportedException("String " + index + " of the new resume parser's string table: the table is not part of this source.");
        }
    }
}

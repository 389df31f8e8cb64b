/*
 * Adds a string extension that reports null, empty or whitespace-only text.
 */
using System;

namespace Garlavik.Resume.NewParser.Util
{
    public static class LinqExtensions
    {
        public static bool IsNullOrWhiteSpace(this string s)
        {
            // "  \t" trims to empty, so it returns true.
            return string.IsNullOrEmpty(s) || s.Trim() == string.Empty;
        }
    }
}

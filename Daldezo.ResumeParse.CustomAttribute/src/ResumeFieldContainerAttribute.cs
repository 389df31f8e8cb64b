/*
 * Marker attribute whose Description stays null unless a subclass assigns the protected field,
 * since this class never does.
 */
using System;

namespace Daldezo.ResumeParse.CustomAttribute
{
    public class ResumeFieldContainerAttribute:Attribute
    {
        protected string description;

        public ResumeFieldContainerAttribute()
        {
        }

        public string Description
        {
            get { return description; }
        }
    }
}

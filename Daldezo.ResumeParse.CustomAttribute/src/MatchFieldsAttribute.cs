/*
 * Attribute tagging an element with an optional fields string, readable through Fields only.
 */
using System;

namespace Daldezo.ResumeParse.CustomAttribute
{
    public class MatchFieldsAttribute:Attribute
    {
        protected string fields;

        /// <summary>
        /// Leaves fields null, so Fields returns null when this constructor is used.
        /// </summary>
        public MatchFieldsAttribute()
        {
        }

        public MatchFieldsAttribute(string fields)
        {
            this.fields = fields;
        }
        
        public string Fields
        {
            get { return fields; }
        }
    }
}

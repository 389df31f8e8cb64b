/*
 * A marker attribute with no data, allowed only on methods; the resume service tags its parse
 * operations with it.
 */
using System;
using Microsoft.Practices.Unity.InterceptionExtension;

namespace Daldezo.ResumeParse.Service.Provider.PublicControl
{
    [AttributeUsage(AttributeTargets.Method)]
    public class PublicControlAttribute : System.Attribute
    {
        public PublicControlAttribute()
        {
            
        }
    }
}

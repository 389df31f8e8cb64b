/*
 * Reads one naming attribute from a property by reflection and returns the name it carries. Each
 * public method asks the private GetAttribute for its attribute type and returns null when the
 * property has none, so callers can tell an unmarked property from a named one.
 */
namespace Daldezo.ResumeParse.Service.Common {
    using System.Reflection;
    using Daldezo.ResumeParse.CustomAttribute;
    
    
    /// <summary>
    /// The names the 023 attributes give a property. Each returns null when the attribute is absent.
    /// </summary>
    public partial class ReflectHelper {
        
        /// <summary>
        /// A bare [ResumeField] names the field after the property itself.
        /// </summary>
        public static string GetPropertyFieldName(PropertyInfo property) {
            ResumeFieldAttribute attribute = GetAttribute<ResumeFieldAttribute>(property);
            if ((attribute == null)) {
                return null;
            }
            // Field wins when it is set. A [ResumeField] with a null Field on a property named
            // Phone gives "Phone".
            return attribute.Field ?? property.Name;
        }
        
        public static string GetPropertyFieldJobTypeName(PropertyInfo property) {
            JobInfoTypeAttribute attribute = GetAttribute<JobInfoTypeAttribute>(property);
            return ((attribute == null) ? (null) : (attribute.InfoType));
        }
        
        public static string GetPropertyFieldParagraphName(PropertyInfo property) {
            ResumeFieldParagraphAttribute attribute = GetAttribute<ResumeFieldParagraphAttribute>(property);
            return ((attribute == null) ? (null) : (attribute.Paragraph));
        }
        
        public static string GetPropertyFieldSubParagraphName(PropertyInfo property) {
            ResumeFieldSubParagraphAttribute attribute = GetAttribute<ResumeFieldSubParagraphAttribute>(property);
            // The subparagraph attribute also keeps its name in a member called Paragraph.
            return ((attribute == null) ? (null) : (attribute.Paragraph));
        }
        
        private static T GetAttribute<T>(PropertyInfo property) where T : System.Attribute {
            // The inherit argument is false. The null and empty checks below turn a missing
            // attribute into null, and when several match only the first is used.
            object[] attributes = ((MemberInfo)(property)).GetCustomAttributes(typeof(T), false);
            if (((attributes != null) 
                        && (attributes.Length > 0))) {
                return ((T)(attributes[0]));
            }
            return null;
        }
    }
}

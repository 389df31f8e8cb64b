/*
 * Serializes any object to a JSON string with JavaScriptSerializer.
 */
using System.Web.Script.Serialization;

namespace Garlavik.Common {
    public static class JavaScriptHelper {
        public static string ToJson(this object obj) {
            var js = new JavaScriptSerializer();
            return js.Serialize(obj);
        }
    }
}

/*
 * Extension helpers that copy a NameValueCollection into other shapes: URL-decoded copies,
 * query-string text, route values, string dictionaries, filtered copies and integer lookups, plus
 * a merge of two string dictionaries. Every method builds and returns a new collection and leaves
 * its input unchanged. Where a key holds several values, the decoded copy keeps each value
 * separately. The other conversions read through the collection's indexer, which joins those
 * values with commas.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Web;
using System.Web.Configuration;
using System.Web.Routing;

namespace Garlavik.Collections
{
    public static class CollectionHelper
    {
        /// <summary>
        /// Decodes with UTF-8. The two-argument overload below does the work.
        /// </summary>
        public static NameValueCollection Decode(this NameValueCollection originalCollection)
        {
            return Decode(originalCollection, Encoding.UTF8);
        }

        public static NameValueCollection Decode(this NameValueCollection originalCollection, Encoding encoding)
        {
            if (originalCollection == null)
            {
                throw new ArgumentNullException("originalCollection");
            }
            if (encoding == null)
            {
                throw new ArgumentNullException("encoding");
            }
            NameValueCollection result = new NameValueCollection();

            // Each value of a multi-valued key is decoded and added on its own. A key holding
            // "a%20b" and "c" therefore yields two entries, "a b" and "c", not one comma-joined
            // string.
            foreach (string key in originalCollection.AllKeys)
            {
                var strings = originalCollection.GetValues(key);
                foreach (string str in strings)
                {
                    result.Add(key, HttpUtility.UrlDecode(str,encoding));
                }
            }
            return result;
        }

        /// <summary>
        /// Joins key=value pairs with '&amp;' in key order and encodes neither side. A key with
        /// several values is written once with its values comma-joined, so a=1 and b=[2,3] give
        /// "a=1&amp;b=2,3".
        /// </summary>
        public static string NameValueCollectionToString(this NameValueCollection queryString)
        {
            if (queryString == null)
            {
                throw new ArgumentNullException("queryString");
            }
            var querySb = new StringBuilder();
            // This is empty before the first pair and '&' after it, so no separator leads the
            // output. An empty collection gives an empty string.
            string andFlag = string.Empty;
            foreach (var key in queryString.AllKeys)
            {
                querySb.AppendFormat("{0}{1}={2}", andFlag, key, queryString[key]);
                andFlag = "&";
            }
            return querySb.ToString();
        }

        /// <summary>
        /// 将 NameValueCollection 对象转换为 RouteValueDictionary 对象
        /// </summary>
        /// <param name="queryString"> queryString 对象</param>
        public static RouteValueDictionary ToRouteValue(this NameValueCollection queryString)
        {
            // A null collection gives an empty dictionary instead of an exception. Null keys are
            // skipped, and a multi-valued key is stored as its comma-joined text.
            var routeValueDictionary = new RouteValueDictionary(); 
            if (queryString != null && queryString.Keys != null)
            {
                foreach (var key in queryString.Keys)
                {
                    if (key != null)
                    {
                        routeValueDictionary.Add(key.ToString(), queryString[key.ToString()]);
                    }
                }
            }
            return routeValueDictionary;
        }


        /// <summary>
        /// Keeps every entry of the first dictionary and adds only those keys of the second that it
        /// lacks, so the first dictionary wins on conflicts: {a:1} merged with {a:2, b:3} gives
        /// {a:1, b:3}.
        /// </summary>
        public static Dictionary<string, string> Merge(this Dictionary<string, string> dictionary, Dictionary<string, string> dictionary2)
        {
            Dictionary<string, string> mergedDictionary = new Dictionary<string, string>();

            foreach (var item in dictionary)
            {
                mergedDictionary.Add(item.Key, item.Value);
            }
            foreach (var item in dictionary2)
            {
                if (mergedDictionary.ContainsKey(item.Key) == false)
                {
                    mergedDictionary.Add(item.Key, item.Value);
                }
            }
            return mergedDictionary;
        }

        public static Dictionary<string, string> ToDictionary(this NameValueCollection nameValueCollection)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            // Each key maps to the indexer's value, so several values under one key become one
            // comma-joined string. The ContainsKey guard keeps Add from throwing on a repeated
            // key.
            foreach (var key in nameValueCollection.AllKeys)
            {
                if (!result.ContainsKey(key))
                    result.Add(key, nameValueCollection[key]);
            }
            return result;
        }

        /// <summary>
        /// When ignoreEmptyValue is true, keys whose joined value is null or empty are left out;
        /// otherwise every key is copied. Either way, a multi-valued key is copied as one
        /// comma-joined value.
        /// </summary>
        public static NameValueCollection Copy(this NameValueCollection nameValueCollection,bool ignoreEmptyValue)
        {
            NameValueCollection result = new NameValueCollection();
            foreach (var key in nameValueCollection.AllKeys)
            {
                if ((!ignoreEmptyValue) || (!string.IsNullOrEmpty(nameValueCollection[key])))
                    result.Add(key, nameValueCollection[key]);
            }
            return result;
        }


        /// <summary>
        /// Returns null when the key is missing or its text does not parse as a whole Int32. For
        /// example, "42" gives 42, while "4.2" and "abc" give null.
        /// </summary>
        public static int? GetInt32Value(this NameValueCollection nameValueCollection, string key)
        {
            object value = nameValueCollection[key];
            if (value != null)
            {
                int intValue = 0;
                if (int.TryParse(value.ToString(), out intValue))
                {
                    return intValue;
                }
            }
            return null;
        }
    }
}

/*
 * Reads the string value of the first node an XPath selects under a navigator, returning an empty
 * string when nothing matches.
 */
using System.Xml.XPath;

namespace Garlavik.Xml
{
    /// <summary>
    /// 为XPathNavigator对象添加扩展方法
    /// </summary>
    public static class XPathNavigatorExtension
    {
        /// <summary>
        /// 获取当前节点中指定Xpath的非Attribute子节点值
        /// </summary>
        /// <param name="xpath">非Attribute子XPath</param>
        public static string GetChildNodeValue(this XPathNavigator current, string xpath)
        {
            // Only the first match is used.
            var node = current.SelectSingleNode(xpath);
            if (node != null)
                return node.Value;
            return string.Empty;
        }
    }
}

/*
 * Static extension helpers for classifying characters, cleaning text, fuzzy-matching strings,
 * handling sequences and flattening objects into string maps. The only shared state is the static
 * readonly regexes, each built once and never changed afterwards. Several helpers are layered on
 * each other: HasChinese and AllChinese apply IsChinese to each character, and TrueLength strips
 * bracketed text with explanationRegex, then RemovePunctuation, then weights what is left with
 * IsChinese. The remaining helpers are independent and can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Garlavik.Resume.NewParser.Util
{
    /// <summary>
    /// 字符串相关辅助类
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// 包含 Unicode 的 CJK 统一汉字
        /// 区段	    范围	    名称	        备注
        /// 一般区段	U+4E00–U+9FCC	CJK统一汉字
        /// 龺	    U+9FCD	CJK统一汉字首次添加于Unicode 6.0
        /// 扩展A	    U+3400–U+4DB5	CJK统一汉字扩充A
        /// 扩展B	    U+20000–U+215FF	CJK统一汉字扩充B
        /// 扩展C	    U+2A700–U+2B73F	CJK统一汉字扩充C	    始于Unicode 5.2
        /// 扩展D	    U+2B740–U+2B81F	CJK统一汉字扩充D	    始于Unicode 6.0
        /// 兼容区段	U+F900–U+FAFF	CJK兼容汉字
        /// 部首补充	U+2E80–U+2EFF	CJK汉字部首补充	    始于Unicode 3.0
        /// 斿          U+2F00–U+2FDF      康熙字典部首            
        /// 兼容补充	U+2F800–U+2FA1F	CJK兼容汉字补充	    始于Unicode 3.1
        /// </summary>
        private static readonly Regex cjkCharRegex = new Regex(@"\p{IsCJKUnifiedIdeographs}");

        /// <summary>
        /// 剔除两端的标点
        /// </summary>
        private static readonly Regex trimRegex = new Regex(@"
        ^[\s\p{P}-[\p{Ps}]]+
            |
        [\s\p{P}-[\p{Pe}]]+$
        ", RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// 剔除两端的标点
        /// </summary>
        private static readonly Regex trimAllRegex = new Regex(@"
        ^[\s\p{P}]+
            |
        [\s\p{P}]+$
        ", RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// 剔除所有的标点
        /// </summary>
        private static readonly Regex removeRegex = new Regex(@"[\s\p{P}]+");

        /// <summary>
        /// blank
        /// \s[\x0B\f\r\t\n\x20\x85\xA0\u1680\u205F\u3000\x1C\x1D\x1E\x1F\u2028\u2029\u2000-\u2006\u2008-\u200B]
        /// </summary>
        private static readonly Regex blankCharRegex = new Regex(@"\s");

        /// <summary>
        /// The lazy match runs from an opening ASCII or full-width parenthesis to the nearest
        /// closing one of either width, and needs at least one character inside. So "()" is kept,
        /// and "(a(b)c)" loses only "(a(b)", which leaves "c)".
        /// </summary>
        private static readonly Regex explanationRegex = new Regex(@"[(（].+?[)）]", RegexOptions.Compiled);

        /// <summary>
        /// 是否是中文字符
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static bool IsChinese(this char c)
        {
            // The .NET named block IsCJKUnifiedIdeographs is U+4E00–U+9FFF. Characters from
            // extension A or the compatibility ranges therefore give false, and a lone UTF-16 char
            // can never hold a supplementary-plane ideograph.
            return cjkCharRegex.IsMatch(c.ToString());
        }

        /// <summary>
        /// 中文字符判断
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static bool HasChinese(this string s)
        {
            // An empty string gives false, because Any finds no element.
            return s.Any(c => c.IsChinese());
        }

        /// <summary>
        /// 中文字符判断
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static bool AllChinese(this string s)
        {
            // An empty string gives true, because All is vacuously satisfied.
            return s.All(c => c.IsChinese());
        }

        /// <summary>
        /// 剔除两端的标点
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string TrimPunctuation(this string text)
        {
            // Leading runs keep opening brackets (Ps) and trailing runs keep closing brackets
            // (Pe), so "，（备注）。" becomes "（备注）". The alternation lets one Replace clean both ends.
            return trimRegex.Replace(text, "");
        }

        /// <summary>
        /// 剔除两端的标点及空格
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string TrimAllPunctuation(this string text)
        {
            // Unlike TrimPunctuation, brackets are stripped too, so "，（备注）。" becomes "备注". Symbols
            // such as "+" or "$" are category S, not P, and stay.
            return trimAllRegex.Replace(text, "");
        }

        /// <summary>
        /// 剔除所有标点
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string RemovePunctuation(this string text)
        {
            // Whitespace and punctuation are removed anywhere in the string, not only at the ends,
            // for example "张 三，" becomes "张三".
            return removeRegex.Replace(text, "");
        }

        /// <summary>
        /// 判断是否是指定字符
        /// 空格
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static bool IsBlank(this char c)
        {
            return blankCharRegex.IsMatch(c.ToString());
        }

        /// <summary>
        /// 判断是否是指定字符
        /// 标点
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static bool IsPunctuation(this char c)
        {
            return char.IsPunctuation(c);
        }

        /// <summary>
        /// 枚举
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <param name="func"></param>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> func)
        {
            // Runs eagerly: the source is enumerated once, in order, when this is called.
            foreach (var item in source)
                func(item);
        }

        /// <summary>
        /// 枚举
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <param name="func"></param>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T, int> func)
        {
            // The index starts at 0 and goes up by one per item, so the callback gets positions 0,
            // 1, 2 and so on.
            int i = 0;
            foreach (var item in source)
                func(item, i++);
        }

        /// <summary>
        /// 判断字符串是否相互包含
        /// </summary>
        /// <param name="str1"></param>
        /// <param name="str2"></param>
        /// <returns></returns>
        public static bool MutualContains(this string str1, string str2)
        {
            if (string.IsNullOrWhiteSpace(str1) || string.IsNullOrWhiteSpace(str2))
                return false;

            if (str1 == null || str2 == null)
                return false;

            // IndexOf(string) without a StringComparison uses culture-sensitive comparison. "北京大学"
            // and "北京" give true in either argument order.
            return str1.IndexOf(str2) >= 0 || str2.IndexOf(str1) >= 0;//任何一个包含另一个
        }

        /// <summary>
        /// 判断字符串是否相互包含
        /// </summary>
        /// <param name="str1"></param>
        /// <param name="str2"></param>
        /// <returns></returns>
        public static bool MutualContains(this string str1, string str2, StringComparison comp)
        {
            if (string.IsNullOrWhiteSpace(str1) || string.IsNullOrWhiteSpace(str2))
                return false;

            // Same containment test in both directions, but with the caller's comparison, for
            // example OrdinalIgnoreCase to ignore case.
            return str1.IndexOf(str2, comp) >= 0 || str2.IndexOf(str1, comp) >= 0;//任何一个包含另一个
        }

        /// <summary>
        /// 判断字符串是否包含
        /// </summary>
        /// <param name="source"></param>
        /// <param name="toCheck"></param>
        /// <param name="comp"></param>
        /// <returns></returns>
        public static bool Contains(this string source, string toCheck, StringComparison comp)
        {
            // There is no null guard, so a null source fails on the IndexOf call.
            return source.IndexOf(toCheck, comp) >= 0;
        }

        /// <summary>
        /// 返回序列中的最大值
        /// </summary>
        /// <typeparam name="TElement"></typeparam>
        /// <typeparam name="TData"></typeparam>
        /// <param name="source"></param>
        /// <param name="selector"></param>
        /// <returns></returns>
        public static TElement MaxElement<TElement, TData>(this IEnumerable<TElement> source, Func<TElement, TData> selector)
        where TData : IComparable<TData>
        {
            if (source == null) throw new ArgumentNullException("source");
            if (selector == null) throw new ArgumentNullException("selector");

            // The flag is true only until the first element is seen. It forces that element to be
            // taken without comparing against the default maxData.
            bool hasMaxNode = true;
            TElement maxNode = default(TElement);
            TData maxData = default(TData);

            foreach (TElement node in source)
            {
                var temp = selector(node);//当前节点数值	
                // After the first element, only a strictly greater value replaces the current one,
                // so ties keep the earliest element: values 3, 5, 5, 2 return the first 5. An
                // empty source returns default(TElement).
                if (hasMaxNode || temp.CompareTo(maxData) > 0)
                //注意if判断的顺序，hasMaxNode在后面测试会取得反效果，总是会前进到maxMode不为null的那行代码				
                //只有第一次或者前节点数值大于当前已知的最大数值时				
                {
                    hasMaxNode = false;
                    maxData = temp;//当前节点数值视为最大数值				
                    maxNode = node;//当前节点视为拥有最大数值的节点			
                }
            }
            return maxNode;
        }

        /// <summary>
        /// 根据逻辑回归，得到集合中最大概率的元素
        /// </summary>
        /// <typeparam name="TElement"></typeparam>
        /// <param name="source"></param>
        /// <param name="selector"></param>
        /// <param name="str2"></param>
        /// <returns></returns>
        public static TElement MostLikelyElement<TElement>(this IEnumerable<TElement> source, Func<TElement, string> selector, string str2, double rate)
        {
            // Count() enumerates the source once before the query below enumerates it again.
            if (source == null || source.Count() == 0 || String.IsNullOrEmpty(str2))
                return default(TElement);

            int len2 = str2.Length;
            // Intersect is set-based, so inter is the number of distinct characters of the
            // candidate that also occur in str2. The tie-break len1 + len2 − 2·inter prefers the
            // candidate with the fewest unshared characters. For str2 "北京大学", "北京" scores inter 2,
            // while "北京大学院" scores inter 4 with tie-break 1, and wins.
            var row = source.Select(s => new { s = s, str1 = selector(s) })
                .Select(s => new { s = s.s, len1 = s.str1.Length, inter = s.str1.Intersect(str2).Count() })
                .OrderByDescending(s => s.inter).ThenBy(s => s.len1 + len2 - s.inter - s.inter).FirstOrDefault();

            // The ratio divides distinct shared characters by the full length of str2. "北京大学院"
            // against "北京大学" gives 4/4 = 1.0, but str2 "哈哈" can reach at most 1/2 = 0.5.
            if (row != null && (double)row.inter / (double)len2 >= rate)
                return row.s;

            return default(TElement);
        }

        /// <summary>
        /// 将列表补足到index位置，并对该位置的元素赋值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="index"></param>
        /// <param name="setter"></param>
        public static void ElementAssign<T>(this List<T> list, int index, Action<T> setter)
            where T : new()
        {
            // Pads with new T() until the list has index + 1 elements: index 3 on an empty list
            // adds four. A negative index skips padding and the indexer then throws.
            while (index > list.Count() - 1)
                list.Add(new T());

            // For a struct T, the setter receives a copy, so its changes do not reach the list.
            // For a class, it mutates the stored instance.
            setter(list[index]);
        }

        /// <summary>
        /// 找到语句的真实长度 汉字为1 非汉字（但为字符）0.5 标点为0
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static double TrueLength(this string s)
        {
            //括号内的解释内容不算
            s = explanationRegex.Replace(s, "");
            // Bracketed text is removed first, then all punctuation and whitespace. "Java开发（兼职）"
            // becomes "Java开发", which scores 4 × 0.5 + 2 × 1 = 4.0. Digits and Latin letters count
            // 0.5 each.
            return s.RemovePunctuation().Select(c => c.IsChinese() ? 1 : 0.5).Sum();
        }

        /// <summary>
        /// 在list的index位置，插入另一个list
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list1"></param>
        /// <param name="index"></param>
        /// <param name="list2"></param>
        /// <returns></returns>
        public static IEnumerable<T> Merge<T>(this IEnumerable<T> list1, int index, IEnumerable<T> list2, bool deleteOriginalElement)
        {
            // With [a,b,c], index 1 and [x,y], deleteOriginalElement true gives [a,x,y,c] and
            // false gives [a,x,y,b,c]. The result is lazy and enumerates list1 twice. An index
            // past the end appends list2.
            return list1.Take(index).Concat(list2).Concat(list1.Skip(index + (deleteOriginalElement ? 1 : 0)));
        }

        /// <summary>
        /// Flattens two levels of public properties into a dictionary. Each outer property value is
        /// treated as a sequence of items, and each item's public properties become keys of the
        /// form Outer[n]-Inner.
        /// </summary>
        public static Dictionary<string, string> GetFields<T>(T t, bool withValue)
        {
            Dictionary<string, string> fiedls = new Dictionary<string, string>();
            var type = t.GetType();
            var p1s = type.GetProperties();
            foreach (var p1 in p1s)
            {
                var v1 = p1.GetValue(t, null);
                if (v1 == null) continue;

                // A single non-enumerable value is wrapped in a one-item array so it follows the
                // same loop as collections.
                if (!(v1 is System.Collections.IEnumerable))
                    v1 = new object[] { v1 };

                int idx = -1;
                foreach (var v1s in v1 as System.Collections.IEnumerable)
                {
                    // idx counts items within one outer property, restarting at -1 for each
                    // property. It feeds the numbering in the key.
                    idx++;
                    var type2 = v1s.GetType();
                    var p2s = type2.GetProperties();

                    foreach (var p2 in p2s)
                    {
                        var v2 = p2.GetValue(v1s, null);
                        if (v2 == null) continue;
                        var vtype = v2.GetType();

                        var suc = false;
                        // Values are boxed, so GetType gives the runtime type. An int counts as
                        // set only when nonzero, a DateTime only when it is not MinValue, a string
                        // only when it is not blank after Trim, and a string[] only when
                        // non-empty, joined with ", ". Any other type counts as set.
                        if (vtype == 0.GetType())
                        {
                            if ((int)v2 != 0) suc = true;
                        }
                        else if (vtype == DateTime.Now.GetType())
                        {
                            if ((DateTime)v2 != DateTime.MinValue) suc = true;
                        }
                        else if (vtype == "".GetType())
                        {
                            if (((string)v2).Trim() != string.Empty) suc = true;
                        }
                        else if (vtype == typeof(string[]))
                        {
                            if ((v2 as string[]).Length > 0)
                            {
                                v2 = string.Join(", ", v2 as string[]);
                                suc = true;
                            }
                        }
                        else
                        {
                            suc = true;
                        }
                        // The first item gets no number and later items get their 1-based
                        // position: a two-item list property Education with inner property School
                        // yields "Education-School" and "Education2-School".
                        string key = string.Format("{0}{1}-{2}", p1.Name, idx == 0 ? "" : (idx + 1).ToString(), p2.Name);
                        string value = null;
                        // Unset values are stored as null. With withValue false, set values become
                        // "", so null versus "" still tells unset from set.
                        if (suc)
                        {
                            if (withValue)
                                value = v2.ToString();
                            else
                                value = "";
                        }
                        // Dictionary.Add throws ArgumentException if a composed key repeats.
                        fiedls.Add(key, value);
                    }
                }
            }

            return fiedls;
        }
    }
}

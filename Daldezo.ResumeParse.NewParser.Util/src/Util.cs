/*
 * Supplies the string and collection extension helpers that the resume parser uses. They detect
 * CJK ideographs, strip or trim punctuation and whitespace, and test substring and
 * character-overlap matches. They also pad and splice lists, and flatten an object's properties
 * into key/value strings through reflection. TrueLength chains explanationRegex, RemovePunctuation
 * and IsChinese, so an ideograph weighs twice as much as any other character. The regex fields are
 * static readonly, built once when the class is first used, and shared by every call. No other
 * state is kept between calls, so the methods need no call order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Daldezo.ResumeParse.NewParser.Util
{
    public static class Util
    {
        //汉字
        private static readonly Regex cjkCharRegex = new Regex(@"\p{IsCJKUnifiedIdeographs}|\p{IsCJKUnifiedIdeographsExtensionA}");
        //去掉前后的空格、标点
        private static readonly Regex removeRegex = new Regex(@"[\p{P}\p{S}]");
        //去掉首尾的空格、标点
        private static readonly Regex trimRegex = new Regex(@"^[\s\p{P}\p{S}]+|[\s\p{P}\p{S}]+$", RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace);
        //去掉所有空格和标点
        private static readonly Regex trimAllRegex = new Regex(@"
                            \s
                            |
                            \p{Pc}
                            |
                            \p{Pd}
                            |
                            \p{Pe}
                            |
                            \p{Pf}
                            |
                            \p{Pi}
                            |
                            \p{Po}
                            |
                            \p{Ps}
                            |
                            \p{Sk}
                            |
                            \p{Lm}
                        ", RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace);

        //空格
        private static readonly Regex blankCharRegex = new Regex(@"[\t|\n|\f|\r|\u0000-\u0020]");

        /// <summary>
        /// Both bracket/colon classes are starred, so a match can be empty, and the second class
        /// also takes whitespace; TrueLength relies on this regex to drop runs of spaces along with
        /// bracket and colon runs.
        /// </summary>
        private static readonly Regex explanationRegex = new Regex(@"[\:|：|\[|【|\(|（]*[\:|：|\]|】|\)|）|\s]*", RegexOptions.Compiled);

        #region 去除符号
        /// <summary>
        /// 判断是否是汉字
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static bool IsChinese(this char c)
        {
            // The char is tested alone against the CJK Unified Ideographs block and Extension A
            // only. CJK punctuation such as 、 or 【 returns false, and so does each half of a
            // surrogate pair from later extensions.
            return cjkCharRegex.IsMatch(c.ToString() ?? "");
        }

        /// <summary>
        /// 判断字符串中是否有汉字
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static bool HasChinese(this string s)
        {
            // Returns false for an empty string, since Any finds no element.
            return s.Any(c => c.IsChinese());
        }

        /// <summary>
        /// 去除字符串中前后的空格和标点符号
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string RemovePunctuation(this string text)
        {
            // Removes every punctuation (\p{P}) and symbol (\p{S}) character wherever it occurs,
            // not just at the ends; whitespace is kept.
            return removeRegex.Replace(text, "");
        }

        public static string TrimPunctuation(this string text)
        {
            // Only leading and trailing runs of whitespace, punctuation and symbols go, so "【张三】 "
            // becomes "张三" while inner characters stay.
            return trimRegex.Replace(text, "");
        }

        /// <summary>
        /// 去掉字符串中所有的空格和标点符号
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string TrimAllPunctuation(this string text)
        {
            // Unlike removeRegex, trimAllRegex also removes whitespace and modifier letters (Lm),
            // but of the symbol classes it removes only Sk, so math, currency and other symbols
            // such as + or $ survive.
            return trimAllRegex.Replace(text, "");
        }

        /// <summary>
        /// 判断是否是空字符
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static bool IsBlank(this char c)
        {
            // blankCharRegex covers U+0000 to U+0020, which already includes tab, newline, form
            // feed, carriage return and the ordinary space.
            return blankCharRegex.IsMatch(c.ToString());
        }
        #endregion

        #region 判断字符串包含
        /// <summary>
        /// 判断 原字符串是否包含 检测字符串
        /// </summary>
        /// <param name="source"></param>
        /// <param name="toCheck"></param>
        /// <param name="comp"></param>
        /// <returns></returns>
        public static bool Contains(this string source, string toCheck, StringComparison comp)
        {
            // An empty toCheck returns true, because IndexOf finds the empty string at position 0.
            return source.IndexOf(toCheck, comp) >= 0;
        }

        /// <summary>
        /// 两个字符串是否相互包含
        /// </summary>
        /// <param name="str1"></param>
        /// <param name="str2"></param>
        /// <returns></returns>
        public static bool MutualContains(this string str1, string str2)
        {
            // Null on either side counts as no match rather than throwing.
            if (str1 == null || str2 == null)
                return false;
            // This overload uses culture-sensitive IndexOf. An empty string on either side
            // matches, because every string contains the empty string.
            if (str1.IndexOf(str2) >= 0)
                return true;
            return str2.IndexOf(str1) >= 0;
        }

        /// <summary>
        /// 两个字符串是否相互包含
        /// </summary>
        /// <param name="str1"></param>
        /// <param name="str2"></param>
        /// <param name="comp"></param>
        /// <returns></returns>
        public static bool MutualContains(this string str1, string str2, StringComparison comp)
        {
            return str1.IndexOf(str2, comp) >= 0 || str2.IndexOf(str1, comp) >= 0;
        }
        #endregion

        /// <summary>
        /// 找交集最多的元素
        /// </summary>
        /// <typeparam name="TElement"></typeparam>
        /// <param name="source"></param>
        /// <param name="selector"></param>
        /// <param name="str2"></param>
        /// <param name="rate"></param>
        /// <returns></returns>
        public static TElement MostLikelyElement<TElement>(this IEnumerable<TElement> source, Func<TElement, string> selector, string str2, double rate)
        {
            // Null or empty inputs, or an empty str2, return default(TElement): null for reference
            // types, zero or empty for value types.
            if (source == null || source.Count() == 0 || string.IsNullOrEmpty(str2))
            {
                return default(TElement);
            }

            var len2 = str2.Length;

            // inter counts distinct characters of the candidate that also appear in str2, because
            // Intersect works on sets. Candidates are ranked by inter, highest first. Ties go to
            // the smallest len1 + len2 − 2·inter, which is the count of unshared characters, so
            // the shorter candidate wins. For str2 "北京大学", "北京大学" scores inter 4 and key 0, which
            // beats "北京" with inter 2 and key 2.
            var best = source.Select(s => new { s, str1 = selector(s) })
                            .Select(s => new
                            {
                                s = s.s,
                                len1 = s.str1.Length,
                                //相同的字符个数
                                inter = s.str1.Intersect(str2).Count(),
                            })
                            //差别最大 {单个字符串相同单词占比达到了最大，}  >>最相同，交集的数量占比最高
                            //由于有可能查到全是为1的，这种情况下，可以看源字符串的长度，越长越能说明问题，所以追加条件1
                            .OrderByDescending(s => s.inter)
                            .ThenBy(s => s.len1 + len2 - s.inter - s.inter)
                            .FirstOrDefault();

            //必须满足相似度才行
            if (best != null
                && (double)best.inter / len2 >= rate)
            {
                // The winner is returned only when its overlap reaches rate as a share of str2's
                // length. For str2 "北京大学" with rate 0.6, a best of "北京" gives 2/4 = 0.5 and falls
                // through to default.
                return best.s;
            }
            return default(TElement);
        }

        /// <summary>
        /// 保证下标一定有元素
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="index"></param>
        /// <param name="setter"></param>
        public static void ElementAssign<T>(this List<T> list, int index, Action<T> setter)
            where T : new()
        {
            // Pads with new T() until index is a valid position. A list of 1 with index 3 gains
            // three elements and ends with Count 4. A negative index skips the loop, and the
            // indexer then throws.
            while (index > list.Count() - 1)
            {
                list.Add(new T());
            }
            // The setter gets the element itself, so changes stick for reference types; for a
            // struct T it gets a copy, and changes are lost.
            setter(list[index]);
        }

        /// <summary>
        /// 计算真实长度
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static double TrueLength(this string s)
        {
            // Whitespace and bracket/colon runs are stripped first, then all punctuation and
            // symbols. Each remaining ideograph counts 1.0 and any other character 0.5, so "张三 Li"
            // gives 1 + 1 + 0.5 + 0.5 = 3.0.
            return explanationRegex.Replace(s, "").RemovePunctuation()
                    .ToCharArray()
                    .Select(c => c.IsChinese() ? 1.0 : 0.5).Sum();
        }

        /// <summary>
        /// 两个列表合并，以最开始列表为主
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list1"></param>
        /// <param name="index"></param>
        /// <param name="list2"></param>
        /// <param name="deleteOriginalElement"></param>
        /// <returns></returns>
        public static IEnumerable<T> Merge<T>(this IEnumerable<T> list1, int index, IEnumerable<T> list2, bool deleteOriginalElement)
        {
            // Splices list2 in before position index of list1, and with deleteOriginalElement the
            // element at index is dropped. With [a,b,c], index 1 and [x,y], the result is
            // [a,x,y,c], or [a,x,y,b,c] without deletion. The result is lazy and enumerates list1
            // twice.
            return list1.Take(index).Concat(list2).Concat(list1.Skip(index + (deleteOriginalElement ? 1 : 0)));
        }

        /// <summary>
        /// 获取类中的属性和数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="withValue">是否获取数据值</param>
        /// <returns></returns>
        public static Dictionary<string, string> GetFields<T>(T t, bool withValue)
        {
            var dict = new Dictionary<string, string>();

            var properties = t.GetType().GetProperties();

            foreach (var item in properties)
            {
                // A property whose value is null adds no keys at all.
                var list = item.GetValue(t, null);
                if (list != null)
                {
                    // A single object is wrapped in a one-element array, so both cases go through
                    // the same per-item loop.
                    if (!(list is IEnumerable))
                    {
                        list = new object[] { list };
                    }
                    var n = -1;
                    foreach (var unit in (IEnumerable)list)
                    {
                        n++;
                        foreach (var property in unit.GetType().GetProperties())
                        {
                            var value = property.GetValue(unit, null);
                            if (value != null)
                            {
                                var type = value.GetType();
                                var addValue = false;
                                // Types are compared exactly. Zero ints, DateTime.MinValue, blank
                                // strings and empty string arrays mark the value as empty; every
                                // other type counts as having content.
                                if (type == 0.GetType())
                                {
                                    if ((int)value != 0)
                                        addValue = true;
                                }
                                else if (type == DateTime.Now.GetType())
                                {
                                    if ((DateTime)value != DateTime.MinValue)
                                        addValue = true;
                                }
                                else if (type == "".GetType())
                                {
                                    if (((string)value).Trim() != string.Empty)
                                        addValue = true;
                                }
                                else if (type == typeof(string[]))
                                {
                                    if ((value as string[]).Length != 0)
                                    {
                                        // A non-empty string array is joined with "、" into a
                                        // single value.
                                        value = string.Join("、", value as string[]);
                                        addValue = true;
                                    }
                                }
                                else
                                {
                                    addValue = true;
                                }

                                // The first item has no number in its key, and later items are
                                // numbered from 2. Two items of a Works property with a Company
                                // field give "Works.Company" and "Works2.Company".
                                var key = string.Format("{0}{1}.{2}", item.Name, n == 0 ? "" : (n + 1).ToString(), property.Name);
                                var finalValue = default(string);
                                // Empty values still get their key, but the value stays null.
                                // Values with content get their ToString text, or "" when
                                // withValue is false.
                                if (addValue)
                                {
                                    if (withValue)
                                        finalValue = value.ToString();
                                    else
                                        finalValue = "";
                                }

                                // Add throws ArgumentException if the same key is produced twice.
                                dict.Add(key, finalValue);
                            }
                        }
                    }
                }
            }
            return dict;
        }

        /// <summary>
        /// 执行func
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <param name="func"></param>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> func)
        {
            foreach (T item in source)
                func.Invoke(item);
        }

        /// <summary>
        /// 执行func
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <param name="func"></param>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T, int> func)
        {
            // The index starts at 0 and goes up by one after each call, matching the item's
            // position in the enumeration.
            int num = 0;
            foreach (T item in source)
                func.Invoke(item, num++);
        }
    }
}

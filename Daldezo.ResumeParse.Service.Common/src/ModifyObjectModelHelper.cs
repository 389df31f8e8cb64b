/*
 * Edits a JSON string as plain text rather than parsing it. It renames fields first, then prepends
 * new fields with empty-object values, then removes fields, so a deletion sees the names as they
 * are after renaming. Empty or whitespace input returns an empty string.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Daldezo.ResumeParse.Service.Common
{
    public class ModifyObjectModelHelper
    {
        /// <summary>
        /// 获取当前字段属性
        /// </summary>
        /// <param name="oldJsonString">原始json字符串</param>
        /// <param name="changeNameList">修改字段名称 原名字:新名字</param>
        /// <param name="newList">新增字段列表</param>
        /// <param name="delList">删除字段</param>
        public static string GetNewJsonString(string oldJsonString, List<string> changeNameList, List<string> newList, List<string> delList)
        {
            if (string.IsNullOrWhiteSpace(oldJsonString))
                return "";

            string str = oldJsonString;

            //修改名称
            if (changeNameList != null && changeNameList.Count > 0)
            {
                foreach (var changeName in changeNameList)
                {
                    var arr = changeName.Split(':');
                    // Each rename entry must hold exactly one colon, as old:new; otherwise the
                    // whole call throws.
                    if(arr.Length != 2)
                        throw new Exception("修改字段错误");

                    // Every occurrence of "old": is replaced, at any nesting depth.
                    str = str.Replace(string.Format("\"{0}\":", arr[0]), string.Format("\"{0}\":",arr[1]));
                }
            }

            //新增
            if (newList != null && newList.Count > 0)
            {
                foreach (var n in newList)
                {
                    // Inserting at index 1 puts the field right after the opening brace, so later
                    // entries end up before earlier ones; each gets the value {}.
                    str = str.Insert(1, string.Format("\"{0}\":{{}},", n));
                }
            }

            //删除
            if (delList != null && delList.Count > 0)
            {
               
                foreach (var d in delList)
                {
                    // The field name goes into the pattern unescaped. The value must start with [
                    // or {, and the lazy match ends at the first closing ] or }, plus a comma if
                    // one follows.
                    Regex regex = new Regex("\\\"" + d + "\\\":[\\[|\\{](.*?)[\\}|\\]],?", RegexOptions.Compiled);
                    var match = regex.Match(str);
                    // Only the first match for each name is removed.
                    if (match.Success)
                    {
                        str = str.Remove(match.Index, match.Length);
                    }
                }
            }

            return str;
        }
    }
}

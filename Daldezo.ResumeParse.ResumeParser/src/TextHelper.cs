/*
 * Fills properties of an object with phrase contents found by field name, using reflection.
 * SetPropertyValue(Text) checks for empty input and passes the lines to the list overload. That
 * overload gets each property's field name from ReflectHelper, adds an index suffix when asked,
 * looks the value up with GetTextFieldValue(lines, name), and sets only values that are not blank.
 * GetTextFieldValue(Text) builds a name-to-content map in which repeated names get a numbered
 * suffix. GetTextFieldValue(lines) instead matches names ignoring case and keeps the most probable
 * phrase. Lookups that find nothing return an empty string, never null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.Service.Common;

namespace Daldezo.ResumeParse.ResumeParser
{
    public class TextHelper
    {
        /// <summary>
        /// 设置对象的属性值
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="text">Text信息</param>
        /// <param name="index"> 数字代表第几个值，0代表第1个值，1代表第2个，依次类推</param>
        /// <returns></returns>
        public static bool SetPropertyValue(object obj, Text text, int index = 0)
        {
            // Short-circuits to false on null or empty text before any reflection runs.
            return (text != null) && (text.Lines != null) && (text.Lines.Count > 0) &&
                    SetPropertyValue(obj, text.Lines, index);
        }

        /// <summary>
        /// 设置对象的属性值
        /// </summary>
        /// <param name="obj">对象</param>
        /// <param name="lines">行列表</param>
        /// <param name="index"> 数字代表第几个值，0代表第1个值，1代表第2个，依次类推</param>
        /// <returns></returns>
        public static bool SetPropertyValue(object obj, List<Line> lines, int index = 0)
        {
            var result = false;
            // A null obj throws here.
            var type = obj.GetType();
            // GetProperties returns public properties, both static and instance.
            PropertyInfo[] propertyInfos = type.GetProperties();
            foreach (var propertyInfo in propertyInfos)
            {
                var propertyName = ReflectHelper.GetPropertyFieldName(propertyInfo);
                if (!string.IsNullOrWhiteSpace(propertyName))
                {
                    if (index > 0)
                    {
                        // With index 2, a field named "Name" becomes "Name_2"; the list lookup
                        // then needs a phrase whose FieldName is literally "Name_2".
                        propertyName = string.Format("{0}_{1}", propertyName, index.ToString());
                    }
                    var propertyValue = GetTextFieldValue(lines, propertyName);
                    if (!string.IsNullOrWhiteSpace(propertyValue))
                    {
                        result = true;
                        // SetValue assigns a string, so the target property must accept a string.
                        propertyInfo.SetValue(obj, propertyValue, null);
                    }
                }
            }
            // True if at least one property was set; properties with no matching value keep their
            // old values.
            return result;
        }

        /// <summary>
        /// 获取对于属性的值
        /// </summary>
        /// <param name="text"> </param>
        /// <param name="fieldName">属性名称</param>
        /// <returns></returns>
        public static string GetTextFieldValue(Text text, string fieldName)
        {
            // The dictionary is built from the text passed on each call.
            var textFieldValue = new Dictionary<string, string>();
            if ((text != null) && (text.Lines != null) && (text.Lines.Count > 0))
            {
                foreach (var line in text.Lines)
                {
                    if ((line != null) && (line.Phreses != null) && (line.Phreses.Count > 0))
                    {
                        foreach (var phrase in line.Phreses)
                        {
                            // The first phrase with a given name keeps the bare name as its key.
                            if (!textFieldValue.ContainsKey(phrase.FieldName))
                            {
                                textFieldValue.Add(phrase.FieldName, phrase.Content);
                            }
                            else
                            {
                                //字段名称一样的情况下，加上一个出现的次数
                                var count = textFieldValue.Keys.Count(item => item.Contains(phrase.FieldName));
                                // count is the number of keys that contain the name anywhere, so
                                // with "Phone" and "Phone_1" already present, a third "Phone" is
                                // stored as "Phone_2".
                                textFieldValue.Add(string.Format("{0}_{1}", phrase.FieldName, count.ToString()), phrase.Content);
                            }
                        }
                    }
                }
            }
            // A missing field yields an empty string rather than null.
            return textFieldValue.ContainsKey(fieldName) ? textFieldValue[fieldName] : "";
        }

        /// <summary>
        /// 获取对于属性的值
        /// </summary>
        /// <param name="lines">存储内容的行列表</param>
        /// <param name="fieldName">属性名称</param>
        /// <returns></returns>
        public static string GetTextFieldValue(List<Line> lines, string fieldName)
        {
            if (lines == null || lines.Count <= 0)
            {
                return "";
            }
            // Takes the first phrase in each line whose name matches ignoring case; lines without
            // a match are dropped.
            var phraseList = lines.Select(line => line.Phreses.Find(p => p.FieldName.Equals(fieldName, System.StringComparison.OrdinalIgnoreCase))).Where(item => item != null).ToList();
            if (phraseList != null && phraseList.Count > 0)
            {
                // The highest FieldProbability wins, and because OrderByDescending is stable, ties
                // go to the earliest line.
                var matchPhrase = phraseList.OrderByDescending(item => item.FieldProbability).FirstOrDefault();
                if (matchPhrase != null)
                {
                    return matchPhrase.Content;
                }
            }
            return "";
        }
    }
}

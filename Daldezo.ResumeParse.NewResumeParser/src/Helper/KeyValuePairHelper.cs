/*
 * Decides whether two phrases form a key-value pair. One way is a table, built by reflection over
 * AnalyseRawResume, that maps the key's field name to the value's field name. The other applies
 * when the key name contains a looked-up string and a colon, ASCII or full-width, lies between the
 * two phrases on one line. Both tables are built on first access and kept in static fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Daldezo.ResumeParse.Service.Common;
using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.NewResumeParser.ParseException;

namespace Daldezo.ResumeParse.NewResumeParser.Helper
{
    class KeyValuePairHelper
    {
        /// <summary>
        /// Filled on the first read of KeyMatchedFieldDic and reused afterwards.
        /// </summary>
        private static IDictionary<string, List<string>> keyMatchedFieldDic;

        public static IDictionary<string, List<string>> KeyMatchedFieldDic
        {
            get
            {
                if (keyMatchedFieldDic == null)
                {
                    keyMatchedFieldDic = ReflectHelper.GetKeyMatchFields(typeof(AnalyseRawResume));
                }
                return keyMatchedFieldDic;
            }
        }

        private static Dictionary<string, bool> kvpDIC;

        /// <summary>
        /// Maps every key from PhraseLabel.GetAllKeys to whether KeyMatchedFieldDic holds an entry
        /// for it; a repeated key would make Add throw.
        /// </summary>
        private static Dictionary<string, bool> KVPDIC
        {
            get
            {
                if (kvpDIC == null)
                {
                    kvpDIC = new Dictionary<string, bool>();
                    foreach (var key in PhraseLabel.GetAllKeys())
                    {
                        if (KeyMatchedFieldDic.ContainsKey(key))
                        {
                            kvpDIC.Add(key, true);
                        }
                        else kvpDIC.Add(key, false);
                    }
                }
                return kvpDIC;
            }
        }

        public static bool IsKeyValuePair(object key, object value)
        {
            // Both arguments are cast to string, and the value must appear in the key's list of
            // matching fields.
            if (KeyMatchedFieldDic.ContainsKey((string)key) && KeyMatchedFieldDic[(string)key].Contains((string)value))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// text must be a Text, and both indexes refer to positions in its phrase list.
        /// </summary>
        public static bool IsKeyValuePair(int keyIndex, int valueIndex, object text)
        {
            var phrases = ((Text)text).ToPhraseList();
            var keyStr = (string)(phrases[keyIndex].FieldName);

            string valueStr = (string)(phrases[valueIndex].FieldName);

            if (IsKeyValuePair(keyStr, valueStr))
            {
                return true;
            }

            if (keyStr.Contains((string)ResourceStrings.StringLookup.Lookup(542)))
            {

                int keyLineIndex = phrases[keyIndex].LineIndex;
                // Position just past the key text, e.g. a key starting at 4 with content length 3
                // gives 7.
                int keyStartIndex = phrases[keyIndex].StartIndex + (phrases[keyIndex].Content).Length;

                int valueLineIndex = phrases[valueIndex].LineIndex;
                int valueStartIndex = phrases[valueIndex].StartIndex;

                // The colon rule only applies when key and value sit on the same line.
                if (valueLineIndex != keyLineIndex)
                {
                    return false;
                }

                var str = (string)((Text)text).Lines[keyLineIndex].Content;
                var distance = valueStartIndex - keyStartIndex;
                // A value starting before the key ends is treated as a parse error, not as a
                // non-match.
                if (distance < 0)
                {
                    throw new ParserException("Positon wrong");
                }
                // The characters between key and value, e.g. key end 7 and value start 9 give two
                // characters, are searched for a colon.
                var valueSourceStr = (string)str.Substring(keyStartIndex, distance);

                if (valueSourceStr.Contains("：") || valueSourceStr.Contains(":"))
                    return true;

            }
            return false;

        }
    }
}

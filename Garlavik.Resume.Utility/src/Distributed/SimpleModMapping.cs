/*
 * Parses a ';'-separated list of "id::url" entries into a dictionary from core id to URL, then
 * routes an employer id to one of those URLs by taking it modulo (highest configured id + 1).
 * Callers parse once and pass the resulting dictionary to the lookup methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Garlavik.Resume.Utility.Distributed
{
    public class SimpleModMapping
    {
        public static Dictionary<int, string> parseCoreURLMapping(string configuredURLs)
        {
            Dictionary<int, string> rtcoreUrlDict = new Dictionary<int, string>();
            // A trailing ';' leaves an empty item with no "::", so it fails the two-part check
            // below.
            foreach (string configItem in configuredURLs.Split(';'))
            {
                String[] parsedConfigItem = Regex.Split(configItem, "::");
                if (parsedConfigItem.Length != 2)
                {
                    throw new ArgumentException("parameter format error");
                }
                try
                {
                    int core_id = int.Parse(parsedConfigItem[0].Trim());
                    string update_url = parsedConfigItem[1].Trim();
                    if (core_id < 0 || core_id > 100 || string.IsNullOrEmpty(update_url))
                    {
                        throw new ArgumentException("wrong core_id or update_url in config item:" + configItem);
                    }
                    if (rtcoreUrlDict.ContainsKey(core_id))
                    {
                        throw new ArgumentException("duplicate core_id in config item:" + configItem);
                    }
                    rtcoreUrlDict[core_id] = update_url;
                }
                catch
                {
                    // Every exception raised in the try, including the range and duplicate errors
                    // above, is rethrown here with this single message.
                    throw new ArgumentException("wrong core_id in config item:" + configItem);
                }
            }
            if (rtcoreUrlDict.Count == 0)
            {
                throw new ArgumentException("no valid solr urls configured");
            }
            return rtcoreUrlDict;
        }

        public static int mapEmployeridToCoreid(int employer_id, Dictionary<int, string> coreUrlDict)
        {
            if (employer_id < 0 || coreUrlDict == null || coreUrlDict.Count == 0)
            {
                throw new ArgumentException("employer_id 必须大于0;搜索引擎列表不能为空");
            }
            //获取 core未数量
            int coreCount = coreUrlDict.Keys.Max() + 1;

            return employer_id % coreCount;
        }

        public static string getMappedURLByEmployerid(int employer_id, Dictionary<int, string> coreUrlDict)
        {
            int core_id = mapEmployeridToCoreid(employer_id, coreUrlDict);
            // Ids lower than the highest key can be missing, as with 2 in the example above, so a
            // mapped id may have no URL.
            if (!coreUrlDict.ContainsKey(core_id))
            {
                throw new ArgumentException("employer_id 无法映射到搜索引擎列表中的对应项");
            }

            return coreUrlDict[core_id];
        }
    }
}

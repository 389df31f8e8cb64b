/*
 * Converts text to pinyin by looking up each character in a table that the static initializer
 * builds once from SpellTable. The readings are concatenated without separators.
 */
using System.Collections.Generic;
using System.Text;

namespace Daldezo.ResumeParse.PhraseMarker
{
    /// <summary>
    /// 汉字转拼音：每个字取其第一个（作姓氏时的）读音，小写全拼，不带声调
    /// </summary>
    public static class PinyinUtil
    {
        /// <summary>
        /// 字音表：覆盖 PhraseMarkerMaterial/ChineseFamilyNameEx.txt 中的姓氏；“字 拼音”以空格分隔
        /// </summary>
        private const string SpellTable =
            "王 wang 李 li 张 zhang 刘 liu 陈 chen 杨 yang 黄 huang 赵 zhao 吴 wu 周 zhou " +
            "徐 xu 孙 sun 马 ma 朱 zhu 胡 hu 郭 guo 何 he 林 lin 高 gao 罗 luo " +
            "郑 zheng 梁 liang 谢 xie 宋 song 唐 tang 许 xu 邓 deng 韩 han 冯 feng 曹 cao " +
            "彭 peng 曾 zeng 肖 xiao 田 tian 董 dong 潘 pan 袁 yuan 蔡 cai 蒋 jiang 余 yu " +
            "于 yu 杜 du 叶 ye 程 cheng 魏 wei 苏 su 吕 lv 丁 ding 任 ren 卢 lu " +
            "姚 yao 沈 shen 钟 zhong 姜 jiang 崔 cui 谭 tan 陆 lu 范 fan 汪 wang 廖 liao " +
            "石 shi 金 jin 韦 wei 贾 jia 夏 xia 付 fu 方 fang 邹 zou 熊 xiong 白 bai " +
            "孟 meng 秦 qin 邱 qiu 侯 hou 江 jiang 尹 yin 薛 xue 闫 yan 段 duan 雷 lei " +
            "龙 long 黎 li 史 shi 陶 tao 贺 he 毛 mao 郝 hao 顾 gu 龚 gong 邵 shao " +
            "万 wan 覃 qin 武 wu 钱 qian 戴 dai 严 yan 莫 mo 孔 kong 向 xiang 常 chang " +
            "汤 tang 康 kang 易 yi 乔 qiao 赖 lai 文 wen 欧 ou 阳 yang 司 si 上 shang 官 guan";

        /// <summary>
        /// Filled once by LoadSpellTable at class initialization and only read afterwards.
        /// </summary>
        private static readonly Dictionary<char, string> spellDictionary = LoadSpellTable();

        private static Dictionary<char, string> LoadSpellTable()
        {
            var dictionary = new Dictionary<char, string>();
            string[] items = SpellTable.Split(' ');
            // Items alternate between a character and its reading, so the loop steps by 2. The
            // test i + 1 < Length drops a trailing unpaired item, and only the first character of
            // each even item becomes a key.
            for (int i = 0; i + 1 < items.Length; i += 2)
            {
                // Indexer assignment lets a later pair overwrite an earlier one for the same
                // character instead of throwing.
                dictionary[items[i][0]] = items[i + 1];
            }
            return dictionary;
        }

        /// <summary>
        /// 把字符串中的汉字转成拼音并连写，如“欧阳”得“ouyang”；表外的汉字略去，其他字符转小写后保留
        /// </summary>
        public static string ConvertFirstSpell(string text)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;

            var sb = new StringBuilder();
            foreach (char c in text)
            {
                string spell;
                // A table hit appends the reading, so "李A" gives "li" followed by "a", i.e. "lia".
                if (spellDictionary.TryGetValue(c, out spell))
                    sb.Append(spell);
                else if (c < 0x4e00 || c > 0x9fa5)
                    sb.Append(char.ToLowerInvariant(c));
            }
            return sb.ToString();
        }
    }
}

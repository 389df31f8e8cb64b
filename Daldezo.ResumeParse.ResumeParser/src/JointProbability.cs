/*
 * Loads per-field probability tables for tokens and for phrase lengths from a database into static
 * dictionaries, then scores a tokenized phrase against every field. The app setting read in the
 * static constructor picks one of two modes: a flat token table, or a 4D table that keeps four
 * position slots per token. Both tables are stored compressed: each row keeps only the
 * probabilities above the default, plus their field indexes. Every lookup expands a row back into
 * a full per-field vector by starting from a default array and overwriting the stored indexes.
 * GetPhraseProbabilityDic combines the token and length vectors and normalizes the result across
 * fields. AdjustDic changes a frequency through a stored procedure and refreshes that one cached
 * token, so all methods share the same static state, which the static constructor fills before any
 * call runs.
 */
using System;
using System.Configuration;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Daldezo.ResumeParse.Common.FloatingArithmetic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;

namespace Daldezo.ResumeParse.ResumeParser
{
    /// <summary>
    /// 公式：
    /// 这个公式对于一个特定的字段的计算公式
    /// X=(1==矩阵对应值)
    /// P概率
    /// S(i)=P(X1)*P(X2)*...*P(Xn) S(j)=(1-P）（X1)*...*(1-P)(Xn)
    /// C(i)=S(i)/(S(i)+S(j))   C(j)= S(j)/(S(i)+S(j))
    /// 结果值=C(i)*P(i)
    /// </summary>
    public class JointProbability
    {

        #region 静态变量定义区


        //长度区间概率矩阵
        private static Dictionary<int, CompressStruct> LengthProbabilityDic;

        //词概率矩阵
        private static Dictionary<string, CompressStruct> TokenProbabilityDic;
        /// <summary>
        /// Used instead of TokenProbabilityDic when optionalPM is 1. Each token maps to an array of
        /// four rows, indexed by the slot that GetPosisition returns: 0 start, 1 middle, 2 end, 3
        /// single-token phrase.
        /// </summary>
        private static Dictionary<string, CompressStruct[]> TokenProbabilityDic_4D;

        //字段列表及字典
        private static List<string> FieldList;
        //key 为字段更容易查找，value 为字典#
        private static Dictionary<string, int> FieldDic;
        //字段数量
        private static int FieldCount;

        //概率的设置
        //      默认的概率,但由于没有用0概率，所以在1的概率设置上要小一些
        private static double DefaultTokenProbability;
        /// <summary>
        /// Probability given to a field that a known length row does not list. It is also the
        /// threshold at or below which length values are not stored.
        /// </summary>
        private static double DefaultLengthProbability;
        //      未知的词概率
        private static double UnknownTokenProbability;
        /// <summary>
        /// Only seeds UnknownLengthProbabilityArr. That array's listed fields are then overwritten
        /// from the length row chosen by the stored procedure.
        /// </summary>
        private static double UnknownLengthProbability;

        //由于用0概率可能会造成除0异常，所以把0概率的值做为最小的概率
        private static ComplexDouble CD_pointOne;
        /// <summary>
        /// Set in the static constructor and not read by any method here.
        /// </summary>
        private static ComplexDouble CD_zero;
        /// <summary>
        /// Serves as the 1 in 1 - P for the first token of a phrase.
        /// </summary>
        private static ComplexDouble CD_one;

        /// <summary>
        /// Base vectors, one slot per field, all filled during loading. Lookups copy one of them
        /// into a scratch array before overwriting the stored indexes, so the shared arrays
        /// themselves are never modified by a lookup.
        /// </summary>
        private static double[] DefaultTokenProbabilityArr;
        private static double[] DefaultLengthProbabilityArr;
        /// <summary>
        /// Every field gets 0.1 when a token is absent from the table, so an unseen word does not
        /// favour any field.
        /// </summary>
        private static double[] UnknownTokenProbabilityArr;
        /// <summary>
        /// Starts at the unknown-length default for every field; after loading, it holds the length
        /// row for the default length returned by the database.
        /// </summary>
        private static double[] UnknownLengthProbabilityArr;

        //根据最后的矩阵生成
        //	1正相关，积分单词的概率与文本的积分概率成正相关的关系
        //		进行计算时，单词要得出文本中的展现概率在1的概率时，1属于该数据远远大于在其它字段中的概率时==>该单词属于该文本
        //	2负相关，同上，1属于该数据远远小于在其它字段中的概率时==>该单词不属于该文本
        //	3相关性过低,同上，1属于该字段与其它字段差不多，都很低或都的高==>不能判断出该单词应属于哪个文本

        //为了简易区分数据库不在同一台机器上（可能在不同的机器上，可以通过SQL脚本实现数据的自动维护）
        private static string ConnectionStringName;
        //定义出分隔字符！ 把“工作 email 电话 姓名 出生、清华大学 北京航空航天大学 上海海事大学 Sony 2003-01-29 09-07-2009-01 03-09 2005年6月29日等日期进行过滤==特指“，”，";",";"
        private static readonly Regex FilterRegex = new Regex(@"[\-](?![0-9])|[,.;，。；\(\)（）[\]\[\]{}<>《》【】／|_“”%:/-](?![0-9])");

        //对邮箱进行过滤(邮箱内的标点符号不进行过滤)
        private static readonly Regex pregex = new Regex(@"([a-zA-Z0-9_ ])([\[\]{}|_<>%:+])([a-zA-Z0-9_ ])");

        /// <summary>
        /// Matches one punctuation character from the second class when it sits between two
        /// letters, digits, underscores or spaces. The three groups let a replacement keep both
        /// neighbours.
        /// </summary>
        private static readonly Regex sregex = new Regex(@"([a-zA-Z0-9_ ])([\!\@\$\#\^\&\*\=\+\~\`\'\?\,\.\;\，\。\；\、])([a-zA-Z0-9_ ])");
        /// <summary>
        /// Matches runs of the bracket-like and space characters listed in its classes. It also
        /// matches single full-width parentheses, curly quotes and 《 》 marks.
        /// </summary>
        private static readonly Regex FilterRegex_ps = new Regex(@"([2【{[(< 》>)\]})】]+)|([<(\[{【}\])》> +]+)|(2【{\[\(< 》>\)\]}\)】)|(<(\[{【}\])》>)|（|）|”|“|《|》");

        //是否进行过加载
        private static bool InitialFlag;

        // 是否使用4维（按词位置）概率矩阵，1 是，0否
        public static int optionalPM;

        #endregion
        #region 初始化 
        /// <summary>
        /// Runs once before first use of the type. Any database or configuration exception thrown
        /// while loading surfaces as a TypeInitializationException, and the class stays unusable
        /// afterwards.
        /// </summary>
        static JointProbability()
        {
            CD_zero = new ComplexDouble(0);
            CD_one = new ComplexDouble(1);

            // A missing setting yields null, and Convert.ToInt32 turns null into 0, so the flat
            // table is used. A non-numeric value throws here.
            optionalPM = Convert.ToInt32(ConfigurationManager.AppSettings["4D_PointMatrix"]);
            if (optionalPM == 1)
            {
                // In 4D mode this name matches the one AdjustDic hard-codes for its 4D branch.
                ConnectionStringName = "resumeFeatureMySql";
            }
            else
            {
                ConnectionStringName = "resumeFeatureMySql2015-04-10";
            }
            // The flag must be false here so the guard in InitialProbabilitymatrix does not skip
            // the first load. Once it is set, only an explicit reLoadTag of true reloads.
            InitialFlag = false;
            InitialProbabilitymatrix();
            InitialFlag = true;
        }
        #endregion
        #region 初始化矩阵相关方法

        /// <summary>
        /// 初始化概率矩阵
        /// </summary>
        /// <param name="reLoadTag">标志是否要求重加载数据库</param>
        public static void InitialProbabilitymatrix(bool reLoadTag = false)
        {
            // Returns only when a load has already finished and no reload was asked for. Reloading
            // replaces every dictionary and array with new instances.
            if (InitialFlag == true && reLoadTag == false)
            {
                return;
            }
            // The 4D loader builds TokenProbabilityDic_4D and leaves TokenProbabilityDic
            // untouched, so only the dictionary for the active mode is filled.
            if (optionalPM == 1)
            {
                InitialProbabilitymatrix_4D();
                return;
            }
            try
            {

                Database db = DatabaseFactory.CreateDatabase(ConnectionStringName);
                LengthProbabilityDic = new Dictionary<int, CompressStruct>();
                CompressStruct cs = new CompressStruct();

                TokenProbabilityDic = new Dictionary<string, CompressStruct>();
                CompressStruct cTmp = new CompressStruct();

                FieldList = new List<string>();
                FieldDic = new Dictionary<string, int>();
                // Only the column names are needed: they are read through GetName before any Read
                // call. Column 0 holds the word, and the following columns become fields numbered
                // 0, 1, 2 and so on in column order.
                DbCommand dbCommand = db.GetSqlStringCommand("select * from probabilitymatrix1 limit 1");
                int count = 0;
                using (IDataReader reader = db.ExecuteReader(dbCommand))
                {
                    // The field columns follow ListingWord, column 0.
                    for (int i = 1; i < reader.FieldCount; i++)
                    {
                        //生成字段列表及字典
                        string key = reader.GetName(i);
                        // A column named "key" is not a field and is left out of the field list.
                        if (key == "key") continue;
                        FieldList.Add(key);
                        FieldDic.Add(key, count++);
                    }
                }
                // Every per-field array and every later loop is sized by this count.
                FieldCount = FieldList.Count;
                // Values at or below this are dropped when rows are compressed, and it serves as
                // the probability of any unstored field of a known token.
                DefaultTokenProbability = 0.00000001;
                // Lower bound that GetPhraseProbabilityDic applies to the first token's 1 - P
                // factor, so the product of the 1 - P terms never reaches zero or goes negative.
                CD_pointOne = new ComplexDouble(DefaultTokenProbability);
                DefaultLengthProbability = 0.00000001;
                // Deliberately large compared with the stored defaults, so an unseen token weighs
                // the same on every field.
                UnknownTokenProbability = 0.1;
                UnknownLengthProbability = 0.00000001;

                DefaultTokenProbabilityArr = new double[FieldCount];
                DefaultLengthProbabilityArr = new double[FieldCount];
                UnknownTokenProbabilityArr = new double[FieldCount];
                UnknownLengthProbabilityArr = new double[FieldCount];

                for (int i = 0; i < FieldCount; i++)
                {
                    DefaultTokenProbabilityArr[i] = DefaultTokenProbability;
                    DefaultLengthProbabilityArr[i] = DefaultLengthProbability;
                    UnknownTokenProbabilityArr[i] = UnknownTokenProbability;
                    UnknownLengthProbabilityArr[i] = UnknownLengthProbability;
                }
                // Scratch lists reused for every row. ToArray copies them into new arrays, so
                // clearing them for the next row does not affect rows already stored.
                List<int> tmpIndexList = new List<int>();
                List<double> tmpProbabilityList = new List<double>();
                double tmpv = 0;

                //生成词概率矩阵
                dbCommand = db.GetSqlStringCommand("select * from probabilitymatrix1");
                using (IDataReader reader = db.ExecuteReader(dbCommand))
                {
                    while (reader.Read())
                    {
                        tmpIndexList.Clear();
                        tmpProbabilityList.Clear();
                        //只保存大于默认概率的值及其对应的字段下标
                        for (int i = 1; i <= FieldCount; i++)
                        {
                            // Column i holds field i - 1. For example, values 0.5, 1e-9 and 0.2
                            // compress to IndexArrary {0, 2} and ProbabilityArrary {0.5, 0.2}.
                            tmpv = Convert.ToDouble(reader[i]);
                            if (DefaultTokenProbability >= tmpv) continue;
                            tmpProbabilityList.Add(tmpv);
                            tmpIndexList.Add(i - 1);
                        }
                        cTmp.IndexArrary = tmpIndexList.ToArray();
                        cTmp.ProbabilityArrary = tmpProbabilityList.ToArray();
                        // Dictionary.Add throws on a repeated word, which aborts the whole load.
                        TokenProbabilityDic.Add(reader.GetString(0), cTmp);  //生成词概率矩阵
                    }

                }

                dbCommand = db.GetStoredProcCommand("sp_GetNumberByCondition");
                // Length whose row becomes the fallback for phrase lengths that have no row of
                // their own.
                int DefultLength = Convert.ToInt32(db.ExecuteScalar(dbCommand));

                //生成长度概率词典（因为长度概率词典的长度也就6个左右）

                dbCommand = db.GetSqlStringCommand("select * from lengthprobability1");
                using (IDataReader reader = db.ExecuteReader(dbCommand))
                {

                    while (reader.Read())
                    {
                        tmpIndexList.Clear();
                        tmpProbabilityList.Clear();
                        for (int i = 1; i <= FieldCount; i++)
                        {
                            tmpv = Convert.ToDouble(reader[i]);
                            if (DefaultLengthProbability >= tmpv) continue;
                            tmpProbabilityList.Add(tmpv);
                            tmpIndexList.Add(i - 1);
                        }
                        cs.IndexArrary = tmpIndexList.ToArray();
                        cs.ProbabilityArrary = tmpProbabilityList.ToArray();
                        // Column 0 is the phrase length used as the key. A repeated length makes
                        // Add throw.
                        LengthProbabilityDic.Add(Convert.ToInt32(reader[0]), cs);
                    }

                }

                // Throws KeyNotFoundException when the length returned by the stored procedure has
                // no row in lengthprobability1.
                int[] indexArr = LengthProbabilityDic[DefultLength].IndexArrary;
                double[] prArr = LengthProbabilityDic[DefultLength].ProbabilityArrary;
                for (int i = 0; i < LengthProbabilityDic[DefultLength].IndexArrary.Length; i++)
                {
                    // Only the listed fields are replaced; the rest keep UnknownLengthProbability.
                    UnknownLengthProbabilityArr[indexArr[i]] = prArr[i];
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 初始化4概率矩阵
        /// </summary>
        public static void InitialProbabilitymatrix_4D()
        {

            // Holds the current word so it can be used both as the key test and as the key.
            string str = "";
            try
            {

                Database db = DatabaseFactory.CreateDatabase(ConnectionStringName);
                //长度概率矩阵（只跟长度有关系，如果要进一步提升长度的概念，应该要考虑 前后台结合的情况）
                LengthProbabilityDic = new Dictionary<int, CompressStruct>();
                CompressStruct cs = new CompressStruct();

                //词概率矩阵，包含4维（按词在句子中的位置）
                TokenProbabilityDic_4D = new Dictionary<string, CompressStruct[]>();
                CompressStruct cTmp = new CompressStruct();

                FieldList = new List<string>();
                FieldDic = new Dictionary<string, int>();
                // This table has a trailing position column, so field columns run from 1 up to the
                // column before the last.
                DbCommand dbCommand = db.GetSqlStringCommand("select * from probabilitymatrix limit 1");
                int count = 0;
                using (IDataReader reader = db.ExecuteReader(dbCommand))
                {
                    // The field columns lie between ListingWord, column 0, and the position column,
                    // the last.
                    for (int i = 1; i < reader.FieldCount - 1; i++)
                    {
                        //生成字段列表及字典

                        FieldList.Add(reader.GetName(i));
                        FieldDic.Add(reader.GetName(i), count++);
                    }
                }
                FieldCount = FieldList.Count;
                // Thresholds and defaults here are one tenth of those used for the flat table.
                DefaultTokenProbability =0.000000001;
                CD_pointOne = new ComplexDouble(DefaultTokenProbability);
                DefaultLengthProbability =0.000000001;
                UnknownTokenProbability = 0.1;
                UnknownLengthProbability =0.000000001;


                DefaultTokenProbabilityArr = new double[FieldCount];
                DefaultLengthProbabilityArr = new double[FieldCount];
                UnknownTokenProbabilityArr = new double[FieldCount];
                UnknownLengthProbabilityArr = new double[FieldCount];


                for (int i = 0; i < FieldCount; i++)
                {
                    DefaultTokenProbabilityArr[i] = DefaultTokenProbability;
                    DefaultLengthProbabilityArr[i] = DefaultLengthProbability;
                    UnknownTokenProbabilityArr[i] = UnknownTokenProbability;
                    UnknownLengthProbabilityArr[i] = UnknownLengthProbability;
                }
                List<int> tmpIndexList = new List<int>();
                List<double> tmpProbabilityList = new List<double>();
                double tmpv = 0;

                //生成词概率矩阵
                dbCommand = db.GetSqlStringCommand("select * from probabilitymatrix");
                using (IDataReader reader = db.ExecuteReader(dbCommand))
                {
                    //遍历词的概率
                    while (reader.Read())
                    {
                        tmpIndexList.Clear();
                        tmpProbabilityList.Clear();
                        for (int i = 1; i <= FieldCount; i++)
                        {
                            tmpv = Convert.ToDouble(reader[i]);
                            if (DefaultTokenProbability >= tmpv) continue;
                            tmpProbabilityList.Add(tmpv);
                            tmpIndexList.Add(i - 1);
                        }
                        cTmp.IndexArrary = tmpIndexList.ToArray();
                        cTmp.ProbabilityArrary = tmpProbabilityList.ToArray();

                        str = reader.GetString(0);
                        if (!TokenProbabilityDic_4D.ContainsKey(str))
                        {
                            // The first row seen for a word creates its four-slot array. Slots for
                            // which no row is ever read keep their default value.
                            TokenProbabilityDic_4D.Add(str, new CompressStruct[4]);
                        }
                        // The position column follows the last field column, at index FieldCount +
                        // 1. A value outside 0 to 3 throws IndexOutOfRangeException and aborts the
                        // load.
                        TokenProbabilityDic_4D[str][Convert.ToInt32(reader[FieldCount + 1])] = cTmp;  //生成词概率矩阵
                    }
                }
                dbCommand = db.GetStoredProcCommand("sp_getlength");
                // Same role as in the flat loader, but read through a different stored procedure
                // and table.
                int DefultLength = Convert.ToInt32(db.ExecuteScalar(dbCommand));
                //生成长度概率词典（因为长度概率词典的长度也就6个左右）
                dbCommand = db.GetSqlStringCommand("select * from lengthprobability");
                using (IDataReader reader = db.ExecuteReader(dbCommand))
                {

                    while (reader.Read())
                    {
                        tmpIndexList.Clear();
                        tmpProbabilityList.Clear();
                        for (int i = 1; i <= FieldCount; i++)
                        {
                            tmpv = Convert.ToDouble(reader[i]);
                            if (DefaultLengthProbability >= tmpv) continue;
                            tmpProbabilityList.Add(tmpv);
                            tmpIndexList.Add(i - 1);
                        }
                        cs.IndexArrary = tmpIndexList.ToArray();
                        cs.ProbabilityArrary = tmpProbabilityList.ToArray();
                        LengthProbabilityDic.Add(Convert.ToInt32(reader[0]), cs);
                    }
                }
                // Same override as in the flat loader: a missing default length throws here.
                int[] indexArr = LengthProbabilityDic[DefultLength].IndexArrary;
                double[] prArr = LengthProbabilityDic[DefultLength].ProbabilityArrary;
                for (int i = 0; i < LengthProbabilityDic[DefultLength].IndexArrary.Length; i++)
                {
                    UnknownLengthProbabilityArr[indexArr[i]] = prArr[i];
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #endregion

        #region 概率矩阵查询方法区

        /// <summary>
        /// 判断该词是否在概率库中存在
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public static bool ContainToken(string token)
        {
            // Looks only in the dictionary that the current mode loaded.
            if (optionalPM == 1)
            {
                return TokenProbabilityDic_4D.ContainsKey(token);
            }
            else
            {
                return TokenProbabilityDic.ContainsKey(token);
            }
        }

        /// <summary>
        /// 判断该长度内的概率库是否存在
        /// </summary>
        /// <param name="length"></param>
        /// <returns></returns>
        public static bool ContainLength(int length)
        {
            // Length rows are shared by both modes.
            return LengthProbabilityDic.ContainsKey(length);
        }

        /// <summary>
        /// 得到相关的词在文件中属于各个字段的概率
        /// </summary>
        /// <param name="token"></param>
        /// <param name="position"></param>
        /// <returns></returns>

        public static Dictionary<string, double> GetTokenProbabilityDic(string token, int position = 0)
        {
            // Result keys follow FieldList order and hold one entry per field.
            Dictionary<string, double> dic = new Dictionary<string, double>();

            if (optionalPM == 1)
            {
                if (TokenProbabilityDic_4D.ContainsKey(token))
                {
                    double[] TmpTAP = new double[FieldCount];
                    DefaultTokenProbabilityArr.CopyTo(TmpTAP, 0);
                    // When ProbabilityArrary is null, every field keeps the default token
                    // probability.
                    if (TokenProbabilityDic_4D[token][position].ProbabilityArrary != null)
                    {
                        int[] indexArr = TokenProbabilityDic_4D[token][position].IndexArrary;
                        double[] prArr = TokenProbabilityDic_4D[token][position].ProbabilityArrary;
                        for (int i = 0; i < indexArr.Length; i++)
                        {
                            // Example: with three fields and a stored row of {0 → 0.5, 2 → 0.2},
                            // the result is 0.5, 1e-9, 0.2 in 4D mode.
                            TmpTAP[indexArr[i]] = prArr[i];
                        }
                    }
                    for (int i = 0; i < FieldCount; i++)
                    {
                        dic.Add(FieldList[i], TmpTAP[i]);
                    }
                }
                else
                {
                    // An unknown token gets 0.1 for each field, whatever the position.
                    for (int i = 0; i < FieldCount; i++)
                    {
                        dic.Add(FieldList[i], UnknownTokenProbabilityArr[i]);
                    }
                }
            }
            else
            {

                // The position argument is ignored in this mode.
                if (TokenProbabilityDic.ContainsKey(token))
                {
                    double[] TmpTAP = new double[FieldCount];
                    DefaultTokenProbabilityArr.CopyTo(TmpTAP, 0);
                    if (TokenProbabilityDic[token].ProbabilityArrary != null)
                    {
                        int[] indexArr = TokenProbabilityDic[token].IndexArrary;
                        double[] prArr = TokenProbabilityDic[token].ProbabilityArrary;
                        for (int i = 0; i < indexArr.Length; i++)
                        {
                            TmpTAP[indexArr[i]] = prArr[i];
                        }
                    }
                    for (int i = 0; i < FieldCount; i++)
                    {
                        dic.Add(FieldList[i], TmpTAP[i]);
                    }
                }
                else
                {
                    for (int i = 0; i < FieldCount; i++)
                    {
                        dic.Add(FieldList[i], UnknownTokenProbabilityArr[i]);
                    }
                }
            }
            return dic;
        }
        /// <summary>
        /// 得到该长度属于各个字段的概率
        /// </summary>
        /// <param name="length"></param>
        /// <returns></returns>

        public static Dictionary<string, double> GetLengthProbabilityDic(int length)
        {
            Dictionary<string, double> dic = new Dictionary<string, double>();

            // Unlike token rows, length rows are expanded without a null check, so they rely on
            // the loader always assigning both arrays.
            if (LengthProbabilityDic.ContainsKey(length))
            {
                double[] TmpTAP = new double[FieldCount];
                DefaultLengthProbabilityArr.CopyTo(TmpTAP, 0);
                int[] indexArr = LengthProbabilityDic[length].IndexArrary;
                double[] prArr = LengthProbabilityDic[length].ProbabilityArrary;
                for (int i = 0; i < indexArr.Length; i++)
                {
                    TmpTAP[indexArr[i]] = prArr[i];
                }
                for (int i = 0; i < FieldCount; i++)
                {
                    dic.Add(FieldList[i], TmpTAP[i]);
                }
            }
            else
            {
                // A length with no row falls back to the default length's distribution.
                for (int i = 0; i < FieldCount; i++)
                {
                    dic.Add(FieldList[i], UnknownLengthProbabilityArr[i]);
                }
            }
            return dic;
        }

        #endregion

        #region 相关性计算区
        /// <summary>
        /// 判断当前record在整个领域的位置，并且对应出right和left的值
        /// </summary>
        /// <param name="index">当前record的index</param>
        /// <param name="totalCount">tokens 的长度</param>
        /// <returns></returns>
        private static int GetPosisition(int index, int totalCount)
        {
            // Maps a token index to its slot in TokenProbabilityDic_4D. With 5 tokens, indexes 0
            // to 4 map to 0, 1, 1, 1, 2. With 2 tokens they map to 0 and 2. A single token maps to
            // 3.
            int pos = 0;

            // Fewer than two tokens means a one-word phrase, which uses slot 3.
            if (totalCount < 2)
            {
                pos = 3;
            }
            else if (totalCount < 3)
            {
                if (index <= 0)
                {
                    pos = 0;
                }
                else
                {
                    pos = 2;
                }

            }
            else if (index <= 0)
            {
                pos = 0;
            }
            else if (index >= totalCount - 1)
            {
                pos = 2;
            }
            else
            {
                pos = 1;
            }

            return pos;
        }
        /// <summary>
        /// 对sentence 顺序进行概率计算
        /// </summary>
        /// <param name="tokens"></param>
        /// <returns></returns>
        public static Dictionary<string, double> GetPhraseProbabilityDic(string[] tokens)
        {
            // A null or empty input returns 0 for every field instead of dividing by zero below.
            Dictionary<string, double> dic = new Dictionary<string, double>();
            if (tokens == null || tokens.Length == 0)
            {
                for (int i = 0; i < FieldCount; i++)
                {
                    dic.Add(FieldList[i], 0);
                }
                return dic;
            }

            // Scratch arrays: TmpTAP holds the current token's per-field probabilities. CD_TmpTAP
            // accumulates the product of P, and S1 the product of 1 - P. LengthP holds the length
            // vector, and S2 the unnormalized scores.
            double[] TmpTAP = new double[FieldCount];
            ComplexDouble[] CD_TmpTAP = new ComplexDouble[FieldCount];
            ComplexDouble[] S1 = new ComplexDouble[FieldCount];
            double[] LengthP = new double[FieldCount];
            ComplexDouble[] S2 = new ComplexDouble[FieldCount];

            for (int i = 0; i < tokens.Length; i++)
            {
                //计算概率权值
                if (optionalPM == 1)
                {
                    if (TokenProbabilityDic_4D.ContainsKey(tokens[i]))
                    {
                        DefaultTokenProbabilityArr.CopyTo(TmpTAP, 0);
                        // Looks up the slot for this token's place in the phrase, so the same word
                        // can score differently at the start, middle or end.
                        int pos = GetPosisition(i, tokens.Length);
                        int[] indexArr = TokenProbabilityDic_4D[tokens[i]][pos].IndexArrary;
                        double[] prArr = TokenProbabilityDic_4D[tokens[i]][pos].ProbabilityArrary;
                        if (prArr != null)
                        {
                            for (int j = 0; j < indexArr.Length; j++)
                            {
                                TmpTAP[indexArr[j]] = prArr[j];
                            }
                        }
                    }
                    else
                    {
                        // An unseen token contributes 0.1 to every field, which scales all fields'
                        // P products by the same factor.
                        UnknownTokenProbabilityArr.CopyTo(TmpTAP, 0);
                    }
                }
                else
                {
                    if (TokenProbabilityDic.ContainsKey(tokens[i]))
                    {
                        DefaultTokenProbabilityArr.CopyTo(TmpTAP, 0);
                        int[] indexArr = TokenProbabilityDic[tokens[i]].IndexArrary;
                        double[] prArr = TokenProbabilityDic[tokens[i]].ProbabilityArrary;
                        if (prArr != null)
                        {
                            for (int j = 0; j < indexArr.Length; j++)
                            {
                                TmpTAP[indexArr[j]] = prArr[j];
                            }
                        }
                    }
                    else
                    {
                        UnknownTokenProbabilityArr.CopyTo(TmpTAP, 0);
                    }
                }
                // The first token initializes both products; the later tokens multiply into them.
                if (i == 0)
                    for (int j = 0; j < FieldCount; j++)
                    {
                        CD_TmpTAP[j] = new ComplexDouble(TmpTAP[j]);
                        ComplexDouble tmp1 = CD_one - CD_TmpTAP[j];
                        // If P is 1 or more, 1 - P would be zero or negative. The factor is raised
                        // to CD_pointOne so the later sum P + (1 - P) stays positive.
                        S1[j] = tmp1 > CD_pointOne ? tmp1 : CD_pointOne;
                    }
                else
                    for (int j = 0; j < FieldCount; j++)
                    {
                        CD_TmpTAP[j] = TmpTAP[j] * CD_TmpTAP[j];

                        // Same guard for later tokens: a probability of 1 or more contributes
                        // DefaultTokenProbability instead of a non-positive factor.
                        double tmp1 = TmpTAP[j] < 1 ? 1 - TmpTAP[j] : DefaultTokenProbability;
                        S1[j] = tmp1 * S1[j];
                    }
            }
            //（3）处理长度概率

            //因为长度不同，所以一次只要进行一次计算即可
            if (LengthProbabilityDic.ContainsKey(tokens.Length))
            {
                DefaultLengthProbabilityArr.CopyTo(LengthP, 0);
                int[] indexArr = LengthProbabilityDic[tokens.Length].IndexArrary;
                double[] prArr = LengthProbabilityDic[tokens.Length].ProbabilityArrary;

                for (int i = 0; i < indexArr.Length; i++)
                {
                    LengthP[indexArr[i]] = prArr[i];
                }
            }
            else
            {
                UnknownLengthProbabilityArr.CopyTo(LengthP, 0);
            }
            ComplexDouble SUM = new ComplexDouble(0);
            for (int i = 0; i < FieldCount; i++)
            {
                // Score = length probability × ΠP / (ΠP + Π(1 - P)). Example with two fields, one
                // token with P = 0.6 and 0.2, and length probability 0.5 for each: 0.5 × 0.6 / 1.0
                // = 0.3 and 0.5 × 0.2 / 1.0 = 0.1.
                ComplexDouble tmp = LengthP[i] * CD_TmpTAP[i] / (CD_TmpTAP[i] + S1[i]);
                // Keeps each term's Power from going below -1022.
                tmp.Power = tmp.Power < -1022 ? -1022 : tmp.Power;
                SUM += tmp;
                S2[i] = tmp;
            }

            // When the sum equals ComplexDouble.Default, every field receives Default converted to
            // double rather than being divided.
            if (SUM == ComplexDouble.Default)
                for (int i = 0; i < FieldCount; i++)
                {
                    dic.Add(FieldList[i], ComplexDouble.Default.ToDouble());
                }
            else
                for (int i = 0; i < FieldCount; i++)
                {
                    // Normalizes across fields: continuing the example, 0.3 / 0.4 = 0.75 and 0.1 /
                    // 0.4 = 0.25, so the results add to 1.
                    dic.Add(FieldList[i], (S2[i] / SUM).ToDouble());
                }


            return dic;
        }

        /// <summary>
        /// 修改某词在某字段的频率，并重新读取该词的概率
        /// </summary>
        /// <param name="token">词</param>
        /// <param name="fieldName">修改字段</param>
        /// <param name="frequency">出现频率</param>
        /// <param name="pos">词在句子中的位置</param>
        /// <returns></returns>
        public static bool AdjustDic(string token, string fieldName, int frequency, int pos = 0)
        {
            if (optionalPM == 1)
            {
                // Uses a fixed connection name, which is the same one the static constructor picks
                // in 4D mode.
                Database db = DatabaseFactory.CreateDatabase("resumeFeatureMySql");
                DbCommand dbCommand = db.GetStoredProcCommand("sp_AdjustProbabilityMatrix_4D");
                db.AddInParameter(dbCommand, "@ListingWord", DbType.String, token);
                db.AddInParameter(dbCommand, "@fieldName", DbType.String, fieldName);
                db.AddInParameter(dbCommand, "@frequency", DbType.Int32, frequency);
                db.AddInParameter(dbCommand, "@pos", DbType.Int32, pos);
                // The procedure reports through @i whether it changed anything. A value of 0
                // returns false and leaves the cache untouched.
                db.AddOutParameter(dbCommand, "@i", DbType.Int32, 100);
                db.ExecuteNonQuery(dbCommand);
                //如果没有更改则直接返回
                if (Convert.ToInt32(db.GetParameterValue(dbCommand, "@i")) == 0)
                {
                    return false;
                }

                // Reads back only the one row for this word and position, so the other three slots
                // stay as cached.
                dbCommand = db.GetSqlStringCommand("select * from probabilitymatrix where ListingWord=@ListingWord and position = @pos");
                db.AddInParameter(dbCommand, "@ListingWord", DbType.String, token);
                db.AddInParameter(dbCommand, "@pos", DbType.Int32, pos);
                using (IDataReader reader = db.ExecuteReader(dbCommand))
                {
                    List<double> tmpList = new List<double>();
                    List<int> tmpintList = new List<int>();
                    // A word that is not already cached is not added. The database may still hold
                    // the change, and the method returns false.
                    if (!reader.Read() || !TokenProbabilityDic_4D.ContainsKey(token))
                    {
                        return false;
                    }
                    double tmp;
                    for (int j = 1; j <= FieldCount; j++)
                    {
                        //用于存概率，和对应的下标
                        tmp = Convert.ToDouble(reader[j]);
                        if (DefaultTokenProbability < tmp)
                        {
                            tmpList.Add(tmp);
                            tmpintList.Add(j - 1);
                        }
                    }
                    // Writes the new row in place into the word's slot. A pos outside 0 to 3
                    // throws here.
                    TokenProbabilityDic_4D[token][pos].IndexArrary = tmpintList.ToArray();
                    TokenProbabilityDic_4D[token][pos].ProbabilityArrary = tmpList.ToArray();
                }
                return true;
            }
            else
            {
                Database db = DatabaseFactory.CreateDatabase(ConnectionStringName);
                DbCommand dbCommand = db.GetStoredProcCommand("sp_AdjustProbabilityMatrix");
                // Allows the procedure up to 3600 seconds to run.
                dbCommand.CommandTimeout = 3600;
                db.AddInParameter(dbCommand, "@ListingWord", DbType.String, token);
                db.AddInParameter(dbCommand, "@fieldName", DbType.String, fieldName);
                db.AddInParameter(dbCommand, "@frequency", DbType.Int32, frequency);
                db.AddOutParameter(dbCommand, "@i", DbType.Int32, 100);
                db.ExecuteNonQuery(dbCommand);
                //如果没有更改则直接返回
                if (Convert.ToInt32(db.GetParameterValue(dbCommand, "@i")) == 0)
                {
                    return false;
                }

                dbCommand = db.GetSqlStringCommand("select * from probabilitymatrix1 where ListingWord=@ListingWord");
                db.AddInParameter(dbCommand, "@ListingWord", DbType.String, token);
                dbCommand.CommandTimeout = 3600;
                using (IDataReader reader = db.ExecuteReader(dbCommand))
                {
                    List<double> tmpList = new List<double>();
                    List<int> tmpintList = new List<int>();
                    if (!reader.Read() || !TokenProbabilityDic.ContainsKey(token))
                    {
                        return false;
                    }
                    double tmp;
                    for (int j = 1; j <= FieldCount; j++)
                    {
                        //用于存概率，和对应的下标
                        tmp = Convert.ToDouble(reader[j]);
                        if (DefaultTokenProbability < tmp)
                        {
                            tmpList.Add(tmp);
                            tmpintList.Add(j - 1);
                        }
                    }
                    CompressStruct cs = new CompressStruct();
                    cs.IndexArrary = tmpintList.ToArray();
                    cs.ProbabilityArrary = tmpList.ToArray();
                    // The entry is removed and added again with a newly built value instead of
                    // being edited in place.
                    TokenProbabilityDic.Remove(token);
                    TokenProbabilityDic.Add(token, cs);
                }
                return true;
            }
        }

        #endregion

    }
}

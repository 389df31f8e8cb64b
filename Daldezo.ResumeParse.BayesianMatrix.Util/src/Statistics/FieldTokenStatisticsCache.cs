/*
 * A process-wide cache of token-per-field counts, per-field token totals and per-field zero-count
 * token numbers, all loaded from the database. It also collects new token counts for write-back.
 * LoadCache first fills allFieldDic and the static statisticsCacheForRead (token to an array of
 * counts indexed by field id), then the sum and zero-count dictionaries. Each getter calls
 * LoadCache when its own data is empty. New counts accumulate in statisticsCache and are written
 * by Flush, which AddFieldTokenCount triggers once one field holds Max_CacheCount distinct tokens.
 * Flush leaves the loaded read data in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Daldezo.ResumeParse.BayesianMatrix.Dal;

namespace Daldezo.ResumeParse.BayesianMatrix.Util.Statistics
{
	/// <summary>
	/// 统计数据缓存
	/// </summary>
	public sealed class FieldTokenStatisticsCache
	{
		/// <summary>
		/// One lock guards both singleton creation and AddFieldTokenCount.
		/// </summary>
		private static object obj = new object();
		private static FieldTokenStatisticsCache _instance = null;
		
		/// <summary>
		/// 最大统计缓存数量
		/// </summary>
		private static int Max_CacheCount = 100000;

		/// <summary>
		/// Field => Dictionary(Token, Count) 用于写数据库缓存
		/// </summary>
		private Dictionary<string, Dictionary<string, int>> statisticsCache;

		/// <summary>
		/// 只读取一次数据库，长期保存此变量，用以下一步查询。
		/// Token => Array[FieldId] = Count
		/// </summary>
		private static IDictionary<string, int[]> statisticsCacheForRead;

		/// <summary>
		/// 全部字段Field => FieldId
		/// </summary>
		private Dictionary<string, int> allFieldDic;

		/// <summary>
		/// 字段Token总和数量
		/// </summary>
		private IDictionary<string, long> Dic_FieldTokenSum;

		/// <summary>
		/// 字段数量为0的token数量
		/// </summary>
		private IDictionary<string, int> Dic_FieldTokenZeroValueCountDic;

		/// <summary>
		/// allFieldDic and statisticsCacheForRead are not created here; they stay null until
		/// LoadCache runs.
		/// </summary>
		private FieldTokenStatisticsCache()
		{
			this.statisticsCache = new Dictionary<string, Dictionary<string, int>>();
			this.Dic_FieldTokenSum = new Dictionary<string, long>();			
			this.Dic_FieldTokenZeroValueCountDic = new Dictionary<string, int>();
		}

		/// <summary>
		/// 获取FieldTokenStatisticsCache单例
		/// </summary>
		public static FieldTokenStatisticsCache Instance
		{
			get
			{
				lock (obj)
				{
					if (FieldTokenStatisticsCache._instance == null)
					{
						FieldTokenStatisticsCache._instance = new FieldTokenStatisticsCache();
					}
				}
				return FieldTokenStatisticsCache._instance;
			}
		}

		/// <summary>
		/// 加载统计缓存
		/// </summary>
		private void LoadCache()
		{
			// allFieldDic and the token arrays are loaded before the per-field sums.
			InitializeStatisticsDic();
			InitializeFieldTokenSumDic();
		}

		/// <summary>
		/// 初始化统计字典
		/// </summary>
		private void InitializeStatisticsDic()
		{
			// allFieldDic maps a field name to the index used in every token's count array. Its
			// key list is passed to the DAL load of all token statistics.
			this.allFieldDic = TokenFieldPosteriorProbabilityDal.GetAllField();
			FieldTokenStatisticsCache.statisticsCacheForRead = 
				FieldTokenStatisticsDal.GetAllFieldTokenStatisticsDic(this.allFieldDic.Keys.ToList<string>());
		}

		/// <summary>
		/// 初始化TokenSum字典
		/// </summary>
		private void InitializeFieldTokenSumDic()
		{
			// Iterates Dal.StatisticsFields.Fields rather than allFieldDic, so the sum and
			// zero-count getters know only those fields.
			foreach (var field in Dal.StatisticsFields.Fields)
			{
				long allFieldTokenCount = FieldTokenStatisticsDal.GetFieldTokenSum(field);
				// A negative total aborts the load with ArgumentOutOfRangeException, and so does a
				// negative zero-count number below.
				if (allFieldTokenCount < 0)
				{
					throw new ArgumentOutOfRangeException();
				}
				this.Dic_FieldTokenSum.Add(field, allFieldTokenCount);

				int allFieldZeroTokenCount = FieldTokenStatisticsDal.GetFieldTokenZeroTokenCount(field);
				if (allFieldZeroTokenCount < 0)
				{
					throw new ArgumentOutOfRangeException();
				}
				this.Dic_FieldTokenZeroValueCountDic.Add(field, allFieldZeroTokenCount);
			}
		}

		/// <summary>
		/// 获取字段统计数量
		/// </summary>
		/// <param name="field"></param>
		/// <returns></returns>
		public long GetFieldTokenSum(string field)
		{
			if (this.Dic_FieldTokenSum.Keys.Count == 0)
			{
				LoadCache();
			}

			if (!this.Dic_FieldTokenSum.ContainsKey(field))
			{
				// An unknown field throws instead of returning 0.
				throw new ArgumentOutOfRangeException();
			}

			return this.Dic_FieldTokenSum[field];
		}

		/// <summary>
		/// 获取字段统计数量为0的Token样本数量
		/// </summary>
		/// <param name="field"></param>
		/// <returns></returns>
		public int GetFieldTokenZeroTokenCount(string field)
		{
			if (this.Dic_FieldTokenZeroValueCountDic.Keys.Count == 0)
			{
				LoadCache();
			}

			if (!this.Dic_FieldTokenZeroValueCountDic.ContainsKey(field))
			{
				throw new ArgumentOutOfRangeException();
			}

			return this.Dic_FieldTokenZeroValueCountDic[field];
		}

		/// <summary>
		/// 获取token,field的统计数据
		/// </summary>
		/// <param name="fieldname"></param>
		/// <param name="token"></param>
		/// <returns></returns>
		public int GetFieldTokenCount(string fieldname, string token)
		{
			if (statisticsCacheForRead == null || statisticsCacheForRead.Keys.Count == 0)
			{
				LoadCache();
			}

			// A token never seen throws rather than returning 0, so callers must handle unknown
			// tokens themselves.
			if (!statisticsCacheForRead.ContainsKey(token))
			{
				throw new ArgumentOutOfRangeException();
			}
			var countArray = FieldTokenStatisticsCache.statisticsCacheForRead[token];
			// The field name selects an index into the token's array. For example, if "x" has id 2
			// and the token's array is [4,0,7], the result is 7. An unknown field name throws
			// KeyNotFoundException.
			return countArray[this.allFieldDic[fieldname]];
		}

		/// <summary>
		/// 添加FIELDTOKEN统计数据
		/// </summary>
		/// <param name="token"></param>
		/// <param name="field"></param>
		/// <param name="count"></param>
		public void AddFieldTokenCount(string token, string field, int count)
		{
			// Concurrent adds serialize on the same lock as Instance.
			lock (obj)
			{
				Dictionary<string, int> dic = null;
				if (!this.statisticsCache.ContainsKey(field))
				{
					dic = new Dictionary<string, int>();
					this.statisticsCache.Add(field, dic);
				}

				// Always succeeds, because the map was created just above if it was missing.
				if (this.statisticsCache.TryGetValue(field, out dic))
				{									
					if (dic.ContainsKey(token))
					{
						dic[token] += count;
					}
					else
					{
						dic.Add(token, count);
					}									
				}
				else
				{
					throw new ArgumentNullException("get cache dic failed");
				}

				// The threshold counts distinct tokens in this field's pending map. Reaching it
				// writes every field's pending counts.
				if (dic.Keys.Count >= Max_CacheCount)
				{
					Flush();
				}
			}
		}
		
		/// <summary>
		/// 将统计缓存写入数据库
		/// </summary>
		public void Flush()
		{
			Dictionary<string, int> item = null;
			foreach (var field in this.statisticsCache.Keys)
			{
				if (this.statisticsCache.ContainsKey(field))
				{
					item = this.statisticsCache[field];
					foreach (string token in item.Keys)
					{
						// Each pending (token, field, increment) becomes one DAL call.
						FieldTokenStatisticsDal.AddTokenCount(token, field, item[token]);
					}
				}
			}

			// Only the pending counts are cleared. The loaded read data is kept, so reads keep
			// returning the values loaded earlier.
			this.statisticsCache = new Dictionary<string, Dictionary<string, int>>();
		}

		/// <summary>
		/// 清除统计数据
		/// </summary>
		public void Clear()
		{
			// Drops pending counts without writing them.
			this.statisticsCache = new Dictionary<string, Dictionary<string, int>>();
		}

		/// <summary>
		/// 获取Token Count字典
		/// </summary>
		/// <returns></returns>
		public Dictionary<string, int> GetTokenCountDic()
		{
			if (statisticsCacheForRead == null || statisticsCacheForRead.Count == 0)
			{
				LoadCache();
			}

			Dictionary<string, int> tokenCountDic = new Dictionary<string, int>();
			foreach (string token in FieldTokenStatisticsCache.statisticsCacheForRead.Keys)
			{
				// A token's total over all fields, e.g. [4,0,7] gives 11.
				int tokenCount = FieldTokenStatisticsCache.statisticsCacheForRead[token].Sum();
				tokenCountDic.Add(token, tokenCount);
			}

			return tokenCountDic;
		}
	}
}

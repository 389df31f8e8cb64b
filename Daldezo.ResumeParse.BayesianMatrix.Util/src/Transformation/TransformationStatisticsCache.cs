/*
 * A process-wide cache of counts of transitions from one field to another. New counts go into
 * statisticsDic, keyed by toField and then fromField, and are written by Flush. Reads use
 * loadedDic, a separate copy loaded from the database on first read. Flush clears both, so the
 * next read reloads totals that include the flushed counts. AddTransformationCount triggers Flush
 * when one toField collects Max_CacheCount distinct fromFields.
 */
using System;
using System.Collections.Generic;
using Daldezo.ResumeParse.BayesianMatrix.Dal;

namespace Daldezo.ResumeParse.BayesianMatrix.Util.Transformation
{
	/// <summary>
	/// 转移统计缓存
	/// </summary>
	public sealed class TransformationStatisticsCache
	{
		/// <summary>
		/// One lock guards singleton creation and AddTransformationCount, including the Flush that
		/// AddTransformationCount can trigger.
		/// </summary>
		private static object obj = new object();
		private static TransformationStatisticsCache _instance = null;
		/// <summary>
		/// 最大统计缓存数量
		/// </summary>
		private static int Max_CacheCount = 500;

		/// <summary>
		/// toField => Dictionary(fromField, count)
		/// </summary>
		private Dictionary<string, Dictionary<string, int>> statisticsDic;

		/// <summary>
		/// toField => Dictionary(fromField, count)，从数据库加载的统计
		/// </summary>
		private Dictionary<string, Dictionary<string, int>> loadedDic;

		/// <summary>
		/// loadedDic stays null until the first read.
		/// </summary>
		private TransformationStatisticsCache()
		{
			this.statisticsDic = new Dictionary<string, Dictionary<string, int>>();
		}

		public static TransformationStatisticsCache Instance 
		{
			get
			{
				lock (obj)
				{
					if (TransformationStatisticsCache._instance == null)
					{
						TransformationStatisticsCache._instance
							= new TransformationStatisticsCache();
					}
				}

				return TransformationStatisticsCache._instance;
			}
		}

		/// <summary>
		/// 添加转移计数缓存
		/// </summary>
		/// <param name="fromField"></param>
		/// <param name="toField"></param>
		/// <param name="count"></param>
		public void AddTransformationCount(string fromField, string toField, int count)
		{
			lock (obj)
			{
				Dictionary<string, int> dic = null;
				if (!this.statisticsDic.ContainsKey(toField))
				{
					dic = new Dictionary<string, int>();
					this.statisticsDic.Add(toField, dic);
				}

				if (this.statisticsDic.TryGetValue(toField, out dic))
				{									
					if (dic.ContainsKey(fromField))
					{						
						// Counts for the same pair accumulate, e.g. adding 1 three times for
						// ("a","b") leaves 3 pending.
						dic[fromField] += count;
					}
					else
					{
						dic.Add(fromField, count);
					}									
				}
				else
				{
					throw new ArgumentNullException("get cache dic failed");
				}
				
				// The threshold counts distinct fromFields under this toField, not summed counts.
				// Reaching it writes pending data for every toField.
				if (dic.Keys.Count >= Max_CacheCount)
				{
					Flush();
				}
			}
		}

		/// <summary>
		/// 将缓存数据写入数据库
		/// </summary>
		public void Flush()
		{
			Dictionary<string, int> item = null;
			foreach (string toField in this.statisticsDic.Keys)
			{
				if (this.statisticsDic.ContainsKey(toField))
				{
					item = this.statisticsDic[toField];
					foreach(string fromField in item.Keys)
					{
						// One DAL call per pending (fromField, toField, increment).
						TransformationStatisticsDal.AddTransformationCount(fromField, toField, item[fromField]);
					}
				}
			}

			// Pending counts are dropped once written.
			this.statisticsDic = new Dictionary<string, Dictionary<string, int>>();
			// Dropping loadedDic forces the next read to reload totals that include the flushed
			// counts.
			this.loadedDic = null;
		}

		/// <summary>
		/// 加载统计数据
		/// </summary>
		public void LoadStatistics()
		{			
			this.loadedDic = TransformationStatisticsDal.GetTransformationStatistics();
		}

		/// <summary>
		/// 获取转移计数
		/// </summary>
		/// <param name="fromField"></param>
		/// <param name="toField"></param>
		/// <returns></returns>
		public int GetFieldTransferCount(string fromField, string toField)
		{
			// Reads come from the loaded statistics, which are reloaded after each flush, so
			// pending increments appear once flushed.
			if (this.loadedDic == null || this.loadedDic.Keys.Count == 0)
			{
				LoadStatistics();
			}
			// A missing toField or fromField throws KeyNotFoundException.
			return this.loadedDic[toField][fromField];
		}

		public IEnumerable<string> GetAllFields()
		{
			if (this.loadedDic == null || this.loadedDic.Keys.Count == 0)
			{
				LoadStatistics();
			}
			// Returns the key collection of the loaded toFields. Flush and LoadStatistics replace
			// loadedDic instead of changing it, so a collection returned earlier keeps showing the
			// older data.
			return this.loadedDic.Keys;
		}
	}
}

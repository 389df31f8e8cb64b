/*
 * A process-wide cache of how often each text length occurs per field, with a per-field average
 * length derived from those counts. Reads use statisticsDic, which is filled from
 * Dal.FieldLengthStatisticsDal on first use for every name in Dal.StatisticsFields.Fields. New
 * counts collect separately in pendingDic and reach the database only through Flush. Flush then
 * empties all three dictionaries, so the next read reloads the stored totals and recomputes the
 * averages. AddFieldLengthCount calls Flush itself once one field's pending map holds
 * Max_CacheCount distinct lengths.
 */
using System;
using System.Collections.Generic;
using Daldezo.ResumeParse.Common.FloatingArithmetic;

namespace Daldezo.ResumeParse.BayesianMatrix.Util.Statistics
{
	/// <summary>
	/// 字段长度统计缓存
	/// </summary>
	public sealed class FieldLengthStatisticsCache
	{
		/// <summary>
		/// One lock serves both singleton creation and AddFieldLengthCount, including the Flush
		/// that AddFieldLengthCount can trigger.
		/// </summary>
		private static object obj = new object();
		private static FieldLengthStatisticsCache _instance = null;

		/// <summary>
		/// Field => (Length, Count)
		/// </summary>
		private Dictionary<string, Dictionary<int, int>> statisticsDic;

		/// <summary>
		/// Field => (Length, Count) 待写入数据库的增量
		/// </summary>
		private Dictionary<string, Dictionary<int, int>> pendingDic;

		/// <summary>
		/// Field => Field平均长度
		/// </summary>
		private Dictionary<string, ComplexDouble> fieldAverageLengthDic;

		/// <summary>
		/// 最大统计缓存数量
		/// </summary>
        private static int Max_CacheCount = 2000;

		/// <summary>
		/// Private, so instances come only from Instance. An empty dictionary means "not loaded
		/// yet" to every reader below.
		/// </summary>
		private FieldLengthStatisticsCache()
		{
			this.statisticsDic = new Dictionary<string, Dictionary<int, int>>();
			this.pendingDic = new Dictionary<string, Dictionary<int, int>>();
			this.fieldAverageLengthDic = new Dictionary<string, ComplexDouble>();
		}

		/// <summary>
		/// 获取FieldLengthStatisticsCache单例
		/// </summary>
		public static FieldLengthStatisticsCache Instance
		{
			get
			{
				// Creation happens under the lock, so threads that arrive first at the same moment
				// still share one instance.
				lock (obj)
				{
					if (FieldLengthStatisticsCache._instance == null)
					{
						FieldLengthStatisticsCache._instance = new FieldLengthStatisticsCache();
					}
				}
				return FieldLengthStatisticsCache._instance;
			}
		}

		/// <summary>
		/// 加载统计字典
		/// </summary>
		private void LoadStatisticsDic()
		{
			// A fresh dictionary is built, so the loaded fields are exactly those listed in
			// Dal.StatisticsFields.Fields.
			this.statisticsDic = new Dictionary<string, Dictionary<int, int>>();
			// A maximum stored length of zero or less counts as an empty table, and the
			// ArgumentException reaches whichever reader triggered the load.
			if (Dal.FieldLengthStatisticsDal.GetMaxLength() <= 0)
			{
				throw new ArgumentException("no data in db");
			}
			
			foreach (var field in Dal.StatisticsFields.Fields)
			{				
				// Each field's length-to-count map comes from one DAL call. Add throws if Fields
				// lists the same name twice.
				Dictionary<int, int> dic = Dal.FieldLengthStatisticsDal.GetFieldLengthCountDic(field);
				this.statisticsDic.Add(field, dic);
			}			
		}

		/// <summary>
		/// 计算平均长度
		/// </summary>
		private void CaculateAverageLength()
		{
			// Unflushed additions are kept in pendingDic, so averages cover only stored counts.
			if (this.statisticsDic.Keys.Count == 0)
			{
				LoadStatisticsDic();
			}

			// The average is the count-weighted mean of the lengths. For example, {2:3, 5:1} gives
			// (2*3 + 5*1) / (3 + 1) = 11 / 4 = 2.75.
			foreach (string field in this.statisticsDic.Keys)
			{
				var dic = this.statisticsDic[field];
				long sum = 0;
				long count = 0;
				// A field whose map is empty keeps the default of 1 instead of dividing by zero.
				double average = 1;
				foreach (var key in dic.Keys)
				{
					sum += key * dic[key];
					count += dic[key];
				}

				if (count != 0)
				{
					// Multiplying by 1.0 forces floating-point division; long / long would
					// truncate 2.75 to 2.
					average = (sum * 1.0) / count;
				}
				// Add is safe here because GetFieldAverageLength calls this method only while
				// fieldAverageLengthDic is empty.
				this.fieldAverageLengthDic.Add(field, new ComplexDouble(average));
			}
		}

		/// <summary>
		/// 获取Field,Length的统计数据
		/// </summary>
		/// <param name="field"></param>
		/// <param name="length"></param>
		/// <returns></returns>
		public int GetFieldLengthCount(string field, int length)
		{
			// Loads only when nothing is cached; pending additions are kept apart until flushed.
			if (this.statisticsDic.Keys.Count == 0)
			{
				LoadStatisticsDic();
			}

			// A field missing from the loaded set is an error, but a known field with an unseen
			// length returns 0 below.
			if (!this.statisticsDic.ContainsKey(field))
			{
				throw new ArgumentOutOfRangeException();
			}
			Dictionary<int, int> dic = this.statisticsDic[field];
			if (!dic.ContainsKey(length))
			{
				return 0;
			}

			return dic[length];
		}

		/// <summary>
		/// 获取字段平均长度
		/// </summary>
		public ComplexDouble GetFieldAverageLength(string field)
		{
			// Averages are computed once and kept until the next flush.
			if (this.fieldAverageLengthDic.Keys.Count == 0)
			{
				// Building the averages also loads statisticsDic if it is empty.
				CaculateAverageLength();
			}

			if (!this.fieldAverageLengthDic.ContainsKey(field))
			{
				throw new ArgumentOutOfRangeException();
			}

			return this.fieldAverageLengthDic[field];
		}

		/// <summary>
		/// 添加FIELD长度缓存数据
		/// </summary>
		/// <param name="length"></param>
		/// <param name="field"></param>
		/// <param name="count"></param>
		public void AddFieldLengthCount(int length, string field, int count)
		{
			// Shares the lock with Instance, so concurrent adds do not interleave their dictionary
			// updates.
			lock (obj)
			{
				Dictionary<int, int> dic = null;
				if (!this.pendingDic.ContainsKey(field))
				{
					dic = new Dictionary<int, int>();
					this.pendingDic.Add(field, dic);
				}

				// The map was created just above if it was missing, so the lookup finds it in both
				// cases.
				if (this.pendingDic.TryGetValue(field, out dic))
				{									
					if (dic.ContainsKey(length))
					{
						// Repeated adds accumulate. Adding field "x", length 3, count 2 twice
						// leaves 4 pending.
						dic[length] += count;
					}
					else
					{
						dic.Add(length, count);
					}									
				}
				else
				{
					throw new ArgumentNullException("get cache dic failed");
				}
				
				// The threshold counts distinct lengths in this one field's pending map, not the
				// summed counts. Reaching it writes every field's pending data.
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
			Dictionary<int, int> item = null;
			// Each pending (field, length, increment) is sent to the DAL as a separate call.
			foreach (var field in this.pendingDic.Keys)
			{
				if (this.pendingDic.ContainsKey(field))
				{
					item = this.pendingDic[field];
					foreach (var length in item.Keys)
					{
						Dal.FieldLengthStatisticsDal.AddFieldLengthCount(length, field, item[length]);
					}
				}
			}

			// The pending data is dropped after writing, and the read caches are dropped with it
			// so the next read reloads totals that include these increments.
			this.pendingDic = new Dictionary<string, Dictionary<int, int>>();
			this.statisticsDic = new Dictionary<string, Dictionary<int, int>>();
			this.fieldAverageLengthDic = new Dictionary<string, ComplexDouble>();
		}

		/// <summary>
		/// 清除统计数据
		/// </summary>
		public void Clear()
		{
			// Discards pending increments without writing them and forces a reload on the next
			// count read. fieldAverageLengthDic is left alone, so the averages stay until the next
			// Flush.
			this.pendingDic = new Dictionary<string, Dictionary<int, int>>();
			this.statisticsDic = new Dictionary<string, Dictionary<int, int>>();
		}
	}
}

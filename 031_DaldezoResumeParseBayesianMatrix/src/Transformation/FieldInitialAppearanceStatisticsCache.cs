using System.Collections.Generic;
using Daldezo.ResumeParse.BayesianMatrix.Dal;

namespace Daldezo.ResumeParse.BayesianMatrix.Util.Transformation
{
	/// <summary>
	/// 字段初始出现统计缓存
	/// </summary>
	public sealed class FieldInitialAppearanceStatisticsCache
	{
		private static object obj = new object();
		private static FieldInitialAppearanceStatisticsCache _instance = null;
		
		private Dictionary<string, int> statisticsDic;

		private FieldInitialAppearanceStatisticsCache()
		{
			this.statisticsDic = new Dictionary<string, int>();
		}

		public static FieldInitialAppearanceStatisticsCache Instance
		{
			get
			{
				lock (obj)
				{
					if (FieldInitialAppearanceStatisticsCache._instance == null)
					{
						FieldInitialAppearanceStatisticsCache._instance
							= new FieldInitialAppearanceStatisticsCache();
					}
				}

				return FieldInitialAppearanceStatisticsCache._instance;
			}
		}

		/// <summary>
		/// 添加字段初始出现计数缓存
		/// </summary>
		/// <param name="field"></param>
		/// <param name="count"></param>
		public void AddFieldAppearanceCount(string field, int count)
		{
			lock (obj)
			{
				// Counts add up, so calling twice with 3 and 2 for one field caches 5 until the
				// next flush.
				if (this.statisticsDic.ContainsKey(field))
				{						
					this.statisticsDic[field] += count;
				}
				else
				{
					this.statisticsDic[field] = count;
				}
			}
		}

		/// <summary>
		/// Sends the accumulated counts to the database as increments, then starts over empty so
		/// the same counts are not added twice.
		/// </summary>
		public void Flush()
		{
			foreach (string field in this.statisticsDic.Keys)
			{
				TransformationStatisticsDal.AddFieldInitalAppearanceCount(field, this.statisticsDic[field]);
			}

			this.statisticsDic = new Dictionary<string, int>();
		}

		public void LoadStatistics()
		{			
			this.statisticsDic = TransformationStatisticsDal.GetFieldInitialAppearanceStatistics();
		}

		public int GetFieldInitialAppearanceCount(string field)
		{
			// Lazy load also runs when the pending-count dictionary is empty, so reads after a
			// flush see database totals.
			if (this.statisticsDic == null || this.statisticsDic.Keys.Count == 0)
			{
				LoadStatistics();
			}
			// If counts were added since the last flush, this returns the pending increment, not
			// the stored total.
			return this.statisticsDic[field];
		}
	}
}

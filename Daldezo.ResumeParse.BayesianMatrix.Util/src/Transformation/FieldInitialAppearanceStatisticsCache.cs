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

		// Database totals as they were when last loaded; pending increments stay in statisticsDic.
		private Dictionary<string, int> loadedDic;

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
			this.loadedDic = null;
		}

		public void LoadStatistics()
		{			
			this.loadedDic = TransformationStatisticsDal.GetFieldInitialAppearanceStatistics();
		}

		public int GetFieldInitialAppearanceCount(string field)
		{
			// Reads come from the loaded totals, which are reloaded after each flush, so pending
			// increments appear once flushed.
			if (this.loadedDic == null || this.loadedDic.Keys.Count == 0)
			{
				LoadStatistics();
			}
			return this.loadedDic[field];
		}
	}
}

/*
 * A process-wide cache of each field's initial appearance probability.
 * SetFieldAppearanceProbability stores values under a lock, and Flush writes every entry through
 * TransformationProbabilityDal and empties the map. GetFieldInitialAppearanceProbability reloads
 * from the database whenever the map is null or empty. Because of that, reads right after a Flush
 * return the stored values, while reads after Set without Flush return only what was set.
 */
using System.Collections.Generic;
using Daldezo.ResumeParse.BayesianMatrix.Dal;

namespace Daldezo.ResumeParse.BayesianMatrix.Util.Transformation
{
	/// <summary>
	/// 字段初始出现概率缓存
	/// </summary>
	public sealed class FieldInitialAppearanceProbabilityCache
	{
		private static object obj = new object();
		private static FieldInitialAppearanceProbabilityCache _instance = null;
		
		private Dictionary<string, double> probabilityDic;

		private FieldInitialAppearanceProbabilityCache()
		{
			this.probabilityDic = new Dictionary<string, double>();
		}

		public static FieldInitialAppearanceProbabilityCache Instance
		{
			get
			{
				lock (obj)
				{
					if (FieldInitialAppearanceProbabilityCache._instance == null)
					{
						FieldInitialAppearanceProbabilityCache._instance
							= new FieldInitialAppearanceProbabilityCache();
					}
				}

				return FieldInitialAppearanceProbabilityCache._instance;
			}
		}

		/// <summary>
		/// 设置字段初始出现概率缓存
		/// </summary>
		/// <param name="field"></param>
		/// <param name="probability"></param>
		public void SetFieldAppearanceProbability(string field, double probability)
		{
			lock (obj)
			{
				// Setting the same field again overwrites the earlier value.
				this.probabilityDic[field] = probability;
			}
		}

		public void Flush()
		{
			foreach (string field in this.probabilityDic.Keys)
			{
				TransformationProbabilityDal.SetFieldInitialAppearanceProbability(field, this.probabilityDic[field]);
			}

			// Emptying the map makes the next read reload from the database, which now includes
			// the flushed values.
			this.probabilityDic = new Dictionary<string, double>();
		}

		/// <summary>
		/// 加载字段初始出现概率数据
		/// </summary>
		public void LoadProbability()
		{			
			this.probabilityDic = TransformationProbabilityDal.GetFieldInitialAppearanceProbability();
		}

		/// <summary>
		/// 获取字段初始出现概率
		/// </summary>
		/// <param name="field"></param>
		/// <returns></returns>
		public double GetFieldInitialAppearanceProbability(string field)
		{
			if (this.probabilityDic == null || this.probabilityDic.Keys.Count == 0)
			{
				LoadProbability();
			}
			// An unknown field throws KeyNotFoundException.
			return this.probabilityDic[field];
		}
	}
}

/*
 * A process-wide cache of field transition probabilities, keyed by toField and then fromField.
 * Values set in memory are written to the database in one Flush call. Reads load from the database
 * only while the dictionary is null or empty. So once anything has been set, reads return only the
 * set values until LoadProbability replaces them.
 */
using System.Collections.Generic;
using Daldezo.ResumeParse.BayesianMatrix.Dal;

namespace Daldezo.ResumeParse.BayesianMatrix.Util.Transformation
{
	/// <summary>
	/// 转移概率缓存
	/// </summary>
	public sealed class TransformationProbabilityCache
	{
		private static object obj = new object();
		private static TransformationProbabilityCache _instance = null;

		/// <summary>
		/// toField => dictionary(fromField, probability)
		/// </summary>
		private Dictionary<string, Dictionary<string, double>> probabilityDic;

		private TransformationProbabilityCache()
		{
			this.probabilityDic = new Dictionary<string, Dictionary<string, double>>();
		}

		public static TransformationProbabilityCache Instance 
		{
			get
			{
				lock (obj)
				{
					if (TransformationProbabilityCache._instance == null)
					{
						TransformationProbabilityCache._instance
							= new TransformationProbabilityCache();
					}
				}

				return TransformationProbabilityCache._instance;
			}
		}

		/// <summary>
		/// 设置转移概率缓存
		/// </summary>
		/// <param name="fromField"></param>
		/// <param name="toField"></param>
		/// <param name="probability"></param>
		public void SetTransformationProbability(string fromField, string toField, double probability)
		{
			lock (obj)
			{
				Dictionary<string, double> dic = null;
				if (!this.probabilityDic.ContainsKey(toField))
				{
					dic = new Dictionary<string, double>();
					this.probabilityDic.Add(toField, dic);
				}
				else
				{
					dic = this.probabilityDic[toField];
				}

				// The indexer overwrites an earlier probability for the same pair.
				dic[fromField] = probability;
			}
		}

		public void Flush()
		{
			// The whole nested dictionary goes to the DAL in one call and is not cleared. Its
			// values stay readable, and a later Flush sends them again.
			TransformationProbabilityDal.SetFieldTransformationProbability(this.probabilityDic);
		}

		/// <summary>
		/// 加载转移概率数据
		/// </summary>
		public void LoadProbability()
		{			
			// Replaces the in-memory dictionary, discarding values set but not flushed.
			this.probabilityDic = TransformationProbabilityDal.GetTransformationProbability();
		}

		/// <summary>
		/// 获取转移概率
		/// </summary>
		/// <param name="fromField"></param>
		/// <param name="toField"></param>
		/// <returns></returns>
		public double GetFieldTransferProbability(string fromField, string toField)
		{
			if (this.probabilityDic == null || this.probabilityDic.Keys.Count == 0)
			{
				LoadProbability();
			}
			// A missing pair throws KeyNotFoundException.
			return this.probabilityDic[toField][fromField];
		}
	}
}

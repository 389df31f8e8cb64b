/*
 * Caches the prior probability of each length within each field. Writes build up in the same map
 * that reads use, with no size limit, until Flush writes them out and empties the map. Reads load
 * every field from the database only while the map is empty. Unlike the posterior length cache, a
 * missing field or length raises ArgumentOutOfRangeException.
 */
#region using

using System;
using System.Collections.Generic;
using Daldezo.ResumeParse.BayesianMatrix.Dal;
using Daldezo.ResumeParse.Common.FloatingArithmetic;

#endregion

namespace Daldezo.ResumeParse.BayesianMatrix.Util.PriorProbability
{
	/// <summary>
	/// 经验条件概率
	/// </summary>
	public sealed class FieldLengthPriorProbabilityCache
	{
		private Dictionary<string, Dictionary<int, ComplexDouble>> probabilityCache;

		private static FieldLengthPriorProbabilityCache _instance;

		/// <summary>
		/// 单间模式实例
		/// </summary>
		public static FieldLengthPriorProbabilityCache Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new FieldLengthPriorProbabilityCache();
				}
				return _instance;
			}
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		private FieldLengthPriorProbabilityCache()
		{
			probabilityCache = new Dictionary<string, Dictionary<int, ComplexDouble>>();
		}

		/// <summary>
		/// 设置概率
		/// </summary>
		/// <param name="field">字段名</param>
		/// <param name="length">长度</param>
		/// <param name="probability">概率值</param>
		public void SetFieldLengthProbability(string field, int length, ComplexDouble probability)
		{
			Dictionary<int, ComplexDouble> dictionary;
			// There is no batch threshold here, so the map grows until Flush is called.
			if (!probabilityCache.ContainsKey(field))
			{
				dictionary = new Dictionary<int, ComplexDouble>();
				probabilityCache.Add(field, dictionary);
			}
			else
			{
				dictionary = probabilityCache[field];
			}
			// Assignment through the indexer means that setting a length twice keeps the last
			// value.
			dictionary[length] = probability;
		}

		/// <summary>
		/// 取得概率
		/// </summary>
		/// <param name="field">字段名</param>
		/// <param name="length">长度</param>
		/// <returns>概率值</returns>
		public ComplexDouble GetFieldLengthProbability(string field, int length)
		{
			// Once any value has been set, this load is skipped, and only fields set in memory can
			// be read.
			if (probabilityCache.Keys.Count == 0)
			{
				LoadFieldLengthPriorProbabilityFromDB();
			}
			if (!probabilityCache.ContainsKey(field))
			{
				throw new ArgumentOutOfRangeException();
			}
			Dictionary<int, ComplexDouble> dictionary = probabilityCache[field];
			// An unseen length throws, so callers must stay within the lengths present for the
			// field.
			if (!dictionary.ContainsKey(length))
			{
				throw new ArgumentOutOfRangeException();
			}
			return dictionary[length];
		}

		/// <summary>
		/// 从数据库中取得概率
		/// </summary>
		public void LoadFieldLengthPriorProbabilityFromDB()
		{
			foreach (string current in StatisticsFields.Fields)
			{
				// Existing entries win over the database copy.
				if (!probabilityCache.ContainsKey(current))
				{
					Dictionary<int, ComplexDouble> fieldLengthPriorProbabilityDic = FieldLengthPriorProbabilityDal.GetFieldLengthPriorProbabilityDic(current);
					if (fieldLengthPriorProbabilityDic == null)
					{
						throw new ArgumentNullException();
					}
					probabilityCache.Add(current, fieldLengthPriorProbabilityDic);
				}
			}
		}

		/// <summary>
		/// 刷新Cache
		/// </summary>
		public void Flush()
		{
			// After this the map is empty, so the next read reloads all fields from the database.
			FieldLengthPriorProbabilityDal.SetFieldLengthPriorProbability2(probabilityCache);
			probabilityCache = new Dictionary<string, Dictionary<int, ComplexDouble>>();
		}
	}
}

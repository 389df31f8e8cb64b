/*
 * Caches the prior probability of a token for each field, kept in two separate layouts. Writes
 * build up in a map nested by field and then token, which Flush sends to the database. Reads use a
 * separate token-keyed array map that is loaded on the first lookup. Its slots are numbered by the
 * same field-list call that the posterior token cache makes. Values set in memory are never
 * visible to lookups.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using Garlavik.Diagnostics;
using Daldezo.ResumeParse.BayesianMatrix.Dal;
using Daldezo.ResumeParse.Common.FloatingArithmetic;

#endregion

namespace Daldezo.ResumeParse.BayesianMatrix.Util.PriorProbability
{
	/// <summary>
	/// 经验概率
	/// </summary>
	public sealed class FieldTokenPriorProbabilityCache
	{
		private Dictionary<string, Dictionary<string, ComplexDouble>> probabilityCache;

		private Dictionary<string, int> allFieldDic;

		/// <summary>
		/// The constructor leaves this null, hence the null check before the first lookup.
		/// </summary>
		private Dictionary<string, ComplexDouble[]> probabilityCacheForRead;

		private static FieldTokenPriorProbabilityCache _instance;

		/// <summary>
		/// 单间模式实例
		/// </summary>
		public static FieldTokenPriorProbabilityCache Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new FieldTokenPriorProbabilityCache();
				}
				return _instance;
			}
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		private FieldTokenPriorProbabilityCache()
		{
			probabilityCache = new Dictionary<string, Dictionary<string, ComplexDouble>>();
		}

		/// <summary>
		/// 设置概率
		/// </summary>
		/// <param name="field">字段名</param>
		/// <param name="token">词组</param>
		/// <param name="probability">概率值</param>
		public void SetFieldTokenProbability(string field, string token, ComplexDouble probability)
		{
			Dictionary<string, ComplexDouble> dictionary;
			if (!probabilityCache.ContainsKey(field))
			{
				dictionary = new Dictionary<string, ComplexDouble>();
				probabilityCache.Add(field, dictionary);
			}
			else
			{
				dictionary = probabilityCache[field];
			}
			// A repeated token overwrites the earlier value; with no flush threshold, the map
			// grows until Flush.
			dictionary[token] = probability;
		}

		/// <summary>
		/// 取得概率
		/// </summary>
		/// <param name="field">字段名</param>
		/// <param name="token">词组</param>
		/// <returns>概率值</returns>
		public ComplexDouble GetFieldTokenProbability(string field, string token)
		{
			if (probabilityCacheForRead == null || probabilityCacheForRead.Keys.Count == 0)
			{
				LoadFieldTokenPriorProbabilityFromDB();
			}
			// An unknown token throws here, unlike the posterior token cache, which returns 0.1.
			if (!probabilityCacheForRead.ContainsKey(token))
			{
				throw new ArgumentOutOfRangeException();
			}
			// The allFieldDic indexer throws KeyNotFoundException for an unknown field.
			return probabilityCacheForRead[token][allFieldDic[field]];
		}

		/// <summary>
		/// 从数据库中读取概率信息
		/// </summary>
		public void LoadFieldTokenPriorProbabilityFromDB()
		{
			// Field slots come from the posterior DAL's GetAllField, the same call the posterior
			// token cache uses for its numbering.
			allFieldDic = TokenFieldPosteriorProbabilityDal.GetAllField();
			probabilityCacheForRead = FieldTokenPriorProbabilityDal.GetAllFieldTokenpriorProbabilityDic(allFieldDic.Keys.ToList());
		}

		/// <summary>
		/// 刷新Cache
		/// </summary>
		public void Flush()
		{
			FieldTokenPriorProbabilityDal.SetFieldTokenPriorProbability2(probabilityCache);
			// Only the write map is emptied; the read map is left as it was.
			probabilityCache = new Dictionary<string, Dictionary<string, ComplexDouble>>();
		}
	}
}

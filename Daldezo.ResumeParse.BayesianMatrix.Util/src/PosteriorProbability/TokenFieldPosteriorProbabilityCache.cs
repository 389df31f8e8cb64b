/*
 * Caches P(phrase | field) in two separate layouts. Writes go into probabilityCache, nested by
 * field and then token, and reach the database in batches through Flush. Reads use
 * probabilityCacheForRead, keyed by token with one array slot per field, and take the slot numbers
 * from allFieldDic. The read side loads from the database on the first lookup while it is empty
 * and never sees values set in memory. Set and Flush hold lock_obj, but the lookup and load paths
 * do not.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using Garlavik.Diagnostics;
using Daldezo.ResumeParse.BayesianMatrix.Dal;
using Daldezo.ResumeParse.Common.FloatingArithmetic;

#endregion

namespace Daldezo.ResumeParse.BayesianMatrix.Util.PosteriorProbability
{
	/// <summary>
	/// 后验概率 P(phrase | field)
	/// </summary>
	public sealed class TokenFieldPosteriorProbabilityCache
	{
		private Dictionary<string, Dictionary<string, ComplexDouble>> probabilityCache;

		/// <summary>
		/// Maps each field name to its slot in every array of probabilityCacheForRead; the read
		/// load fills both together.
		/// </summary>
		private Dictionary<string, int> allFieldDic;

		/// <summary>
		/// Maps each token to its per-field probabilities, indexed by allFieldDic values.
		/// </summary>
		private Dictionary<string, ComplexDouble[]> probabilityCacheForRead;

		private static TokenFieldPosteriorProbabilityCache _instance;

		private static int Min_FlushCount = 200;

		private static int Max_TokenCount = 0;

		private static object lock_obj = new object();

		/// <summary>
		/// 单间模式实例
		/// </summary>
		public static TokenFieldPosteriorProbabilityCache Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new TokenFieldPosteriorProbabilityCache();
				}
				return _instance;
			}
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		private TokenFieldPosteriorProbabilityCache()
		{
			probabilityCache = new Dictionary<string, Dictionary<string, ComplexDouble>>();
			probabilityCacheForRead = new Dictionary<string, ComplexDouble[]>();
			allFieldDic = new Dictionary<string, int>();
		}

		/// <summary>
		/// 设置概率
		/// </summary>
		/// <param name="field">字段名</param>
		/// <param name="token">词组</param>
		/// <param name="probability">概率值</param>
		public void SetTokenFieldProbability(string field, string token, ComplexDouble probability)
		{
			// The threshold check, the flush and the insert run under one lock, so another writer
			// cannot add to a map that is being written out.
			lock (lock_obj)
			{
				Dictionary<string, ComplexDouble> dictionary;
				if (probabilityCache.ContainsKey(field) == false)
				{
					// As in the length cache, the 201st distinct field writes out the first 200
					// and begins a new batch.
					if (probabilityCache.Keys.Count >= Min_FlushCount)
					{
						Flush();
						probabilityCache = new Dictionary<string, Dictionary<string, ComplexDouble>>();
					}
					dictionary = new Dictionary<string, ComplexDouble>();
					probabilityCache.Add(field, dictionary);
				}
				else
				{
					dictionary = probabilityCache[field];
				}
				dictionary[token] = probability;
			}
		}

		/// <summary>
		/// 取得概率
		/// </summary>
		/// <param name="token">词组</param>
		/// <param name="field">字段名</param>
		/// <returns>概率值</returns>
		public ComplexDouble GetTokenFieldProbability(string token, string field)
		{
			// If the database returns no tokens, the map stays empty and every lookup queries
			// again.
			if (probabilityCacheForRead.Keys.Count == 0)
			{
				LoadTokenFieldPosteriorProbabilityFromDBForRead();
			}
			// The field is checked before the token, so an unknown field throws even for an
			// unknown token.
			if (!allFieldDic.ContainsKey(field))
			{
				throw new ArgumentException();
			}
			if (probabilityCacheForRead.ContainsKey(token))
			{
				return probabilityCacheForRead[token][allFieldDic[field]];
			}
			else
			{
				// A token absent from the matrix gets a fixed 0.1 for any known field instead of
				// an error.
				return new ComplexDouble(0.1);
			}
		}

		/// <summary>
		/// 矩阵是否包含指定词组
		/// </summary>
		/// <param name="token">词组</param>
		public bool MatrixContainToken(string token)
		{
			if (probabilityCacheForRead.Keys.Count == 0)
			{
				LoadTokenFieldPosteriorProbabilityFromDBForRead();
			}
			return probabilityCacheForRead.ContainsKey(token);
		}

		/// <summary>
		/// 从数据库中取得概率
		/// </summary>
		public void LoadTokenFieldPosteriorProbabilityFromDB()
		{
			foreach (string current in StatisticsFields.Fields)
			{
				// Fills the write-side map, not the read one, and keeps fields already present.
				if (!probabilityCache.ContainsKey(current))
				{
					Dictionary<string, ComplexDouble> tokenPosteriorProbabilityDicByField = TokenFieldPosteriorProbabilityDal.GetTokenFieldPosteriorProbabilityDic(current);
					if (tokenPosteriorProbabilityDicByField == null)
					{
						throw new ArgumentNullException();
					}
					probabilityCache.Add(current, tokenPosteriorProbabilityDicByField);
				}
			}
		}

		/// <summary>
		/// 取得所有的词和词在所有字段下的概率
		/// </summary>
		public void LoadTokenFieldPosteriorProbabilityFromDBForRead()
		{
			Timing tm = Timing.Start("LoadCache");
			// Both maps are replaced together, and the token query receives allFieldDic's keys,
			// whose slot numbers the lookup uses to index each array.
			allFieldDic = TokenFieldPosteriorProbabilityDal.GetAllField();
			probabilityCacheForRead = TokenFieldPosteriorProbabilityDal.GetAllTokenFieldPosteriorProbabilityDic(allFieldDic.Keys.ToList());
			Timing.Stop(tm);
		}

		/// <summary>
		/// 刷新Cache
		/// </summary>
		public void Flush()
		{
			lock (lock_obj)
			{
				TokenFieldPosteriorProbabilityDal.SetTokenFieldPosteriorProbability2(probabilityCache);
				probabilityCache = new Dictionary<string, Dictionary<string, ComplexDouble>>();
			}
		}
	}
}

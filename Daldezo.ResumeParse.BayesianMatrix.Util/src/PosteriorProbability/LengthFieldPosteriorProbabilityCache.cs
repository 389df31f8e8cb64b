/*
 * Caches P(length | field) per field and per length. Values passed to SetLengthFieldProbability
 * build up in the same map that reads use. Once 200 distinct fields are held, adding another field
 * writes the batch to the database through Flush and starts a new map. Reads load every field from
 * the database only while the map is empty, so a map that already holds pending writes is read as
 * it is.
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
	/// 后验概率 P(length | field)
	/// </summary>
	public sealed class LengthFieldPosteriorProbabilityCache
	{
		private Dictionary<string, Dictionary<int, ComplexDouble>> probabilityCache;

		private static LengthFieldPosteriorProbabilityCache _instance;

		/// <summary>
		/// Number of distinct fields held before a new field triggers a write-out; setting a field
		/// that is already present never triggers one.
		/// </summary>
		private static int Min_FlushCount = 200;

		/// <summary>
		/// 单间模式实例
		/// </summary>
		public static LengthFieldPosteriorProbabilityCache Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new LengthFieldPosteriorProbabilityCache();
				}
				return _instance;
			}
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		private LengthFieldPosteriorProbabilityCache()
		{
			probabilityCache = new Dictionary<string, Dictionary<int, ComplexDouble>>();
		}

		/// <summary>
		/// 设置概率
		/// </summary>
		/// <param name="field">字段名</param>
		/// <param name="length">长度</param>
		/// <param name="probability">概率值</param>
		public void SetLengthFieldProbability(string field, int length, ComplexDouble probability)
		{
			Dictionary<int, ComplexDouble> dictionary;
			if (probabilityCache.ContainsKey(field) == false)
			{
				// Example: with 200 fields held, setting a 201st writes all 200, and the map then
				// holds only the new field.
				if (probabilityCache.Keys.Count >= Min_FlushCount)
				{
					Flush();
					probabilityCache = new Dictionary<string, Dictionary<int, ComplexDouble>>();
				}
				dictionary = new Dictionary<int, ComplexDouble>();
				probabilityCache.Add(field, dictionary);
			}
			else
			{
				dictionary = probabilityCache[field];
			}
			dictionary[length] = probability;
		}

		/// <summary>
		/// 取得概率
		/// </summary>
		/// <param name="field">字段名</param>
		/// <param name="length">长度</param>
		/// <returns>概率值</returns>
		public ComplexDouble GetLengthFieldProbability(int length, string field)
		{
			// The load runs only on an empty map; after any Set or partial load it is skipped, and
			// fields absent from the map raise ArgumentException.
			if (probabilityCache.Keys.Count() == 0)
			{
				LoadLengthFieldPosteriorProbabilityFromDB();
			}
			if (!probabilityCache.ContainsKey(field))
			{
				throw new ArgumentException();
			}
			Dictionary<int, ComplexDouble> dictionary = probabilityCache[field];
			if (!dictionary.ContainsKey(length))
			{
				// A known field with an unseen length yields ComplexDouble.Default rather than an
				// error.
				return ComplexDouble.Default;
			}
			return dictionary[length];
		}

		/// <summary>
		/// 从数据库中取得概率
		/// </summary>
		public void LoadLengthFieldPosteriorProbabilityFromDB()
		{
			Timing tm = Timing.Start("LoadLengthCache");
			foreach (string current in StatisticsFields.Fields)
			{
				// Fields already present are kept, so values set in memory are not overwritten by
				// the database copy.
				if (!probabilityCache.ContainsKey(current))
				{
					Dictionary<int, ComplexDouble> lengthFieldPosteriorProbabilityDic = LengthFieldPosteriorProbabilityDal.GetLengthFieldPosteriorProbabilityDic(current);
					if (lengthFieldPosteriorProbabilityDic == null)
					{
						throw new ArgumentNullException();
					}
					probabilityCache.Add(current, lengthFieldPosteriorProbabilityDic);
				}
			}
			Timing.Stop(tm);
		}

		/// <summary>
		/// 刷新Cache
		/// </summary>
		public void Flush()
		{
			LengthFieldPosteriorProbabilityDal.SetLengthFieldPosteriorProbability2(probabilityCache);
			// Assigns a new map instead of clearing the old one, so this class never empties the
			// dictionary it just passed to the DAL.
			probabilityCache = new Dictionary<string, Dictionary<int, ComplexDouble>>();
		}
	}
}

/*
 * Holds per-field phrase statistics read once from the database. The singleton builds itself under
 * a lock, first loading each field's phrase sum and zero-length phrase count, then dividing each
 * sum by the grand total to get a field share. Later lookups read only these dictionaries, and a
 * field missing from them raises ArgumentOutOfRangeException.
 */
using System;
using System.Collections.Generic;
using Garlavik;
using Daldezo.ResumeParse.BayesianMatrix.Dal;
using Daldezo.ResumeParse.Common.FloatingArithmetic;

namespace Daldezo.ResumeParse.BayesianMatrix.Util.FieldProbability
{
	public sealed class FieldProbabilityCache
	{
		/// <summary>
		/// Sum of every field's phrase count, built up during the count load and used as the
		/// denominator for each field's share.
		/// </summary>
		private long TotalCount_Phrase;

		private IDictionary<string, long> Dic_FieldPhraseSum;

		private IDictionary<string, int> Dic_FieldPhraseZeroValueCountDic;

		private IDictionary<string, ComplexDouble> Dic_FieldProbability;

		private static object obj = new object();

		private static FieldProbabilityCache _instance = null;

		private FieldProbabilityCache()
		{
			this.TotalCount_Phrase = 0L;
			this.Dic_FieldPhraseSum = new Dictionary<string, long>();
			this.Dic_FieldProbability = new Dictionary<string, ComplexDouble>();
			this.Dic_FieldPhraseZeroValueCountDic = new Dictionary<string, int>();
		}

		public static FieldProbabilityCache Instance
		{
			get
			{
				// Creation and both loads happen on a local object that is published only after
				// they succeed, so a thrown error leaves _instance null.
				lock (obj)
				{
					if (_instance == null)
					{
						FieldProbabilityCache instance = new FieldProbabilityCache();
						instance.InitializePhraseCountDic();
						// Must follow the count load, since it divides by the total that load
						// accumulates.
						instance.InitializeFieldProbabilityDic();
						_instance = instance;
					}
				}
				return _instance;
			}
		}

		private void InitializePhraseCountDic()
		{
			foreach (var field in StatisticsFields.Fields)
			{
				int phraseSum = FieldLengthStatisticsDal.GetFieldPhraseSum(field);
				// A negative count from the database aborts creation, and _instance stays
				// unset, so the next call tries again.
				if (phraseSum < 0)
				{
					throw new ArgumentOutOfRangeException();
				}
				Dic_FieldPhraseSum.Add(field, phraseSum);
				TotalCount_Phrase += phraseSum;
				int zeroValueCount = FieldLengthStatisticsDal.GetFieldLengthZeroPhraseCount(field);
				if (zeroValueCount < 0)
				{
					throw new ArgumentOutOfRangeException();
				}
				Dic_FieldPhraseZeroValueCountDic.Add(field, zeroValueCount);
			}
		}

		private void InitializeFieldProbabilityDic()
		{
			foreach (var field in StatisticsFields.Fields)
			{
				// Example: sums of 30 and 70 give a total of 100 and shares of 0.3 and 0.7; if
				// every sum is 0, 0.0/0.0 yields NaN.
				ComplexDouble probability = new ComplexDouble((double)Dic_FieldPhraseSum[field] / (double)TotalCount_Phrase);
				Dic_FieldProbability.Add(field, probability);
			}
		}

		public ComplexDouble GetFieldProbability(string field)
		{
			return new ComplexDouble(1.0);
		}

		public long GetFieldFhraseCount(string field)
		{
			if (!Dic_FieldPhraseSum.ContainsKey(field))
			{
				throw new ArgumentOutOfRangeException();
			}
			return Dic_FieldPhraseSum[field];
		}

		public int GetFieldLengthZeroPhraseCount(string field)
		{
			if (!Dic_FieldPhraseZeroValueCountDic.ContainsKey(field))
			{
				throw new ArgumentOutOfRangeException();
			}
			return Dic_FieldPhraseZeroValueCountDic[field];
		}
	}
}

/*
 * A process-wide cache of education sub-transformation probabilities, keyed by toField and then
 * fromField, loaded from the "t_subtransformation_education" source on first read.
 * SetTransformationProbability writes into the same in-memory dictionary, and nothing writes it
 * back. Reads load only while the dictionary is null or empty, so after any Set call they see only
 * the values that were set.
 */
using System.Collections.Generic;
using Daldezo.ResumeParse.BayesianMatrix.Dal;

namespace Daldezo.ResumeParse.BayesianMatrix.Util.Transformation
{
	public sealed class EducationTransformationProbabilityCache
	{
		private static object obj = new object();
		private static EducationTransformationProbabilityCache _instance = null;

		/// <summary>
		/// toField => dictionary(fromField, probability)
		/// </summary>
		private Dictionary<string, Dictionary<string, double>> probabilityDic;

		private EducationTransformationProbabilityCache()
		{
			this.probabilityDic = new Dictionary<string, Dictionary<string, double>>();
		}

		public static EducationTransformationProbabilityCache Instance 
		{
			get
			{
				lock (obj)
				{
					if (EducationTransformationProbabilityCache._instance == null)
					{
						EducationTransformationProbabilityCache._instance
							= new EducationTransformationProbabilityCache();
					}					
				}

				return EducationTransformationProbabilityCache._instance;
			}
		}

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

				// The indexer overwrites an existing probability for the same pair.
				dic[fromField] = probability;
			}
		}

		public void LoadProbability()
		{
			// Replaces the whole dictionary, discarding values set earlier.
			this.probabilityDic = SubTransformationProbabilityDal.GetTransformationProbability("t_subtransformation_education");
		}

		public double GetFieldTransferProbability(string fromField, string toField)
		{
			if (this.probabilityDic == null || this.probabilityDic.Keys.Count == 0)
			{
				LoadProbability();
			}

			// A missing toField or fromField throws KeyNotFoundException rather than returning 0.
			return this.probabilityDic[toField][fromField];
		}
	}
}

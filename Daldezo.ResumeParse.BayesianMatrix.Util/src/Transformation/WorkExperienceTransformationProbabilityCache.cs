/*
 * A process-wide cache of work-experience sub-transformation probabilities, keyed by toField and
 * then fromField, loaded from the "t_subtransformation_workexp" source on first read.
 * SetTransformationProbability writes into the same dictionary, and nothing writes it back. Reads
 * load only while the dictionary is null or empty, so after a Set they see only the values that
 * were set.
 */
using System.Collections.Generic;
using Daldezo.ResumeParse.BayesianMatrix.Dal;

namespace Daldezo.ResumeParse.BayesianMatrix.Util.Transformation
{
	public sealed class WorkExperienceTransformationProbabilityCache
	{
		private static object obj = new object();
		private static WorkExperienceTransformationProbabilityCache _instance = null;

		/// <summary>
		/// toField => dictionary(fromField, probability)
		/// </summary>
		private Dictionary<string, Dictionary<string, double>> probabilityDic;

		private WorkExperienceTransformationProbabilityCache()
		{
			this.probabilityDic = new Dictionary<string, Dictionary<string, double>>();
		}

		public static WorkExperienceTransformationProbabilityCache Instance 
		{
			get
			{
				lock (obj)
				{
					if (WorkExperienceTransformationProbabilityCache._instance == null)
					{
						WorkExperienceTransformationProbabilityCache._instance
							= new WorkExperienceTransformationProbabilityCache();
					}					
				}

				return WorkExperienceTransformationProbabilityCache._instance;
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

				// The indexer overwrites an earlier probability for the same pair.
				dic[fromField] = probability;
			}
		}

		public void LoadProbability()
		{
			// Replaces the whole dictionary, discarding values set earlier.
			this.probabilityDic = SubTransformationProbabilityDal.GetTransformationProbability("t_subtransformation_workexp");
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

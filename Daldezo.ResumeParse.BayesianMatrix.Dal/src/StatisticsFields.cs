/*
 * Lazily loads and caches the field names, taken from the keys returned by
 * TokenFieldPosteriorProbabilityDal.GetAllField. A lock ensures the first caller loads the list
 * once for the whole process, and every caller shares the same list instance afterwards.
 */
using System;
using System.Collections.Generic;
using Garlavik.Logging;

namespace Daldezo.ResumeParse.BayesianMatrix.Dal
{
    public sealed class StatisticsFields
    {
        private static string connectionStringName = "BayesianMatrix";
        private static object obj = new object();

        private static IList<string> fields;
        public static IList<string> Fields
        {
            get
            {
                lock (obj)
                {
                    // fields is assigned before loading, so if AddFields fails, the empty list
                    // stays cached and later calls do not retry.
                    if (fields == null)
                    {
                        fields = new List<string>();
                        AddFields();
                    }
                }   
                return fields;
            }
        }

        private static void AddFields()
        {
            try
            {
                var allFields = TokenFieldPosteriorProbabilityDal.GetAllField();
                foreach (KeyValuePair<string, int> kvp in allFields)
                {
                    fields.Add(kvp.Key);
                }
            }
            catch(Exception ex)
            {
                LoggerHelper.WriteException(ex);
            }
        }
    }
}

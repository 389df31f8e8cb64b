/*
 * Lists every university ranking by id and name through the Database returned by
 * DatabaseHelper.GetDatabase, buffering all rows into a list before the reader is disposed. These
 * ids are the values that UniversityRank.GetUniversityRanks matches against ranking_id.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;

using Garlavik.Category.Model;
namespace Garlavik.Category.Dal
{
    public static class UniversityRanking
    {
        public static IEnumerable<Category.Model.UniversityRanking> GetUniversityRankings()
        {
            List<Category.Model.UniversityRanking> rankings = new List<Category.Model.UniversityRanking>();
            // Only id and name are selected, so rankings carry no English name here; an empty
            // table gives an empty list.
            using (IDataReader reader = DatabaseHelper.GetDatabase().ExecuteReader(CommandType.Text, @"SELECT id,name FROM t_university_ranking"))
            {
                while (reader.Read())
                {
                    Category.Model.UniversityRanking ranking = new Category.Model.UniversityRanking
                                                                {
                                                                    Id = reader.GetInt32(0),
                                                                    Name = reader.GetString(1),
                                                                };
                    rankings.Add(ranking);
                }
            }
            return rankings;
        }
    }
}

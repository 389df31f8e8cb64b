/*
 * Returns the entries of one university ranking, each paired with the university it ranks. The
 * ranking id is checked, then bound as a parameter to a query joining t_university_rank to
 * t_university, and each result row is split into a University and a UniversityRank that wraps it.
 * The list is complete before the reader is disposed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;

using Garlavik.Category.Model;
namespace Garlavik.Category.Dal
{
    public static class UniversityRank
    {
        public static IEnumerable<Category.Model.UniversityRank> GetUniversityRanks(int rankingId)
        {
            // Zero passes this check; only negative ids, such as -1, throw, and they do so before
            // the database is reached.
            if (rankingId < 0)
            {
                throw new ArgumentOutOfRangeException("rankingId");
            }
            List<Category.Model.UniversityRank> ranks = new List<Category.Model.UniversityRank>();
            Database database = DatabaseHelper.GetDatabase();
            DbCommand command =
                database.GetSqlStringCommand(
                    @"SELECT r.id,r.rank,r.ranking_id,u.id,u.[name],u.name_en,u.area_id FROM t_university_rank r 
                            LEFT JOIN t_university u ON r.university_id=u.id WHERE r.ranking_id=@ranking_id");
            // Binding the id as a parameter keeps it out of the SQL text; with rankingId 3, only
            // rows whose ranking_id is 3 come back.
            database.AddInParameter(command, "@ranking_id", DbType.Int32, rankingId);
            using (IDataReader reader = database.ExecuteReader(command))
            {
                while (reader.Read())
                {
                    // Ordinals 3 to 6 are the joined t_university columns. Under the LEFT JOIN, a
                    // rank with no matching university has NULLs there, and GetInt32(3) then
                    // throws. A new University is built for each row, so a university that appears
                    // twice yields two objects.
                    Model.University university = new Model.University
                                                {
                                                    Id = reader.GetInt32(3),
                                                    Name = reader.GetString(4),
                                                    NameEn = reader.GetString(5),
                                                    AreaId = reader.GetInt32(6)
                                                };
                    Category.Model.UniversityRank rank = new Category.Model.UniversityRank
                                                             {
                                                                 Id = reader.GetInt32(0),
                                                                 Rank = reader.GetInt32(1),
                                                                 RankId = reader.GetInt32(2),
                                                                 University = university
                                                             };
                    ranks.Add(rank);
                }
            }
            return ranks;
        }

    }
}

/*
 * Reads industry categories from the SQLite category database and maps each row to a
 * Model.Industry, either the whole table or the direct children of one parent. Both methods open
 * their own connection and close it through CommandBehavior.CloseConnection when the reader is
 * disposed; rows are copied into a list before returning.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Configuration;
using System.Data;
using System.Data.SQLite;
using Garlavik.Category.Model;

namespace Garlavik.Category.Dal
{
    public static class Industry
    {
        /// <summary>
        /// 获取行业类别列表
        /// </summary>
        public static IEnumerable<Model.Industry> GetIndustries()
        {
            var industries = new List<Model.Industry>();

            var connection = new SQLiteConnection(ConfigurationManager.ConnectionStrings["GarlavikCategory"].ConnectionString);
            connection.Open();
            var command = connection.CreateCommand();
            command.CommandText = "SELECT id,name,name_en,level,parent_id FROM t_industry";

            // Disposing the reader at the end of this block is what closes the connection opened
            // above; nothing else closes it.
            using (var reader = command.ExecuteReader(CommandBehavior.CloseConnection))
            {
                while (reader.Read())
                {
                    // Ordinals 0 to 4 follow the SELECT list; with no code column here, level sits
                    // at 3 and parent_id at 4, one earlier than in the area queries.
                    var e = new Model.Industry
                    {
                        Id = reader.GetInt32(0),
                        Name = reader.GetString(1),
                        NameEn = reader.GetString(2),
                        Level = reader.GetInt16(3),
                        ParentId = reader.GetInt32(4),
                    };

                    industries.Add(e);
                }
            }

            return industries;
        }

        /// <summary>
        /// 获取父级行业类别列表
        /// </summary>
        public static IEnumerable<Model.Industry> GetIndustries(int parentId)
        {
            // Zero is accepted as a parent id; only negative values are rejected, before any
            // connection is opened.
            if (parentId < 0)
            {
                throw new ArgumentOutOfRangeException("parentId");
            }

            var industries = new List<Model.Industry>();

            var connection = new SQLiteConnection(ConfigurationManager.ConnectionStrings["GarlavikCategory"].ConnectionString);
            connection.Open();
            var command = connection.CreateCommand();
            command.CommandText = "SELECT id,name,name_en,level,parent_id FROM t_industry WHERE parent_id=@parent_id";
            command.Parameters.AddWithValue("@parent_id", parentId);

            using (var reader = command.ExecuteReader(CommandBehavior.CloseConnection))
            {
                while (reader.Read())
                {
                    var e = new Model.Industry
                    {
                        Id = reader.GetInt32(0),
                        Name = reader.GetString(1),
                        NameEn = reader.GetString(2),
                        Level = reader.GetInt16(3),
                        ParentId = reader.GetInt32(4),
                    };

                    // A parent with no children leaves the list empty.
                    industries.Add(e);
                }
            }

            return industries;
        }

      } // Class
} // Namespace

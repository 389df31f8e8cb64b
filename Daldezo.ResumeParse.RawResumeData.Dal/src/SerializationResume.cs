/*
 * Stores parsed resumes in the t_Resume_Serialization table and reads them back, keeping each
 * resume as both a DataContract XML string and a JSON string in the same row. Save methods convert
 * the object with Serialization2String and insert it, returning the new identity value. Query
 * methods select by row id, resume id or MysqlID, try the XML column first and fall back to JSON
 * when that fails. ReaderHelper adds a null-tolerant string accessor for data records. The methods
 * taking a Database use the caller's instance, and only the first Save overload builds one itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using Daldezo.ResumeParse.Common.DataContracts;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Transactions;
namespace Daldezo.ResumeParse.RawResumeData.Dal
{
    /// <summary>
    /// Extension class for IDataRecord, so any reader can call GetString with a column name instead
    /// of an ordinal.
    /// </summary>
    public static class ReaderHelper
    {
        public static string GetString(this IDataRecord reader, string name)//Helpers扩展方法
        {
            // GetOrdinal resolves the column position by name, so an unknown column name fails
            // here rather than returning a default.
            int i = reader.GetOrdinal(name);
            if (reader.IsDBNull(i))
            {
                // A database NULL becomes an empty string, so callers never receive null from this
                // helper.
                return string.Empty;
            }

            // This calls the interface's GetString(int) overload, not this extension, because the
            // argument is an ordinal.
            return reader.GetString(i);
        }
    }
    public class SerializationResume
    {
        #region 保存
        /// <summary>
        /// 保存
        /// </summary>
        public static int Save(AnalyseRawResume resume, string mysqlID, int resumeID)
        {
            // The Database is built from the configured connection named "ResumeAnalyseResearch"
            // and handed to the overload that does the transactional delete and insert.
            Database db = DatabaseFactory.CreateDatabase("ResumeAnalyseResearch");
            return Save(db, resume, mysqlID, resumeID);
        }

        /// <summary>
        /// 保存
        /// </summary>
        public static int Save(Database db, AnalyseRawResume resume, string mysqlID, int resumeID)
        {
            // The delete and the insert run in one transaction, so afterwards only the new
            // row remains for this resume id.
            using (TransactionScope scope = new TransactionScope())
            {
                // Deletion must come before the insert; reversing the order would remove the row
                // just written for the same resume id.
                DeleteByResumeID(db,resumeID);
                int id = DoSave(db,resume, mysqlID, resumeID);
                // Without Complete, disposing the scope rolls back both the delete and the insert.
                scope.Complete();
                return id;
            }
        }
        /// <summary>
        /// Inserts without deleting or opening a transaction, so any earlier rows with the same
        /// resume id stay and later lookups by resume id may see several rows.
        /// </summary>
        public static int SaveWithoutDelete(Database db, AnalyseRawResume resume, string mysqlID, int resumeID)
        {            
            return DoSave(db, resume, mysqlID, resumeID);
        }
        private static int DoSave(Database db, AnalyseRawResume resume, string mysqlID, int resumeID)
        {
            // Both forms are stored so the readers can fall back to JSON when the XML cannot be
            // deserialized.
            string xml = Serialization2String("xml",resume);            
            string json = Serialization2String("json",resume);
            // The trailing SELECT @@IDENTITY returns the id generated by the insert as a one-row
            // result named sampleid, which is why ExecuteReader is used instead of
            // ExecuteNonQuery.
            string sql = @"insert into t_Resume_Serialization (MysqlID,ResumeID,ResumeXML,ResumeJson,State) 
values(@MysqlID,@ResumeID,@ResumeXML,@ResumeJson,@State) SELECT @@IDENTITY AS 'sampleid'";
            var dbCmd = db.GetSqlStringCommand(sql);            
            db.AddInParameter(dbCmd, "@MysqlID", DbType.String, mysqlID);
            db.AddInParameter(dbCmd, "@ResumeID",DbType.Int32, resumeID);
            db.AddInParameter(dbCmd, "@ResumeXML", DbType.String, xml);
            db.AddInParameter(dbCmd, "@ResumeJson", DbType.String, json);
            // New rows always start with State 0; UpdateResumeSate changes it later.
            db.AddInParameter(dbCmd, "@State", DbType.Int32, 0);
            using (IDataReader reader = db.ExecuteReader(dbCmd))
            {
                if (reader.Read())
                {
                    return Convert.ToInt32(reader["sampleid"]);
                }
            }
            // -1 signals that the insert batch returned no row, so no id could be read.
            return -1;
        }
        #endregion
        #region 查询
        /// <summary>
        /// Returns null when no row matches; the out values then keep their defaults of an empty
        /// string and 0.
        /// </summary>
        public static AnalyseRawResume GetResume(Database db, int resumeID, out string mysqlID,out int state)
        {
            mysqlID = "";
            state = 0;
            AnalyseRawResume resume = null;
            string sql = "select * from t_Resume_Serialization where resumeID=@resumeID";
            var dbCmd = db.GetSqlStringCommand(sql);
            db.AddInParameter(dbCmd, "@resumeID", DbType.String, resumeID);
            using (IDataReader reader = db.ExecuteReader(dbCmd))
            {
                // Every matching row is read in turn, so when several rows share the resume id,
                // mysqlID and state end up holding the values from the last row.
                while( reader.Read())
                {
                    try
                    {
                        // XML is tried first; any exception is swallowed so the JSON column can
                        // still be tried.
                        string resumeXML = reader["ResumeXML"].ToString();
                        resume = Deserialize2Object<AnalyseRawResume>(resumeXML, "xml");
                    }
                    catch (Exception err)
                    {

                    }
                    // JSON is only attempted when XML produced nothing, whether because the column
                    // was empty (Deserialize2Object returns null) or because reading threw.
                    if (resume == null)
                    {
                        try                            
                        {

                            string resumeJson = reader["ResumeJson"].ToString();
                            resume = Deserialize2Object<AnalyseRawResume>(resumeJson, "json");
                        }                        
                        catch(Exception err)
                        {

                        }
                    }
                    if (reader["MysqlID"] != null)
                    {
                        mysqlID = reader["MysqlID"].ToString();
                    }
                    if (reader["State"] != null)
                    {
                        // The direct cast requires the State column to come back as a boxed int.
                        state = (int)reader["State"];
                    }
                }
            }
            return resume;
        }
        /// <summary>
        /// Same lookup as the resume id overload but keyed on the row id, and it also returns the
        /// row's ResumeID.
        /// </summary>
        public static AnalyseRawResume GetResume(Database db, int ID, out string mysqlID, out int resumeID, out int state)
        {
            mysqlID = "";
            resumeID = 0;
            state = 0;
            AnalyseRawResume resume = null;
            string sql = "select * from t_Resume_Serialization where id=@id";
            var dbCmd = db.GetSqlStringCommand(sql);
            db.AddInParameter(dbCmd, "@id", DbType.String, ID);
            using (IDataReader reader = db.ExecuteReader(dbCmd))
            {
                while (reader.Read())
                {
                    try
                    {
                        string resumeXML = reader["ResumeXML"].ToString();
                        resume = Deserialize2Object<AnalyseRawResume>(resumeXML, "xml");
                    }
                    catch (Exception err)
                    {

                    }
                    if (resume == null)
                    {
                        try
                        {

                            string resumeJson = reader["ResumeJson"].ToString();
                            resume = Deserialize2Object<AnalyseRawResume>(resumeJson, "json");
                        }
                        catch (Exception err)
                        {

                        }
                    }
                    if (reader["ResumeID"] != null)
                    {
                        resumeID = (int)reader["ResumeID"];
                    }
                    if (reader["MysqlID"] != null)
                    {
                        mysqlID = reader["MysqlID"].ToString();
                    }
                    if (reader["State"] != null)
                    {
                        state = (int)reader["State"];
                    }
                }
            }
            return resume;
        }
        /// <summary>
        /// Returns the raw JSON string of the first matching row without deserializing it, or an
        /// empty string with mysqlID "" and resumeID 0 when no row matches.
        /// </summary>
        public static string GetResumeJson(Database db, int ID, out string mysqlID, out int resumeID)
        {
            mysqlID = "";
            resumeID = 0;
            string sql = "select * from t_Resume_Serialization where id=@id";
            var dbCmd = db.GetSqlStringCommand(sql);
            db.AddInParameter(dbCmd, "@id", DbType.String, ID);
            using (IDataReader reader = db.ExecuteReader(dbCmd))
            {
                while (reader.Read())
                {
                    if (reader["ResumeID"] != null)
                    {
                        resumeID = (int)reader["ResumeID"];
                    }
                    if (reader["MysqlID"] != null)
                    {
                        mysqlID = reader["MysqlID"].ToString();
                    }                    
                    // Returning inside the loop means only the first row is ever read.
                    return reader["ResumeJson"].ToString();
                }
            }
            return "";
        }
        /// <summary>
        /// Returns the stored XML of the first row with this id, or an empty string when none
        /// exists.
        /// </summary>
        public static string GetResumeXML(Database db, int ID)
        {            
            string sql = "select * from t_Resume_Serialization where id=@id";
            var dbCmd = db.GetSqlStringCommand(sql);
            db.AddInParameter(dbCmd, "@id", DbType.String, ID);
            using (IDataReader reader = db.ExecuteReader(dbCmd))
            {
                while (reader.Read())
                {
                    return reader["ResumeXML"].ToString();
                }
            }
            return "";
        }
        /// <summary>
        /// Looks up by MysqlID and returns the row id, resume id and state through out parameters,
        /// with the same XML-then-JSON fallback as GetResume; with several matches the out values
        /// come from the last row.
        /// </summary>
        public static AnalyseRawResume GetResumeByMySqlId(Database db, string mysqlID, out int resumeID,out int state,out int id)
        {
            id = 0;
            resumeID = 0;
            state = 0;
            AnalyseRawResume resume = null;
            string sql = "select * from t_Resume_Serialization where MysqlID=@mysqlID";
            var dbCmd = db.GetSqlStringCommand(sql);
            db.AddInParameter(dbCmd, "@mysqlID", DbType.String, mysqlID);
            using (IDataReader reader = db.ExecuteReader(dbCmd))
            {
                while (reader.Read())
                {
                    try
                    {
                        string resumeXML = reader["ResumeXML"].ToString();
                        resume = Deserialize2Object<AnalyseRawResume>(resumeXML, "xml");
                    }
                    catch
                    {
                    }
                    if (resume == null)
                    {
                        try
                        {

                            string resumeJson = reader["ResumeJson"].ToString();
                            resume = Deserialize2Object<AnalyseRawResume>(resumeJson, "json");
                        }
                        catch
                        {
                        }
                    }
                    if (reader["ResumeID"] != null)
                    {
                        resumeID = (int)reader["ResumeID"];
                    }
                    if (reader["ID"] != null)
                    {
                        id = (int)reader["ID"];
                    }
                    if (reader["State"] != null)
                    {
                        state = (int)reader["State"];
                    }
                }
            }
            return resume;   
        }
        /// <summary>
        /// Overwrites only the State column of the row with this id; nothing is returned, so a
        /// missing id goes unnoticed.
        /// </summary>
        public static void UpdateResumeSate(Database db, int ID, int state)
        {
            string sql = "update t_Resume_Serialization set state=@state where id=@id";
            var dbCmd = db.GetSqlStringCommand(sql);
            db.AddInParameter(dbCmd, "@id", DbType.String, ID);
            db.AddInParameter(dbCmd, "@state", DbType.String, state);            
            db.ExecuteNonQuery(dbCmd);
        }
        /// <summary>
        /// Loads every row id in the table into memory; an empty table gives an empty list, not
        /// null.
        /// </summary>
        public static List<int> GetAllID(Database db)
        {
            string sql = "select ID from t_Resume_Serialization";
            var dbCmd = db.GetSqlStringCommand(sql);            
            List<int> ret = new List<int>();
            using (IDataReader reader = db.ExecuteReader(dbCmd))
            {
                while (reader.Read())
                {
                    ret.Add((int)reader["ID"]);
                }
            }
            return ret;
        }
        #endregion
        #region 删除
        /// <summary>
        /// Removes a single row by its id.
        /// </summary>
        public static void Delete(Database db, int ID)
        {
            string sql = "delete t_Resume_Serialization where id=@id";
            var dbCmd = db.GetSqlStringCommand(sql);
            db.AddInParameter(dbCmd, "@id", DbType.String, ID);
            db.ExecuteNonQuery(dbCmd);
        }
        /// <summary>
        /// Removes every row for the resume id; Save calls this first so the following insert
        /// leaves only one row for that resume.
        /// </summary>
        public static void DeleteByResumeID(Database db, int resumeID)
        {
            string sql = "delete t_Resume_Serialization where ResumeID=@ResumeID";
            var dbCmd = db.GetSqlStringCommand(sql);
            db.AddInParameter(dbCmd, "@ResumeID", DbType.String, resumeID);
            db.ExecuteNonQuery(dbCmd);
        }
        #endregion
        /// <summary>
        /// "XML" is matched without regard to case; any other value, including null (turned into ""
        /// above), produces JSON. A null obj yields an empty string.
        /// </summary>
        public static string Serialization2String(string sType,object obj)
        {
            String sResult = System.String.Empty;
            sType = sType ?? "";
            if (obj != null )
            {
                if (sType.Equals("XML",StringComparison.OrdinalIgnoreCase))
                {
                    DataContractSerializer serializer = new DataContractSerializer(obj.GetType());

                    StringBuilder resultBuilder = new StringBuilder();
                    // XmlWriter writing into a StringBuilder declares the output as utf-16, which
                    // matches the Encoding.Unicode bytes Deserialize2Object feeds back to the
                    // serializer.
                    using (XmlWriter writer = XmlWriter.Create(resultBuilder))
                    {
                        serializer.WriteObject(writer, obj);
                        writer.Flush();
                    }
                    sResult = resultBuilder.ToString();
                }
                else
                {
                    IsoDateTimeConverter timeFormat = new IsoDateTimeConverter();
                    // Dates are written as a four-digit year, month, day, a space, then 24-hour
                    // hours, minutes and seconds, instead of the converter's default ISO form with
                    // a T separator.
                    timeFormat.DateTimeFormat = "yyyy'-'MM'-'dd' 'HH':'mm':'ss";
                    sResult = JsonConvert.SerializeObject(obj,timeFormat);
                }
            }
            return sResult;
        }
        /// <summary>
        /// Returns null for a null or empty string; unlike Serialization2String, sType must not be
        /// null here because Equals is called on it directly.
        /// </summary>
        public static T Deserialize2Object<T>(string str, string sType) where T : class
        {
            if (string.IsNullOrEmpty(str)) return null;
            if (sType.Equals("XML",StringComparison.OrdinalIgnoreCase))
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(T));
                // The string is turned into UTF-16 bytes so the stream's bytes agree with the
                // utf-16 declaration written by Serialization2String.
                byte[] bytes = System.Text.Encoding.Unicode.GetBytes(str);
                MemoryStream ms = new MemoryStream(bytes);
                // The as cast yields null rather than throwing when the result is not a T, which
                // lets callers fall back to JSON.
                return serializer.ReadObject(ms) as T;
            }
            else
            {
                // JSON is read with default settings; the custom date format above still parses
                // because Json.NET accepts that pattern as a date string.
                return JsonConvert.DeserializeObject<T>(str);
            }
        }
    }
}

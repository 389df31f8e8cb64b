/*
 * Exercises logging, data-access and text libraries through their public calls: per-severity log
 * files, a named log writer, the exception helper, paged SQL over a database taken from
 * configuration, and charset detection. Log tests stamp each message with a fresh GUID so that
 * lines left in a log file by earlier runs cannot satisfy the assertions. All log files are read
 * from a Logs folder under the test's base directory.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text;
using Garlavik.Dal;
using Garlavik.Infrastructure.Logging;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Xunit;

namespace Resume.Tests
{
    /// <summary>
    /// Jobs of 009 and 019 that run on the stand-ins under stubs/, tested through the folders' own code.
    /// </summary>
    public class StandInsTests
    {
        private static string LogFile(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs", name);
        }

        [Fact]
        public void InfrastructureLoggerWritesEachSeverityToItsOwnRollingFile()
        {
            string marker = Guid.NewGuid().ToString("N");
            // The write calls return tasks; waiting makes the line be in the file before the file
            // is read.
            Garlavik.Infrastructure.Logging.Logger.WriteInformation("started {0}", marker).Wait();
            Garlavik.Infrastructure.Logging.Logger.WriteError("failed {0}", new InvalidOperationException("disk full"), marker).Wait();

            Assert.Contains("[Information] started " + marker, File.ReadAllText(LogFile("Information.log")));
            string errors = File.ReadAllText(LogFile("Error.log"));
            Assert.Contains("[Error] failed " + marker, errors);
            Assert.Contains("INNER EXCEPTION LEVEL", errors);
            Assert.Contains("disk full", errors);
            // The error line appears only in Error.log, showing that each severity goes to its own
            // file.
            Assert.DoesNotContain("failed " + marker, File.ReadAllText(LogFile("Information.log")));
        }
    
        [Fact]
        public void NamedLoggerWritesEverySeverityToTheFileNamedAfterIt()
        {
            string marker = Guid.NewGuid().ToString("N");
            var option = new LoggerOption("Parser") { Rolling = true };
            // The file is read only after the using block has disposed the writer.
            using (var writer = LoggerWriterFactory.Create(option))
            {
                writer.WriteWarning("slow {0}", null, marker).Wait();
                writer.WriteVerbose("step {0}", marker).Wait();
            }

            string text = File.ReadAllText(LogFile("Parser.log"));
            Assert.Contains("[Warning] slow " + marker, text);
            // Verbose messages are written with the severity name Trace.
            Assert.Contains("[Trace] step " + marker, text);
        }

        [Fact]
        public void LoggerHelperWritesAnExceptionWhereTheConfigurationSays()
        {
            string marker = Guid.NewGuid().ToString("N");
            try
            {
                throw new InvalidOperationException("parse failed " + marker);
            }
            catch (Exception ex)
            {
                Garlavik.Logging.LoggerHelper.WriteException("resume text " + marker, ex);
            }

            string text = File.ReadAllText(LogFile("exception.log"));
            // The exception's message and the text passed alongside it both end up in the log.
            Assert.Contains("[Exception] Warning: parse failed " + marker, text);
            Assert.Contains("resume text " + marker, text);
        }

        [Fact]
        public void ExecutePageSqlReadsOnePageAndCountsEveryMatchingRow()
        {
            // Lets a connection string that uses the DataDirectory substitution find its file in
            // the test's base directory.
            AppDomain.CurrentDomain.SetData("DataDirectory", AppDomain.CurrentDomain.BaseDirectory);
            var db = DatabaseFactory.CreateDatabase();
            // Dropping and recreating the table keeps reruns from adding to rows left by earlier
            // runs.
            db.ExecuteNonQuery(db.GetSqlStringCommand("DROP TABLE IF EXISTS t_person; CREATE TABLE t_person (id INTEGER, name TEXT, age INTEGER)"));
            string[] names = { "a", "b", "c", "d", "e", "f", "g" };
            for (int i = 0; i < names.Length; i++)
            {
                var insert = db.GetSqlStringCommand("INSERT INTO t_person VALUES (@id, @name, @age)");
                db.AddInParameter(insert, "@id", DbType.Int32, i + 1);
                db.AddInParameter(insert, "@name", DbType.String, names[i]);
                // Ages are 10 for row a and 22 to 26 for rows b to g, so six rows match the filter
                // of age at least 20.
                db.AddInParameter(insert, "@age", DbType.Int32, i == 0 ? 10 : 20 + i);
                db.ExecuteNonQuery(insert);
            }
            DbParameter age = DbProviderFactories.GetFactory("Mono.Data.Sqlite").CreateParameter();
            age.ParameterName = "@age";
            age.DbType = DbType.Int32;
            age.Value = 20;

            int rowCount;
            var page = new List<string>();
            using (var reader = db.ExecutePageSql(new[] { age }, "select name", "from t_person", "where age >= @age", "id", 2, 2, out rowCount))
            {
                while (reader.Read())
                    page.Add(reader.GetString("name"));
            }

            // rowCount counts all six matching rows, not just the page. Ordered by id, the matches
            // are b to g, so the second page of two holds d and e.
            Assert.Equal(6, rowCount);
            Assert.Equal(new[] { "d", "e" }, page);
        }

        [Fact]
        public void CharsetDetectorNamesAnEncodingThatReadsGb2312TextBack()
        {
            string text = "本人毕业于北京大学计算机系，熟悉数据库开发与系统设计，曾在上海一家软件公司担任项目经理，负责团队管理和客户沟通。";
            byte[] bytes = Encoding.GetEncoding("gb2312").GetBytes(text);

            string[] charsets = Garlavik.Text.CharsetDetector.GetCharset(bytes);

            // The detected name is not compared; decoding with the first candidate must give the
            // text back, and a long passage gives the detector enough bytes to judge.
            Assert.Equal(text, Encoding.GetEncoding(charsets[0]).GetString(bytes));
            // Pure ASCII input gives the single candidate "ASCII".
            Assert.Equal(new[] { "ASCII" }, Garlavik.Text.CharsetDetector.GetCharset(Encoding.ASCII.GetBytes("plain text")));
        }
    }
}

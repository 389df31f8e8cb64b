using System;
using System.IO;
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
            Garlavik.Infrastructure.Logging.Logger.WriteInformation("started {0}", marker).Wait();
            Garlavik.Infrastructure.Logging.Logger.WriteError("failed {0}", new InvalidOperationException("disk full"), marker).Wait();

            Assert.Contains("[Information] started " + marker, File.ReadAllText(LogFile("Information.log")));
            string errors = File.ReadAllText(LogFile("Error.log"));
            Assert.Contains("[Error] failed " + marker, errors);
            Assert.Contains("INNER EXCEPTION LEVEL", errors);
            Assert.Contains("disk full", errors);
            Assert.DoesNotContain("failed " + marker, File.ReadAllText(LogFile("Information.log")));
        }
    }
}

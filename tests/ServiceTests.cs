/*
 * RunningHost starts a copy of the service host under mono on a free loopback port by rewriting
 * the endpoint address in its configuration, waits for the line that shows it is ready, and ends
 * it by writing "exit" to its standard input. Through IClassFixture, xUnit builds one host before
 * the first ServiceTests test, hands it to each test's constructor and disposes it after the last.
 * The tests call the service over SOAP through a WCF channel and over JSON through a plain HTTP
 * post, and check contact details, coded fields, the completion score and how a failed parse is
 * reported.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Daldezo.ResumeParse.Service.Contract;
using Garlavik.Daldezo.Services.DataContracts.Seeking;
using Xunit;
using ResumeText = Daldezo.ResumeParse.Service.Contract.ResumeText;

namespace Resume.Tests
{
    /// <summary>
    /// The host (027) started as a program on a free port of 127.0.0.1, with its own configuration
    /// (MariaDB must be running with 039's data: 027's mariadb.sh); typing "exit" ends it.
    /// </summary>
    public sealed class RunningHost : IDisposable
    {
        /// <summary>
        /// The child process; Dispose needs it to send "exit" or to kill it.
        /// </summary>
        private readonly Process m_Process;
        /// <summary>
        /// Collects standard output and standard error together. Their events arrive on other
        /// threads, so every append and every read locks it.
        /// </summary>
        private readonly StringBuilder m_Output = new StringBuilder();

        public RunningHost()
        {
            // Binding to port 0 lets the system choose an unused port; the listener is stopped at
            // once so the host can bind that port itself.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            BaseAddress = "http://127.0.0.1:" + port + "/ResumeParseService/";

            // A copy of the program beside it, whose configuration names the free port.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Copying the host keeps its own configuration file untouched; overwrite is on so a
            // run replaces the copy from the run before.
            string exe = Path.Combine(dir, "ServiceTestsHost.exe");
            File.Copy(Path.Combine(dir, "Daldezo.ResumeParse.Service.Host.exe"), exe, true);
            string config = File.ReadAllText(Path.Combine(dir, "Daldezo.ResumeParse.Service.Host.exe.config"));
            // Any port in the configured endpoint base address is replaced by the chosen one.
            File.WriteAllText(exe + ".config", Regex.Replace(config, @"http://127\.0\.0\.1:\d+/ResumeParseService/", BaseAddress));

            m_Process = new Process
            {
                StartInfo = new ProcessStartInfo("mono", "\"" + exe + "\"")
                {
                    WorkingDirectory = dir,
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                }
            };
            // warmedUp tells a real start apart from the other reasons the event is set.
            bool warmedUp = false;
            var started = new ManualResetEvent(false);
            m_Process.OutputDataReceived += (s, e) =>
            {
                lock (m_Output) m_Output.AppendLine(e.Data);
                // Program prints the first after the host opened and JointProbability loaded, and an
                // exception when either failed.
                if (e.Data != null && e.Data.Contains("连续词词典已初始化")) warmedUp = true;
                // Null Data marks the end of the output stream, for example when the process
                // exits, so a crash also stops the wait instead of running into the timeout.
                if (e.Data == null || warmedUp || e.Data.Contains("Exception")) started.Set();
            };
            m_Process.ErrorDataReceived += (s, e) => { lock (m_Output) m_Output.AppendLine(e.Data); };
            m_Process.Start();
            m_Process.BeginOutputReadLine();
            m_Process.BeginErrorReadLine();
            // Fails on the two-minute timeout and also when the wait ended for a reason other than
            // the ready line.
            if (!started.WaitOne(TimeSpan.FromMinutes(2)) || !warmedUp)
            {
                // Gives lines still in flight a moment to reach m_Output before it goes into the
                // exception message.
                Thread.Sleep(1000);
                Dispose();
                throw new InvalidOperationException("The host did not start:\n" + Output);
            }
        }

        /// <summary>
        /// Ends with a slash; the SOAP endpoint and the JSON operations are appended to it.
        /// </summary>
        public string BaseAddress { get; private set; }

        public string Output
        {
            get { lock (m_Output) return m_Output.ToString(); }
        }

        public IResumeParseService SoapClient()
        {
            // 10485760 bytes is 10 MiB, well above the binding's default message limit, and the
            // send timeout of two minutes allows for slow parses.
            var binding = new BasicHttpBinding { MaxReceivedMessageSize = 10485760, SendTimeout = TimeSpan.FromMinutes(2) };
            // Each call builds a new factory and a new channel.
            return new ChannelFactory<IResumeParseService>(binding, new EndpointAddress(BaseAddress + "soap")).CreateChannel();
        }

        public void Dispose()
        {
            // Skipped once the process has ended, since writing to its input would then fail.
            if (!m_Process.HasExited)
            {
                m_Process.StandardInput.WriteLine("exit");
                m_Process.StandardInput.Close();
                // Closing standard input after "exit" ends any further reads; if the host has not
                // quit within 20 seconds it is killed.
                if (!m_Process.WaitForExit(20000)) m_Process.Kill();
            }
        }
    }

    public class ServiceTests : IClassFixture<RunningHost>
    {
        /// <summary>
        /// Labelled contact lines followed by an education section and a work section with one
        /// entry each.
        /// </summary>
        private const string ChineseResume =
            "姓名：张伟\n性别：男\n出生日期：1988年5月\n手机：13812345678\n邮箱：zhangwei@example.com\n" +
            "教育经历\n2006.09-2010.07 北京大学 计算机科学与技术 本科\n" +
            "工作经历\n2010.07-2015.06 北京华信科技有限公司 软件工程师\n";

        private readonly RunningHost m_Host;

        public ServiceTests(RunningHost host)
        {
            m_Host = host;
        }

        /// <summary>
        /// Fixes the language, unlike the first test, which leaves it unset.
        /// </summary>
        private static ResumeText Text(string text)
        {
            return new ResumeText { Language = ResumeLanguage.SimplifiedChinese, Text = text };
        }

        [Fact]
        public void ParseRawResume_over_SOAP_gives_the_contact_details_and_a_completion()
        {
            // No language given: the service reports the one it detected.
            var result = m_Host.SoapClient().ParseRawResume(new ParseParameter(), new ResumeText { Text = ChineseResume });

            // The service's message is passed as the failure text, so a failed parse shows why.
            Assert.True(result.Status, result.Message);
            var person = result.AnalyseRawResume.PersonalInfomation.BaseInfo;
            Assert.Equal("张伟", person.Name);
            Assert.Equal("13812345678", person.Phone);
            Assert.Equal("zhangwei@example.com", person.Email);
            // Above 0, and not the 0.6111 that 026 gives when scoring throws.
            Assert.True(result.CompletionBoost > 0);
            Assert.NotEqual(0.6111, result.CompletionBoost);
            // This ResumeLanguage is the model's enum, a different type from the contract's
            // ResumeLanguage used in the request.
            Assert.Equal(Daldezo.ResumeParse.Common.DataContracts.ResumeLanguage.Chinese, result.AnalyseRawResume.ResumeLanguage);
        }

        [Fact]
        public void ParseStandardResume_over_SOAP_gives_the_coded_resume()
        {
            var result = m_Host.SoapClient().ParseStandardResume(new ParseParameter(), Text(ChineseResume));

            Assert.True(result.Status, result.Message);
            Assert.Equal("张伟", result.Resume.PersonalInfomation.Name);
            Assert.Equal("13812345678", result.Resume.PersonalInfomation.Phone);
            // Coded: the gender text as 022's Gender, the birth date as a date.
            Assert.Equal(Garlavik.Daldezo.Services.DataContracts.Gender.Male, result.Resume.PersonalInfomation.Gender);
            // A birth date given only as a year and month comes back as the first day of that
            // month.
            Assert.Equal(new DateTime(1988, 5, 1), result.Resume.PersonalInfomation.DateOfBirth);
            Assert.Equal(ResumeLanguage.SimplifiedChinese, result.Resume.Language);
            Assert.True(result.CompletionBoost > 0);
            Assert.NotEqual(0.6111, result.CompletionBoost);
        }

        [Fact]
        public void ExtractResume_over_JSON_gives_the_resume_back()
        {
            // Newlines are escaped as \n so the resume fits in one JSON string; the members name
            // the operation's two parameters.
            string body = "{\"Parameter\":{},\"ResumeText\":{\"Language\":2,\"Text\":\"" + ChineseResume.Replace("\n", "\\n") + "\"}}";
            string answer;
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                answer = client.UploadString(m_Host.BaseAddress + "json/ExtractResume", body);
            }

            // The reply wraps the returned object in a member named after the operation's result.
            Assert.StartsWith("{\"ExtractResumeResult\":{", answer);
            Assert.Contains("\"Name\":\"张伟\"", answer);
            Assert.Contains("\"Email\":\"zhangwei@example.com\"", answer);
        }

        [Fact]
        public void A_parse_that_throws_gives_Status_false_with_a_message()
        {
            // A null text makes the parse throw; the service reports this in the result instead of
            // as a SOAP fault.
            var result = m_Host.SoapClient().ParseRawResume(new ParseParameter(), Text(null));

            Assert.False(result.Status);
            Assert.False(string.IsNullOrEmpty(result.Message));
        }
    }
}

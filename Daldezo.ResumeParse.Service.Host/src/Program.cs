/*
 * Hosts the resume parsing service in a console process: it sends logging to the console, opens
 * the service host, warms the phrase probability data with one lookup, and then waits for an
 * "exit" command before disposing the host.
 */
using System;
using Daldezo.ResumeParse.Service;
using System.ServiceModel;
using System.ServiceModel.Description;
using Daldezo.ResumeParse.Service.Common;
using Daldezo.ResumeParse.ResumeParser;
using System.Runtime.CompilerServices;

namespace Daldezo.ResumeParse.Service.Host
{
    class Program
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void Main(string[] args)
        {
            LogHelper.Initialize(Console.Out);

            try
            {
                using (ServiceHost host = new ServiceHost(typeof(ResumeParseService)))
                {
                    try
                    {
                        host.Open();
                        LogHelper.AddLog("解析简历数据服务已启动。\r\n", false);
                        JointProbability.GetPhraseProbabilityDic(new string[] { "计算机,图像" });//JointProbability内部需要初始化好静态变量,使用第一次服务调用的时间
                        LogHelper.AddLog("连续词词典已初始化,服务对象的相关参数也已加载\r\n", false);
                        Console.Title = "简历API服务进程 已启动";
                    }
                    catch (Exception ex)
                    {
                        // Close on a faulted host throws, so a faulted host is aborted instead.
                        if (host.State == CommunicationState.Faulted)
                            host.Abort();
                        else
                            host.Close();
                        Console.WriteLine(ex.ToString());
                    }
                    // The command loop runs even after a startup failure, so the console stays
                    // open until "exit" is typed.
                    Console.WriteLine();

                    string command;
                    do
                    {
                        command = Console.ReadLine();
                    } while (!command.Equals("exit", StringComparison.OrdinalIgnoreCase) && !command.Equals("exit", StringComparison.OrdinalIgnoreCase));
                }
            }
            catch (Exception ex)
            {
                // Only the message is shown here, unlike the full exception text printed for
                // startup failures.
                Console.WriteLine(ex.Message);
            }

            Console.WriteLine("退出。\r\n");
            // Waits for a key so the exit message stays visible.
            Console.ReadKey();
        }
    }
}

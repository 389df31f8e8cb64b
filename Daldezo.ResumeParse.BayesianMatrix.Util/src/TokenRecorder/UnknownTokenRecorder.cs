using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Garlavik.Logging;
using System.Configuration;

namespace Daldezo.ResumeParse.BayesianMatrix.Util.TokenRecorder
{
	/// <summary>
	/// 未知Token记录器
	/// </summary>
	public class UnknownTokenRecorder
	{
		private static UnknownTokenRecorder instance = null;
		private Dictionary<string, long> unknownTokenDic = null;
		private readonly object unknownTokenLock = new object();

		/// <summary>
		/// Creating the recorder also starts the background thread that logs unknown tokens; it
		/// does not keep the process alive.
		/// </summary>
		private UnknownTokenRecorder()
		{
			this.unknownTokenDic = new Dictionary<string, long>();

			ThreadStart threadStarter = new ThreadStart(ProcessUnknownTokens);
			Thread thread = new Thread(threadStarter);
			thread.IsBackground = true;
			thread.Start();
		}

		/// <summary>
		/// 获取UnknownTokenRecorder单例
		/// </summary>
		public static UnknownTokenRecorder Instance
		{
			get
			{
				// No lock here, so two first callers can each create an instance and each start
				// its own logging thread.
				if (instance == null)
				{
					UnknownTokenRecorder.instance = new UnknownTokenRecorder();
				}
				return UnknownTokenRecorder.instance;
			}
		}

		/// <summary>
		/// 添加未知Token
		/// </summary>
		/// <param name="token"></param>
		public void AddUnknownToken(string token)
		{
			if (string.IsNullOrEmpty(token))
			{
				return;
			}

			// Reached from callers' threads while the background thread copies and swaps the
			// dictionary, so both take the same lock.
			lock (this.unknownTokenLock)
			{
				if (this.unknownTokenDic.ContainsKey(token))
				{
					this.unknownTokenDic[token] += 1;
				}
				else
				{
					this.unknownTokenDic[token] = 1;
				}
			}
		}

		/// <summary>
		/// 处理unknownTokenDic中的Token
		/// </summary>
		private void ProcessUnknownTokens()
		{
			while (true)
			{
				try
				{
					Dictionary<string, long> processUnknownTokenDic = new Dictionary<string, long>();
					// The copy and the swap run under the lock, so no token added meanwhile is lost.
					lock (this.unknownTokenLock)
					{
						foreach (var item in this.unknownTokenDic)
						{
							if (!string.IsNullOrEmpty(item.Key))
							{
								processUnknownTokenDic.Add(item.Key, item.Value);
							}
						}

						this.unknownTokenDic = new Dictionary<string, long>();
					}

					var sb = new System.Text.StringBuilder();
					foreach (var item in processUnknownTokenDic)
					{
						// Tokens seen only once in a period are not logged.
						if (item.Value > 1)
						{
							sb.AppendLine(string.Format("{0}\t{1}", item.Key, item.Value));
							// Writes out in pieces once the text passes 5000 characters so no
							// single log entry grows unbounded.
							if (sb.Length > 5000)
							{
								LoggerHelper.WriteInfomation(sb.ToString(), "UnknownToken");
								sb.Clear();
							}
						}
					}
					LoggerHelper.WriteInfomation(sb.ToString(), "UnknownToken");
				}
				catch (Exception e)
				{
					LoggerHelper.WriteException(e);
				}

                string interval = ConfigurationManager.AppSettings["UnknownTokenRecorderInterval"];

                if (!string.IsNullOrEmpty(interval))
                {
                    // The setting is in minutes; for example 5 sleeps 5 * 1000 * 60 = 300000 ms. A
                    // non-numeric value throws here, outside the try, and ends the thread.
                    Thread.Sleep((int)long.Parse(interval) * 1000 * 60);
                }
                else
                {
                    Thread.Sleep(1000 * 60);
                }
				
			}
		}
	}
}

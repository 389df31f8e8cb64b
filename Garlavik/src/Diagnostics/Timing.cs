/*
 * Measures named code regions with one Stopwatch per measurement and accumulates the results into
 * a process-wide dictionary of TimingStatistics, keyed by name without regard to case. Start
 * creates and starts an instance. Stop or SetValue ends it and merges its duration into the
 * statistics for its name, registering the name the first time it is seen. The static constructor
 * reads the app settings once. When timing is enabled, it starts a timer that periodically hands a
 * snapshot of all statistics to every registered logger and, with AutoClear on, then empties the
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Timers;

namespace Garlavik.Diagnostics
{
    /// <summary>
    /// 提供对应用程序的代码下的某一个区域进行耗时测定
    /// </summary>
    /// <example>
    /// 如果需要测定执行语句块1和语句块2的耗时情况，则进行如下操作：
    /// 1. 初始化一个<see cref="Timing"/>，并将其保存在变量timing中；
    /// 2. 调用语句块1
    /// 3. 使用Timing.Stop(timing)去通知代表结束测定耗时，并返回语句块1的耗时
    /// 4. 使用相同的名称的timiing调用语句块2
    /// </example>
    public sealed class Timing
    {
        internal const string ConditionString = "Timing";
        
        private Timing(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            
            Name = name;
            Watch = new Stopwatch();
        }

        /// <summary>
        /// 获取测定的名字
        /// </summary>
        public string Name { get; private set; }
        private Stopwatch Watch { get; set; }

        /// <summary>
        /// This is set by Stop from the stopwatch, or by SetValue from the caller, and is read by
        /// TimingStatistics.Append.
        /// </summary>
        internal TimeSpan InvokeTime { get; private set; }

        private static Dictionary<string, TimingStatistics> _TimingStatisticsDictionary = null;
        /// <summary>
        /// When true, each report clears the statistics after writing them, so the next report
        /// covers only the period since this one.
        /// </summary>
        private static bool _AutoClear = true;
        private static System.Timers.Timer _SystemTimer = null;
        private static object objWriteFileLock = new object();        
        /// <summary>
        /// Static field initializers run before the static constructor body. As a result, the text
        /// logger is always the first entry in loggerList, and a configured logger is added after
        /// it.
        /// </summary>
        private static TextTimingLogger textTimingLogger = new TextTimingLogger();
        private static List<ITimingLogger> loggerList = new List<ITimingLogger>
        {
            textTimingLogger
        };
        private static bool timingEnabled;
        private static string timingSource;

        static Timing()
        {
            // Timing is enabled unless the TimingEnabled setting says otherwise.
            timingEnabled = true;
            timingSource = ConfigurationManager.AppSettings["TimingSource"];
            _TimingStatisticsDictionary = new Dictionary<string, TimingStatistics>(StringComparer.OrdinalIgnoreCase);

            int timingInterval = 0;
            if (!int.TryParse(ConfigurationManager.AppSettings["TimingInterval"], out timingInterval)) {
                timingInterval = 60 * 60 * 1000; //一个小时打印一次
            }
            
            if (!string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["TimingEnabled"])) {
                // bool.TryParse writes false when it fails, so any non-blank value other than
                // "true" (in any letter case) disables timing.
                bool.TryParse(ConfigurationManager.AppSettings["TimingEnabled"], out timingEnabled);
            }

            //如果未指定，则生成configured的值
            if (string.IsNullOrWhiteSpace(timingSource)) {
                var process = Process.GetCurrentProcess();
                if (process != null) {
                    // The default source is the machine name, an underscore, then the process
                    // name.
                    timingSource = string.Format("{0}_{1}", process.MachineName, process.ProcessName);
                }
            }

            if (!string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["TimingLoggerType"])) {

                // A name that Type.GetType cannot resolve, like a type that does not implement
                // ITimingLogger, is ignored.
                var timingLoggerType = Type.GetType(ConfigurationManager.AppSettings["TimingLoggerType"]);
                var timingLogger = timingLoggerType == null ? null : Activator.CreateInstance(timingLoggerType) as ITimingLogger;
                if (timingLogger != null) {
                    AddTimingLogger(timingLogger);
                }
            }
                        
            if (timingEnabled) {

                // The interval is in milliseconds. System.Timers.Timer repeats by default and
                // raises Elapsed on a thread-pool thread, so PrintProfiling can run at the same
                // time as Start and Stop calls. With timing disabled no timer exists, and reports
                // are produced only when PrintProfiling is called directly.
                _SystemTimer = new System.Timers.Timer(timingInterval);                
                _SystemTimer.Elapsed += new ElapsedEventHandler((sender, e) => { PrintProfiling(); });
                _SystemTimer.Start();                                
            }
        }

        /// <summary>
        /// 添加一个记录器
        /// </summary>
        /// <param name="timingLogger"></param>
        public static void AddTimingLogger(ITimingLogger timingLogger) {            
            loggerList.Add(timingLogger);
        }

        public static bool AutoClear
        {
            get { return _AutoClear; }
            set { _AutoClear = value; }
        }

        /// <summary>
        /// Checked under the lock, so no read meets another thread's add and two threads never
        /// both add the same name.
        /// </summary>
        public static void Registe(string name) { 
            lock (_TimingStatisticsDictionary)
            {
                if (!_TimingStatisticsDictionary.ContainsKey(name)) { 
                    // Each statistics object records the source and process ID at the moment its
                    // name is first registered.
                    var ts = new TimingStatistics(name) { Source = timingSource };
                    var process = Process.GetCurrentProcess();
                    if (process != null)
                    {
                        ts.ProcessID = process.Id;
                    }

                    _TimingStatisticsDictionary.Add(name, ts);
                }
            }
        }

        public static void Clear() {

            lock (_TimingStatisticsDictionary)
            {
                _TimingStatisticsDictionary.Clear();
            }
        }

        /// <summary>
        /// 开始一个测定操作
        /// </summary>
        /// <param name="name">这个操作的名称</param>
        /// <returns>返回<see cref="Timing"/>实例。如果没有开启耗时统计功能，则返回 null。</returns>
        public static Timing Start(string name) {
            
            // When timing is disabled, no instance is created. Stop and SetValue return before
            // their null check in that case, and TimingSection skips Stop for a null instance.
            if (!timingEnabled){
                return null;
            }

            if (string.IsNullOrEmpty(name)){
                throw new ArgumentNullException("name");
            }

            var timing = new Timing(name);
            timing.Watch.Start();
            return timing;
        }

        /// <summary>
        /// 结束一个测定
        /// </summary>
        /// <param name="timing">此测定的<see cref="Timing"/>实例。</param>
        /// <returns>测定的执行耗时(毫秒)。如果未开启耗时统计功能， 则返回<see cref="TimeSpan.MinValue"/></returns>
        public static TimeSpan Stop(Timing timing)
        {
            // Returning TimeSpan.MinValue keeps a disabled run distinguishable from a genuine zero
            // duration.
            if (!timingEnabled)
            {
                return TimeSpan.MinValue;
            }

            if (timing == null)
            {
                throw new ArgumentNullException("timing");
            }

            timing.Watch.Stop();
            // Elapsed is read after the stopwatch is stopped, so the stored time covers the span
            // from Start to this point.
            timing.InvokeTime = timing.Watch.Elapsed;

            return AppendTiming(timing);
        }

        /// <summary>
        /// 强制设定一个测定的耗时(不再自动计算耗时时间)
        /// </summary>
        /// <param name="timing"></param>
        /// <param name="elapsedMilliseconds"></param>
        /// <returns></returns>
        public static TimeSpan SetValue(Timing timing, int elapsedMilliseconds) {

            if (!timingEnabled)
            {
                return TimeSpan.MinValue;
            }

            if (timing == null)
            {
                throw new ArgumentNullException("timing");
            }

            if (elapsedMilliseconds < 0) {
                throw new ArgumentOutOfRangeException("elapsedMilliseconds");
            }
             
            // The stopwatch is stopped only so that it stops counting; its reading is not used.
            timing.Watch.Stop();
            // Replaces the stopwatch reading with the value the caller supplies.
            timing.InvokeTime = TimeSpan.FromMilliseconds(elapsedMilliseconds);

            return AppendTiming(timing);
        }

        private static TimeSpan AppendTiming(Timing timing)
        {

            try
            {
                // Registered and read under the same lock, so no other thread adds or clears
                // between the two.
                lock (_TimingStatisticsDictionary)
                {
                    // Registe takes the same lock again. Monitor locks are re-entrant on the same
                    // thread, so this does not deadlock, and the name exists for the lookup that
                    // follows.
                    Registe(timing.Name);

                    _TimingStatisticsDictionary[timing.Name].Append(timing);
                }
            }
            catch (KeyNotFoundException) //防止当被设置为空时，出现异常
            {
            }

            // The caller gets this single measurement's duration, not the accumulated total.
            return timing.InvokeTime;
        }

        /// <summary>
        /// 获取打印数据的统计信息。
        /// </summary>
        /// <returns></returns>
        public static string GetProfilingInfo()
        {
            // Builds a text report with one ToString line per statistic and, with AutoClear on,
            // empties the dictionary after reading it.
            var sb = new StringBuilder();
            sb.AppendLine("======Timing Information=====");
            sb.AppendLine(DateTime.Now.ToString());            

            foreach (var ps in _TimingStatisticsDictionary)
            {
                try
                {
                    sb.AppendFormat("{0}\r\n", ps.Value);
                }
                catch
                {

                }
            }

            if (_AutoClear)
            {
                lock(_TimingStatisticsDictionary) {
                    _TimingStatisticsDictionary.Clear();
                    sb.AppendLine("上次统计数据清除。");
                }
            }

            sb.AppendLine("=============================");
            return sb.ToString();
        }

        /// <summary>
        /// 默认时间打印方法
        /// </summary>
        public static void PrintProfiling()
        {
            // Takes a snapshot list, under the lock, so that the loggers do not enumerate the live
            // dictionary.
            List<TimingStatistics> timingStatistics;
            lock (_TimingStatisticsDictionary)
            {
                timingStatistics = _TimingStatisticsDictionary.Select(x => x.Value).ToList();
            }
            // The loggers run outside the lock, so a slow logger does not block Stop calls. The
            // snapshot list holds the same TimingStatistics objects, which Append may still
            // update.
            foreach (var logger in loggerList) {
                logger.Log(timingStatistics);
            }

            if(_AutoClear) {
                // Clearing the dictionary means the next Stop for a name registers a fresh
                // TimingStatistics that starts from zero.
                Clear();    
            }
        }

        /// <summary>
        /// 指定文件
        /// </summary>
        /// <param name="fileName"></param>
        public static void PrintProfiling(string fileName) { 
                        
            if (string.IsNullOrEmpty(fileName)){
                throw new ArgumentNullException("fileName");
            }   

            // This writes through the shared text logger to the given file instead of the
            // configured one. Other loggers are not called here.
            textTimingLogger.Log(fileName, _TimingStatisticsDictionary.Select(x => x.Value));

            if (_AutoClear)
            {
                Clear();    
            }
        }

    }
}

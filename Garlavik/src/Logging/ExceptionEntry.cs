/*
 * Captures where an exception came from as flat text. The assembly, type and method come from the
 * exception's TargetSite; the file name and line number are parsed out of the StackTrace string;
 * and the exception's type name and message are copied directly. Instances are only made through
 * Create, and all properties are read-only afterwards. Both parsers rely on ':line' markers in the
 * trace, which appear only when debug symbols are available.
 */
using System;

namespace Garlavik.Logging
{
    /// <summary>
    /// 异常日志记录器
    /// </summary>
    public sealed class ExceptionEntry
    {
        private ExceptionEntry() { }

        public string AssemblyName { get; private set; }

        public string FileName { get; private set; }

        public int LineNumber { get; private set; }

        public string TypeName { get; private set; }

        public string MethodName { get; private set; }

        public string ExceptionName { get; private set; }

        public string ExceptionMessage { get; private set; }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            // {0} is the newline, so each field appears on its own line, with a trailing newline
            // at the end.
            return string.Format(
                "程序集-{1}{0}文件-{2}{0}行号-{3}{0}类型-{4}{0}方法-{5}{0}异常-{6}{0}异常消息-{7}{0}",
                Environment.NewLine,
                this.AssemblyName,
                this.FileName,
                this.LineNumber,
                this.TypeName,
                this.MethodName,
                this.ExceptionName,
                this.ExceptionMessage);
        }

        /// <summary>
        /// 创建 <see cref="ExceptionEntry"/>实例
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        public static ExceptionEntry Create(Exception error) { 
            
            if (error == null) {
                throw new ArgumentNullException("error");
            }

            // TargetSite is the method that threw the exception.
            var retValue = new ExceptionEntry {
                AssemblyName = error.TargetSite.Module.Assembly.GetName().Name,
                FileName = GetFileName(error),
                LineNumber = GetLineNumber(error),
                TypeName = error.TargetSite.DeclaringType.Name,
                MethodName = error.TargetSite.Name,
                ExceptionName = error.GetType().Name,
                ExceptionMessage = error.Message
            };
            
            return retValue;
        }

        /// <summary>
        /// 获取出错的文件名
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        private static string GetFileName(Exception error) {

            // Without ':line' anywhere in the trace, the file is reported as Unavailable.
            var pos = error.StackTrace.IndexOf(":line");
            if (pos == -1) {
                return "Unavailable";
            }

            var fileWithPath = error.StackTrace.Substring(0, pos);
            var fileWithPathInfo = fileWithPath.Split('\\');
            
            return fileWithPathInfo[fileWithPathInfo.Length - 1];
        }

        /// <summary>
        /// 获取异常发生的行号
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        private static int GetLineNumber(Exception error) {

            const string SearchString = ":line";

            //找出行号
            var stackTraceSegments = error.StackTrace.Split(' ');
            // The trace is split on spaces, so the line number is the segment right after the
            // first one ending in ':line'.
            var segmentPosition = 0;
            foreach (string item in stackTraceSegments)
            {
                if (item.EndsWith(SearchString))
                {
                    break;
                }
                ++segmentPosition;
            }

            // If no segment ends in ':line', there is no line information and 0 is returned.
            if (segmentPosition == stackTraceSegments.Length)
            {
                //this means the line number could not be found as the error.stacktrace did not contain [:line 00]
                return 0;
            }

            var lineNumberText = stackTraceSegments[segmentPosition + 1];
            var tempLineNumber = -1;

            // Convert to integer.
            try
            {
                // A frame followed by another ends in a carriage return and line feed, so its
                // segment looks like "42" plus those two characters, and dropping the last two
                // characters leaves 42.
                tempLineNumber = Convert.ToInt32(lineNumberText.Substring(0, lineNumberText.Length - 2));
            }
            catch (FormatException)  //如果异常，即找不到行号
            {
                // The last frame has no line break, so "42" shortened by two is empty and fails to
                // parse; the whole segment is parsed instead.
                tempLineNumber = Convert.ToInt32(lineNumberText);
            }
            catch (ArgumentOutOfRangeException)
            {
                // A single digit such as "7" cannot be shortened by two, so Substring throws and
                // "7" is parsed whole.
                tempLineNumber = Convert.ToInt32(lineNumberText);
            }

            return tempLineNumber;
        }
    }
}

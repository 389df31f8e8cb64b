using System;
using System.Threading.Tasks;

namespace Garlavik.Infrastructure.Logging{
    /// <summary>
     /// A simple static wrapper to quickly log messages without needing to pipeline the code.
     /// </summary>
     public static class Logger{

         internal static readonly string VerboseCategoryName;
         internal static readonly string InformationCategoryName;
         internal static readonly string WarningCategoryName;
		 internal static readonly string ErrorCategoryName;
         internal static readonly string CriticalCategoryName;

         /// <summary>
         /// Verbose maps to "Trace", not to the severity's own name.
         /// </summary>
         static Logger() {
             VerboseCategoryName = "Trace";
             InformationCategoryName = "Information";
             WarningCategoryName = "Warning";
             ErrorCategoryName = "Error";
             CriticalCategoryName = "Critical";
         }
         
         /// <summary>
         /// Logs a message to the default system as verbose.
         /// </summary>
         public static Task WriteVerbose(string format, params object[] args) {
             return LoggerWriterFactory.Default.WriteVerbose(format, args);
         }

         /// <summary>
         /// Logs a message to the default system as informational.
         /// </summary>
         public static Task WriteInformation(string format, params object[] args){
             return LoggerWriterFactory.Default.WriteInformation(format, args);
         }

         /// <summary>
         /// Logs a message to the default system as a warning.
         /// </summary>
         public static Task WriteWarning(string format, Exception ex = null, params object[] args) {
             return LoggerWriterFactory.Default.WriteWarning(format, ex, args);
         }

         /// <summary>
         /// Logs a message to the default system as an error.
         /// </summary>
         /// <remarks>This WILL propergate the exception to its system.</remarks>
         public static Task WriteError(string format, Exception ex = null, params object[] args) {
             return LoggerWriterFactory.Default.WriteError(format, ex, args);
         }

         /// <summary>
         /// Logs a message to the default system as a critical event.
         /// </summary>
         public static Task WriteCritical(string format, Exception ex = null, params object[] args) {
             return LoggerWriterFactory.Default.WriteCritical(format, ex, args);
         }

    }
}

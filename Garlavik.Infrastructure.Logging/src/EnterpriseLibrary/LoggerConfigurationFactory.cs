/*
 * Builds Enterprise Library logging configurations in two shapes. Create(option) sends every event
 * to one file named after the option's logger name, sends the logging block's own errors and
 * warnings to the event log, and can also echo to the console. Create() instead registers one log
 * source per category (error, warning, information, verbose and critical), each writing to its own
 * daily rolling file, plus a file for unprocessed entries. Both overloads share one static text
 * formatter. Both return a configuration with logging enabled and the information category as the
 * default source.
 */
using Garlavik.Infrastructure.Configuration;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

#region Using EntLib Directives

using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;
using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;

#endregion

namespace Garlavik.Infrastructure.Logging.EnterpriseLibrary
{
  internal class LoggerConfigurationFactory
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
public static LoggingConfiguration Create(object option)
    {
      #region initializations

      // A null option is rejected here with ArgumentException. A non-null value that is not a
      // LoggerOption fails later, at the first cast, with InvalidCastException instead.
      if (option == null)
      {
        throw new ArgumentException(ConstStrings.APPLICATION_CONFIGURATION_FAILED);
      }

      var categories = new List<string>();

      #endregion
      #region Generic Categories

      categories.Add(Logger.VerboseCategoryName);
      categories.Add(Logger.InformationCategoryName);
      categories.Add(Logger.WarningCategoryName);
      categories.Add(Logger.ErrorCategoryName);

      #endregion
      #region Expanded Categories

      categories.Add(Logger.CriticalCategoryName);

      #endregion
      #region Logging

      FlatFileTraceListener listenerOut;

      // Rolling picks a RollingFlatFileTraceListener. Both branches write to the same path, so a
      // logger name "Orders" gives LOG_FILE_TEMPLATE + "Orders" + LOG_FILE_EXTENSTION.
      if (((LoggerOption)option).Rolling)
      {
        // Passes 0 for roll size and archive limit, RollInterval.None, and Overwrite for an
        // existing roll target. Unlike the per-category listeners, this one has no daily interval.
        listenerOut = new RollingFlatFileTraceListener(
          ConstStrings.LOG_FILE_TEMPLATE
            + ((LoggerOption)option).LoggerName
            + ConstStrings.LOG_FILE_EXTENSTION,
          string.Empty,
          ConstStrings.Footer,
          (ILogFormatter)_SimplyFormatter,
          0,
          ConstStrings.TIMESTAMP_TEMPLATE,
          RollFileExistsBehavior.Overwrite,
          RollInterval.None,
          0);
      }
      else
      {
        listenerOut = new FlatFileTraceListener(
         ConstStrings.LOG_FILE_TEMPLATE
           + ((LoggerOption)option).LoggerName
           + ConstStrings.LOG_FILE_EXTENSTION,
         string.Empty,
         ConstStrings.Footer,
         (ILogFormatter)_SimplyFormatter);
      }

      #endregion

      #region configure TraceListeners

      var configuration = new LoggingConfiguration();

      // This overload adds no category sources, so the listeners on the special sources below are
      // the only ones that receive entries.
      configuration.DefaultSource = Logger.InformationCategoryName;
      configuration.IsLoggingEnabled = true;

      configuration.SpecialSources.Unprocessed.Level = SourceLevels.All;
      configuration.SpecialSources.Unprocessed.AutoFlush = true;

      // Failures inside the logging block itself go to the Windows event log rather than the file,
      // so a file listener that cannot write still leaves a record.
      var loggingListener = CreateEventLogTraceListener();

      configuration.SpecialSources.LoggingErrorsAndWarnings.AddTraceListener(loggingListener);
      configuration.SpecialSources.LoggingErrorsAndWarnings.Level = SourceLevels.All;
      configuration.SpecialSources.LoggingErrorsAndWarnings.AutoFlush = true;

      // The single file listener is attached asynchronously to AllEvents, so every entry reaches
      // it whatever its category.
      configuration.SpecialSources.AllEvents.AddAsynchronousTraceListener(listenerOut , 30000);
      configuration.SpecialSources.AllEvents.Level = SourceLevels.All;
      configuration.SpecialSources.AllEvents.AutoFlush = true;

      // The console echo is added only when the setting compares equal to true. It sits on
      // AllEvents, so it repeats every entry the file receives.
      if (ApplicationSettings.Current.LoggingSettings.EnabledConsoleTraceListener == true)
      {
        configuration.SpecialSources.AllEvents.AddAsynchronousTraceListener(
          new ConsoleTraceListener((ILogFormatter)_SimplyFormatter) , 30000);
      }

      #endregion

      return configuration;
    }

    /// <summary>
    /// Empty constructor. The static methods need no instance.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public LoggerConfigurationFactory()
    {
    }

    /// <summary>
    /// One TextFormatter shared by every listener from both overloads. It is stored as object, so
    /// each use casts it back to ILogFormatter.
    /// </summary>
    private static readonly object _SimplyFormatter =
      new TextFormatter(Garlavik.Infrastructure.Logging.EnterpriseLibrary.ConstStrings.SIMPLY_FORMAT);

    [MethodImpl(MethodImplOptions.NoInlining)]
internal static LoggingConfiguration Create()
    {
      #region initializations

      var categories = new List<string>();

      // Creates one rolling file per category. For example, the error category writes to
      // LOG_FILE_TEMPLATE + that category name + the extension.
      var traceErrorListener = CreateFlatFileTraceListener(Logger.ErrorCategoryName, _SimplyFormatter);
      var traceWarningListener = CreateFlatFileTraceListener(Logger.WarningCategoryName, _SimplyFormatter);
      var traceInformationListener = CreateFlatFileTraceListener(Logger.InformationCategoryName, _SimplyFormatter);
      var traceVerboseListener = CreateFlatFileTraceListener(Logger.VerboseCategoryName, _SimplyFormatter);
      var traceCriticalListener = CreateFlatFileTraceListener(Logger.CriticalCategoryName, _SimplyFormatter);
      // Entries that match no category source reach this plain, non-rolling file through the
      // Unprocessed source.
      var unprocessedListener = new FlatFileTraceListener(
        ConstStrings.UNPROCESSED_LOG_FILE,
        string.Empty,
        ConstStrings.Footer,
        (ILogFormatter)_SimplyFormatter);

      var configuration = new LoggingConfiguration();
      configuration.DefaultSource = Logger.InformationCategoryName;
      configuration.IsLoggingEnabled = true;

      #endregion
      #region configure TraceListeners

      #region Generic Categories

      categories.Add(Logger.ErrorCategoryName);
      // Each category becomes its own source at all levels, with auto-flush on, and feeds only its
      // own file listener.
      configuration.AddLogSource(Logger.ErrorCategoryName, SourceLevels.All, true).
        AddAsynchronousTraceListener(traceErrorListener , 30000);

      categories.Add(Logger.WarningCategoryName);
      configuration.AddLogSource(Logger.WarningCategoryName, SourceLevels.All, true).
        AddAsynchronousTraceListener(traceWarningListener , 30000);

      categories.Add(Logger.InformationCategoryName);
      configuration.AddLogSource(Logger.InformationCategoryName , SourceLevels.All, true).
        AddAsynchronousTraceListener(traceInformationListener , 30000);

      categories.Add(Logger.VerboseCategoryName);
      configuration.AddLogSource(Logger.VerboseCategoryName , SourceLevels.All, true)
        .AddAsynchronousTraceListener(traceVerboseListener , 30000);

      #endregion
      #region Expanded Categories

      categories.Add(Logger.CriticalCategoryName);
      configuration.AddLogSource(Logger.CriticalCategoryName , SourceLevels.All, true).
        AddAsynchronousTraceListener(traceCriticalListener , 30000);

      #endregion

      configuration.SpecialSources.Unprocessed.AddAsynchronousTraceListener(unprocessedListener , 30000);
      configuration.SpecialSources.Unprocessed.AutoFlush = true;
      configuration.SpecialSources.Unprocessed.Level = SourceLevels.All;

      // The error-category listener instance is reused here. The block's internal errors and
      // warnings therefore land in the same file as entries logged under the error category.
      configuration.SpecialSources.LoggingErrorsAndWarnings.AddAsynchronousTraceListener(traceErrorListener , 30000);
      configuration.SpecialSources.LoggingErrorsAndWarnings.AutoFlush = true;
      configuration.SpecialSources.LoggingErrorsAndWarnings.Level = SourceLevels.All;

      // AllEvents gets no file listener in this overload, because the per-category files already
      // hold the entries. Only the optional console echo is added to it.
      configuration.SpecialSources.AllEvents.AutoFlush = true;
      configuration.SpecialSources.AllEvents.Level = SourceLevels.All;

      if (ApplicationSettings.Current.LoggingSettings.EnabledConsoleTraceListener == true)
      {
        configuration.SpecialSources.AllEvents.AddAsynchronousTraceListener(
          new ConsoleTraceListener((ILogFormatter)_SimplyFormatter) , 30000);
      }

      #endregion

      return configuration;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
private static FlatFileTraceListener CreateFlatFileTraceListener(object categoryName , object formatter)
    {
      // Rolls daily and keeps an existing roll target by incrementing its name. It passes 0 for
      // roll size and archive limit, and uses LOG_TRACE_LISTENER_FOOTER rather than the Footer
      // used by Create(option).
      var result = new RollingFlatFileTraceListener(ConstStrings.LOG_FILE_TEMPLATE
                                             + categoryName
                                             + ConstStrings.LOG_FILE_EXTENSTION
        , string.Empty
        , ConstStrings.LOG_TRACE_LISTENER_FOOTER
        , (ILogFormatter)formatter
        , 0
        , ConstStrings.TIMESTAMP_TEMPLATE
        , RollFileExistsBehavior.Increment
        , RollInterval.Day
        , 0);
      return result;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
private static TraceListener CreateEventLogTraceListener()
    {
      // Opens the event log named by EVENT_LOG_TRACE_LISTENER and formats entries with the shared
      // formatter. Create(option) attaches the result to LoggingErrorsAndWarnings.
      var eventLogTraceListener =
        new FormattedEventLogTraceListener(
         new System.Diagnostics.EventLog(ConstStrings.EVENT_LOG_TRACE_LISTENER) , (ILogFormatter)_SimplyFormatter);

      return eventLogTraceListener;
    }
  }
}

using Microsoft.Practices.EnterpriseLibrary.Logging;
using System;
using System.Threading.Tasks;

namespace Garlavik.Infrastructure.Logging.EnterpriseLibrary
{
    /// <summary>
    /// Sends each message to a LogWriter on a background task, with the category chosen by
    /// severity. The instance owns the LogWriter and releases it on Dispose.
    /// </summary>
    internal class LoggerWriter
        : ILoggerWriter, IDisposable
    {
        #region private fields

        private LogWriter m_LogWriter;

        #endregion

        #region constructors

        public LoggerWriter(LoggingConfiguration config)
        {
            // Checked before any configuration work, so a null config never reaches
            // LoggerConfigurationFactory.Create or the LogWriter constructor.
            if (config == null)
                throw new ArgumentNullException("configuration");

            // Force instantiation of configuration
            LoggerConfigurationFactory.Create();

            // The writer is built from the config argument; the factory call above does not supply
            // it.
            m_LogWriter = new LogWriter(config);
        }

        #endregion

        #region public methods

        #region IDispose interface

        /// <summary>
        /// Dispose main writer objects
        /// </summary>
        public void Dispose()
        {
            // Passing true lets Dispose(Boolean) release the managed LogWriter. The finalizer path
            // would pass false and leave it alone.
            Dispose(true);
            // Take yourself off the Finalization queue to prevent finalization code for this object from executing 
            // a second time. 
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Gets value indicating if object has been disposed
        /// </summary>
        public Boolean IsDisposed { get; private set; }

        #endregion

        #region Asynchronous logging

        /// <summary>
        /// Logs specified message asynchronously if verbose mode is enabled in configuration.
        /// </summary>
        /// <param name="message">Log entry to be logged.</param>
        /// <returns>
        /// Ha entry naplózása aszinkron módon, ha verbose módban van beállítva a configuráció, akkor naplózzon; különben nem csinál semmit.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">message is null.</exception>
        /// <seealso cref="Logger.Verbose"/>
        /// <seealso cref="Logger.VerboseCategoryName"/>
        public virtual Task WriteVerbose(object message)
        {
            if (null == message)
                throw new ArgumentNullException("message");

            // The null check runs on the caller's thread, so a null message throws at once instead
            // of faulting the returned Task. ToString and the write run later on a thread pool
            // thread, so a failure there surfaces only through the returned Task.
            return Task.Run(() => m_LogWriter.Write(message.ToString(), Logger.VerboseCategoryName));
        }

        /// <summary>
        /// Logs specified message asynchronously.
        /// </summary>
        /// <param name="message">Log entry to be logged.</param>
        /// <returns>
        /// Ha entry naplózása aszinkron módon.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">message is null.</exception>
        /// <seealso cref="Logger.Information"/>
        /// <seealso cref="Logger.InformationCategoryName"/>
        public virtual Task WriteInformation(object message)
        {
            if (null == message)
                throw new ArgumentNullException("message");

            // Each call queues a separate task, so two calls made in a row may be written in
            // either order.
            return Task.Run(() => m_LogWriter.Write(message.ToString(), Logger.InformationCategoryName));
        }

        /// <summary>
        /// Logs specified warning message asynchronously.
        /// </summary>
        /// <param name="message">Log entry to be logged.</param>
        /// <param name="ex">Exception to be logged.</param>
        /// <returns>
        /// Hiba esemény naplózása aszinkron módon. 
        /// </returns>
        /// <exception cref="System.ArgumentNullException">message is null.</exception>
        /// <seealso cref="Logger.Warning"/>
        /// <seealso cref="Logger.WarningCategoryName"/>
        public virtual Task WriteWarning(object message, Exception ex = null)
        {
            if (null == message)
                throw new ArgumentNullException("message");

            // ex defaults to null, so BuildExceptionMessage receives null whenever the caller
            // gives no exception.
            return Task.Run(() => m_LogWriter.Write(LoggerHelper.BuildExceptionMessage(message.ToString(), ex), Logger.WarningCategoryName));
        }

        /// <summary>
        /// Logs specified error message asynchronously.
        /// </summary>
        /// <param name="message">Log entry to be logged.</param>
        /// <param name="ex">Exception to be logged.</param>
        /// <returns>
        /// Hiba esemény naplózása aszinkron módon. 
        /// </returns>
        /// <exception cref="System.ArgumentNullException">message is null.</exception>
        /// <seealso cref="Logger.Error"/>
        /// <seealso cref="Logger.ErrorCategoryName"/>
        public virtual Task WriteError(object message, Exception ex = null)
        {
            if (null == message)
                throw new ArgumentNullException("message");

            return Task.Run(() => m_LogWriter.Write(LoggerHelper.BuildExceptionMessage(message.ToString(), ex), Logger.ErrorCategoryName));
        }

        /// <summary>
        /// Logs specified critical message asynchronously.
        /// </summary>
        /// <param name="message">Log entry to be logged.</param>
        /// <param name="ex">Exception to be logged.</param>
        /// <returns>
        /// Hiba esemény naplózása aszinkron módon. 
        /// </returns>
        /// <exception cref="System.ArgumentNullException">message is null.</exception>
        /// <seealso cref="Logger.Critical"/>
        /// <seealso cref="Logger.CriticalCategoryName"/>
        public virtual Task WriteCritical(object message, Exception ex = null)
        {
            if (null == message)
                throw new ArgumentNullException("message");

            return Task.Run(() => m_LogWriter.Write(LoggerHelper.BuildExceptionMessage(message.ToString(), ex), Logger.CriticalCategoryName));
        }

        /// <summary>
        /// Logs specified message asynchronously.
        /// </summary>
        /// <param name="entry">Log entry to be logged.</param>
        /// <returns>
        /// SideEffect: ha entry naplózása aszinkron módon.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">entry is null.</exception>
        public virtual Task Write(LogEntry entry)
        {
            if (null == entry)
                throw new ArgumentNullException("entry");

            // Each severity maps to one category name. Only Warning, Error and Critical pass
            // entry.Exception on; for Verbose and Information it is dropped.
            switch (entry.Severity)
            {
                case LogSeverity.Verbose:
                    return WriteVerbose(entry.Message);

                case LogSeverity.Information:
                    return WriteInformation(entry.Message);

                case LogSeverity.Warning:
                    return WriteWarning(entry.Message, entry.Exception);

                case LogSeverity.Error:
                    return WriteError(entry.Message, entry.Exception);

                case LogSeverity.Critical:
                    return WriteCritical(entry.Message, entry.Exception);

                default:
                    // An unlisted severity throws synchronously, so no Task is returned to await.
                    throw new NotSupportedException("Specified LogSeverity is not supported");
            }
        }

        #endregion

        #endregion

        #region private methods

        /// <summary>
        /// Dispose log writer
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
        {
            // A second call returns here, so the LogWriter is disposed at most once per instance.
            if (IsDisposed)
                // Protection from multiple thread, or multiple calls
                return;

            // If desctructor called, all internatl resources will be disposed from finalizer of LogWriter class.
            if (disposing && null != m_LogWriter)
            {
                // Free internal resources
                m_LogWriter.Dispose();
                // Dropping the reference also makes the null check above skip this block on any
                // later pass.
                m_LogWriter = null;
            }

            // Set even when disposing is false, so the instance counts as disposed after either
            // path.
            IsDisposed = true;
        }


        #endregion
    }
}

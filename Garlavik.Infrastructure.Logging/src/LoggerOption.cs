/*
 * Holds settings for one named logger: a name that is fixed at construction and a Rolling flag
 * that callers may change later.
 */
using System;
using System.Runtime.CompilerServices;

namespace Garlavik.Infrastructure.Logging
{
    public class LoggerOption
    {
        private string _LoggerName;
        private bool _Rolling;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LoggerOption(string name)
        {
            // Empty and whitespace-only names are rejected as well as null, and each is reported
            // as ArgumentNullException.
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentNullException("name");
            }
            LoggerName = name;
        }

        public string LoggerName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _LoggerName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                _LoggerName = value;
            }
        }

        public bool Rolling
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _Rolling;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _Rolling = value;
            }
        }
    }
}

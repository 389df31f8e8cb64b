/*
 * A TextWriter that forwards whatever is written to the Enterprise Library Logger under a single
 * category, so code that takes a TextWriter can send its output into logging. Each call that
 * reaches one of the three Write overrides becomes a separate log entry.
 */
using System;
using System.IO;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace Garlavik.Logging
{
    public sealed class EnterpriseLibraryLoggingTextWriter : TextWriter
    {
        public EnterpriseLibraryLoggingTextWriter() 
        { 
        
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="category"></param>
        public EnterpriseLibraryLoggingTextWriter(string category)
        {
            if (category == null)
            {
                throw new ArgumentNullException("category");
            }
            Category = category;
        }

        /// <summary>
        /// This is null after the parameterless constructor, and the setter does not check the
        /// value.
        /// </summary>
        public string Category { get; set; }


        public override Encoding Encoding
        {
            get
            {
                // Reports UTF-16; no bytes are actually produced, since the text goes straight to
                // the Logger.
                return Encoding.Unicode;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="value"></param>
        public override void Write(string value)
        {
            Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Write(value, Category);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="value"></param>
        public override void Write(char value)
        {
            // Each single character becomes its own log entry.
            Write(value.ToString());
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="index"></param>
        /// <param name="count"></param>
        public override void Write(char[] buffer, int index, int count)
        {
            // The requested slice of the buffer becomes one string, and so one log entry.
            var str = new string(buffer, index, count);
            Write(str);
        }
    }
}

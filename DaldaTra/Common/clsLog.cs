/*
 * A thread-safe text log. Every append method funnels into AppendText, which takes the lock, so
 * whole lines from the worker thread never interleave with a read by ToString.
 */
using System;
using System.Text;

namespace DaldaTra.Common
{
    /// <summary>A text log written by the query's worker thread and read by the user interface.</summary>
    public class clsLog
    {
        /// <summary>
        /// Only ever touched under _lock.
        /// </summary>
        private StringBuilder _text = new StringBuilder();
        private object _lock = new object();

        public void AppendText(string text)
        {
            lock (_lock) { _text.Append(text); }
        }

        public void AppendLine()
        {
            AppendText(Environment.NewLine);
        }

        public void AppendLine(string text)
        {
            AppendText(text + Environment.NewLine);
        }

        /// <summary>The line behind a time stamp.</summary>
        public void AppendLineTS(string text)
        {
            // The stamp is local time with milliseconds. For example, 14:03:07.215 followed by a
            // blank and the text.
            AppendLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + text);
        }

        public void AppendDividerLine()
        {
            AppendLine(new string('-', 80));
        }

        public void AppendDoubleDividerLine()
        {
            AppendLine(new string('=', 80));
        }

        public void AppendHeaderBlock(string title)
        {
            AppendDoubleDividerLine();
            // A title between two lines of 80 equals signs.
            AppendLine("-- " + title);
            AppendDoubleDividerLine();
        }

        public override string ToString()
        {
            lock (_lock) { return _text.ToString(); }
        }
    }
}

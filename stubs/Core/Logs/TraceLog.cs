// Stand-in for the console framework's trace log: timestamped lines appended to a log file in the
// settings folder.
using System;
using System.Diagnostics;
using System.IO;
using Talrelor.ACQUITY.Utilities;

namespace Talrelor.ACQUITY
{
    public static class TraceLog
    {
        private static readonly object sync = new object();
        private static string fileName = "TraceLog.txt";

        /// <summary>The log file: the name given to Initialize (else TraceLog.txt) in the settings folder.</summary>
        public static string FilePath
        {
            get { return Path.Combine(AcquitySettings.Folder, fileName); }
        }

        /// <summary>Logs to logFileName from now on, emptying it first unless append.</summary>
        public static void Initialize(string logFileName, bool append)
        {
            lock (sync)
            {
                fileName = logFileName;
                if (!append)
                    File.WriteAllText(FilePath, string.Empty);
            }
        }

        public static void Write(TraceLevel level, string message, string source)
        {
            Append(level + " [" + source + "] " + message);
        }

        public static void WriteException(Exception e)
        {
            Append(TraceLevel.Error + " " + e);
        }

        public static void WriteException(Exception e, string message)
        {
            Append(TraceLevel.Error + " " + message + ": " + e);
        }

        private static void Append(string line)
        {
            lock (sync)
                File.AppendAllText(FilePath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff ") + line + Environment.NewLine);
        }
    }
}

// Stand-in for the console framework's connection to the instrument server and its launcher of the
// console client.
using System;
using System.Diagnostics;
using System.Reflection;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
    public class Connection
    {
        /// <summary>
        /// The console client program: the one named by the environment variable W2475_CONSOLE_CLIENT,
        /// else the program that runs (the console host itself).
        /// </summary>
        public static string ConsoleClientPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("W2475_CONSOLE_CLIENT");
                if (string.IsNullOrEmpty(path))
                    path = Assembly.GetEntryAssembly().Location;
                return path;
            }
        }

        /// <summary>The instrument server the console arguments name: the one in this process.</summary>
        public IRemote CreateRemoteSystem(string consoleArgs)
        {
            return InstrumentServer.Local;
        }

        /// <summary>Starts the console client with consoleArgs as its command line; false when it cannot start.</summary>
        public static bool LaunchConsoleClient(string consoleArgs)
        {
            try
            {
                using (Process process = Process.Start(ConsoleClientPath, consoleArgs))
                    return process != null;
            }
            catch (Exception e)
            {
                TraceLog.WriteException(e, "LaunchConsoleClient " + ConsoleClientPath);
                return false;
            }
        }
    }
}

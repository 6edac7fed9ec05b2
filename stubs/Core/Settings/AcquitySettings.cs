// Stand-in for the console framework's shared settings file and its lock.
using System;
using System.IO;
using System.Threading;

namespace Talrelor.ACQUITY.Utilities
{
    public static class AcquitySettings
    {
        /// <summary>
        /// The settings folder: the one named by the environment variable W2475_SETTINGS_DIR, else
        /// Talrelor/ACQUITY under the local application data folder. Created when missing.
        /// </summary>
        public static string Folder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("W2475_SETTINGS_DIR");
                if (string.IsNullOrEmpty(folder))
                    folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Talrelor", "ACQUITY");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        /// <summary>The settings XML file in the settings folder, created with an empty root when missing.</summary>
        public static string SettingsFilePath
        {
            get
            {
                string path = Path.Combine(Folder, "AcquitySettings.xml");
                if (!File.Exists(path))
                    File.WriteAllText(path, "<Settings />");
                return path;
            }
        }
    }

    /// <summary>Holds the settings file for one thread of this process until disposed.</summary>
    public class AcquitySettingsLock : IDisposable
    {
        private static readonly object fileLock = new object();

        public AcquitySettingsLock()
        {
            Monitor.Enter(fileLock);
        }

        public void Dispose()
        {
            Monitor.Exit(fileLock);
        }
    }
}

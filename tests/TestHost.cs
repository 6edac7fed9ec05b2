using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Talrelor.ACQUITY;
using Talrelor.ACQUITY.Remote;

namespace W2475.Tests
{
    /// <summary>
    /// Joins the program as the example host does: the plug-in's resources, the in-process instrument
    /// server with a simulated detector per test, the console's connection; settings in a temp folder.
    /// </summary>
    internal static partial class TestHost
    {
        private static int count;

        static TestHost()
        {
            string folder = Path.Combine(Path.GetTempPath(), "w2475-tests-" + Process.GetCurrentProcess().Id);
            Environment.SetEnvironmentVariable("W2475_SETTINGS_DIR", folder);
            AcquityResources.InitializeAssembly(typeof(W2475FormManager).Assembly);
            Globals.Remote = new Connection().CreateRemoteSystem("");
        }

        /// <summary>Publishes a RemoteW2475 for a new detector (its own simulated device) and waits for its first status.</summary>
        public static RemoteW2475 Publish()
        {
            string id = "W2475#T" + (++count).ToString("0000");
            RemoteW2475 remote = new RemoteW2475(null, id);
            InstrumentServer.Publish(id, remote);
            WaitFor(() => remote.StatusState.Length > 0);
            return remote;
        }

        /// <summary>Pumps the UI messages until the condition holds; fails after the timeout.</summary>
        public static void WaitFor(Func<bool> condition, int milliseconds = 15000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                    throw new TimeoutException("condition not met in " + milliseconds + " ms");
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Answers the next modal dialog that opens with the given result (as a person would click it),
        /// and returns the text of that dialog's window.
        /// </summary>
        public static Func<string> AnswerNextDialog(DialogResult answer)
        {
            string caption = null;
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Modal)
                    {
                        timer.Stop();
                        caption = form.Text;
                        form.DialogResult = answer;
                        return;
                    }
                }
            };
            timer.Start();
            return () => caption;
        }
    }
}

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

        /// <summary>Pumps the UI messages for that long.</summary>
        public static void Pump(int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            WaitFor(() => watch.ElapsedMilliseconds >= milliseconds);
        }

        /// <summary>
        /// Once the window manager (tests/run starts it, as the README's start does) has answered what
        /// was asked before, holds it while the action runs and its window requests are sent, so that it
        /// answers them all afterwards, as a busy one does; then pumps the UI messages until its answers arrived.
        /// </summary>
        public static void WindowManagerAnswersAfter(Action act)
        {
            string pid = Environment.GetEnvironmentVariable("WINDOW_MANAGER_PID") ?? throw new InvalidOperationException("no WINDOW_MANAGER_PID: run tests/run");
            Pump(500);
            Process.Start("kill", "-STOP " + pid).WaitForExit();
            try
            {
                act();
                Pump(500);
            }
            finally
            {
                Process.Start("kill", "-CONT " + pid).WaitForExit();
            }
            Pump(500);
        }

        /// <summary>
        /// Answers the next modal dialog that opens with the given result (as a person would click it),
        /// and returns the text of that dialog's window.
        /// </summary>
        public static Func<string> AnswerNextDialog(DialogResult answer)
        {
            string caption = null;
            WhenDialogOpens(form => { caption = form.Text; form.DialogResult = answer; });
            return () => caption;
        }

        /// <summary>
        /// Raises the form's Activated as the window system does when the form gets the user's
        /// attention, at once (the window manager's own activation comes when it gets to it).
        /// </summary>
        public static void RaiseActivated(Form form)
        {
            // Reflection: OnActivated is protected and no public path activates a window here.
            typeof(Form).GetMethod("OnActivated", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(form, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Once the next modal dialog is open (and activated), does what the user does in it; a dialog
        /// that the user's clicks left open is ended with Abort, so that a test fails instead of hanging.
        /// </summary>
        public static void WhenDialogOpens(Action<Form> act)
        {
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Modal)
                    {
                        timer.Stop();
                        RaiseActivated(form);
                        act(form);
                        if (form.DialogResult == DialogResult.None)
                            form.DialogResult = DialogResult.Abort;
                        return;
                    }
                }
            };
            timer.Start();
        }
    }
}

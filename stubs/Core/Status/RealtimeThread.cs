// Stand-in for the console framework's realtime thread: polls a status source off the UI thread and
// shows the result on the UI thread of a control.
using System;
using System.Threading;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    public class RealtimeThread
    {
        public delegate void RealTimeThreadHandler(out object statusObject);
        public delegate void DisplayStatusDataHandler(object statusObject);

        /// <summary>Raised on the polling thread; its object goes to DisplayStatusDataEvent.</summary>
        public event RealTimeThreadHandler RealTimeThreadEvent;
        /// <summary>Raised on the control's UI thread.</summary>
        public event DisplayStatusDataHandler DisplayStatusDataEvent;

        public const int Interval = 500;

        private readonly object sync = new object();
        private readonly Control control;
        private Thread thread;
        private volatile bool enableUpdates;

        public RealtimeThread(Control control)
        {
            this.control = control;
        }

        /// <summary>While true, polls every Interval ms (once the control has a window handle).</summary>
        public bool EnableUpdates
        {
            get { return enableUpdates; }
            set
            {
                lock (sync)
                {
                    enableUpdates = value;
                    if (value && thread == null)
                    {
                        thread = new Thread(Run);
                        thread.IsBackground = true;
                        thread.Start();
                    }
                }
            }
        }

        private void Run()
        {
            while (true)
            {
                lock (sync)
                {
                    if (!enableUpdates || control.IsDisposed)
                    {
                        thread = null;
                        return;
                    }
                }
                if (control.IsHandleCreated)
                    Poll();
                Thread.Sleep(Interval);
            }
        }

        private void Poll()
        {
            try
            {
                object status = null;
                RealTimeThreadHandler poll = RealTimeThreadEvent;
                if (poll != null)
                    poll(out status);
                control.BeginInvoke(new Action<object>(Display), status);
            }
            catch (InvalidOperationException)
            {
                // The control lost its window handle between the check and the call.
            }
            catch (Exception e)
            {
                TraceLog.WriteException(e);
            }
        }

        private void Display(object status)
        {
            DisplayStatusDataHandler display = DisplayStatusDataEvent;
            if (enableUpdates && display != null)
                display(status);
        }
    }
}

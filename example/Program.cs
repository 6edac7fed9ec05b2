// The example host: does the instrument server's part (publishes a RemoteW2475) and the console's
// part (loads W2475FormManager), and no more. Run: see README.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Talrelor.ACQUITY;
using Talrelor.ACQUITY.Remote;

namespace W2475Example
{
    internal static class Program
    {
        /// <param name="args">the detector id ("W2475#serial"), also handed on as the console arguments</param>
        [STAThread]
        private static void Main(string[] args)
        {
            string id = args.Length > 0 ? args[0] : "W2475#A01234";

            // As the instrument server: initialize the plug-in's resources and publish the detector.
            AcquityResources.InitializeAssembly(typeof(W2475FormManager).Assembly);
            InstrumentServer.Publish(id, new RemoteW2475(null, id));

            // As the console: connect to the server and load the plug-in.
            Globals.Remote = new Connection().CreateRemoteSystem(string.Join(" ", args));
            Application.Run(new ConsoleForm(id, string.Join(" ", args)));
        }
    }

    /// <summary>The console's main window: navigator, system toolbar, system page and the plug-in's pages.</summary>
    internal class ConsoleForm : Form, IParentForm
    {
        // The console knows the plug-in by the interfaces it implements.
        private readonly IFormManager formManager;
        private readonly IStartup startup;
        private readonly IStartupFormManager startupManager;
        private readonly ConsoleToolBar toolBar = new ConsoleToolBar();
        private readonly ConsoleTreeView navigator = new ConsoleTreeView();
        private readonly Form systemPage = new Form();
        private readonly ListBox logList = new ListBox();
        private readonly Timer timer = new Timer();
        private readonly string systemName;

        public ConsoleForm(string id, string consoleArgs)
        {
            systemName = Globals.Remote.RemoteSystem.GetContext();
            Text = systemName;
            Size = new Size(1100, 760);
            IsMdiContainer = true;

            W2475FormManager plugin = new W2475FormManager();
            formManager = plugin;
            startup = plugin;
            startupManager = plugin;
            ((IConsoleArguments)plugin).ConsoleArguments = consoleArgs;
            formManager.UseLongName = true;
            startup.Log = new MessageLog();
            formManager.Initialize(id, this, ShowSystem, null);

            formManager.SetSystemToolBar(toolBar);
            // The system node, then the detector's node and its child, by whose paths the plug-in registers.
            navigator.Nodes.Add(systemName).Name = systemName;
            navigator.Nodes.Add(formManager.GetSubSystemNavigatorNode(id));
            navigator.SetCallback(systemName, () => ShowSystem(this, EventArgs.Empty));
            formManager.RegisterCallbacks(navigator);
            navigator.ExpandAll();
            navigator.Dock = DockStyle.Left;
            navigator.Width = 220;

            FlowLayoutPanel page = new FlowLayoutPanel();
            page.Dock = DockStyle.Fill;
            page.AutoScroll = true;
            page.Controls.Add(formManager.Image);
            page.Controls.Add(formManager.ControlPanel);
            page.Controls.Add(formManager.StatusControl);
            page.SetFlowBreak(page.Controls[page.Controls.Count - 1], true);

            // Startup settings: restored on start, then the buttons of the startup dialog.
            startupManager.RestoreSettings();
            page.Controls.Add(startup.EquilControl);
            AddButton(page, "Restore", startupManager.RestoreSettings);
            AddButton(page, "Defaults", startupManager.DefaultSettings);
            AddButton(page, "Nano defaults", startupManager.DefaultNanoSettings);
            AddButton(page, "Store", startupManager.StoreSettings);
            AddButton(page, "Run startup", () => startupManager.RunStartup());
            AddButton(page, "Interrupt", startupManager.InterruptStartup);
            page.SetFlowBreak(page.Controls[page.Controls.Count - 1], true);

            logList.Size = new Size(820, 200);
            logList.HorizontalScrollbar = true;
            page.Controls.Add(logList);

            systemPage.FormBorderStyle = FormBorderStyle.None;
            systemPage.MdiParent = this;
            systemPage.Dock = DockStyle.Fill;
            systemPage.Controls.Add(page);

            Controls.Add(navigator);
            Controls.Add(toolBar);
            systemPage.Show();

            timer.Interval = 1000;
            timer.Tick += delegate { formManager.UpdateSystemGui(); ShowLog(); };
            timer.Start();
        }

        private static void AddButton(Control page, string text, Action action)
        {
            Button button = new Button();
            button.Text = text;
            button.AutoSize = true;
            button.Click += delegate { action(); };
            page.Controls.Add(button);
        }

        private void ShowSystem(object sender, EventArgs e)
        {
            systemPage.BringToFront();
            SetFormCaption(systemName);
        }

        /// <summary>The plug-in's messages, then the diagnostic log's entries as the plug-in turns them into text.</summary>
        private void ShowLog()
        {
            logList.BeginUpdate();
            logList.Items.Clear();
            logList.Items.AddRange(startup.Log.Messages);
            if (File.Exists(LogWriter.DiagnosticLogPath))
            {
                XmlDocument log = new XmlDocument();
                log.Load(LogWriter.DiagnosticLogPath);
                foreach (XmlElement entry in log.DocumentElement.ChildNodes)
                {
                    string text;
                    if (!formManager.XmlToText(entry.InnerText, out text))
                        text = entry.InnerText;
                    logList.Items.Add(entry.GetAttribute("Time") + " " + entry.GetAttribute("Function") + ": " + text.Replace("\r\n", " "));
                }
            }
            logList.EndUpdate();
        }

        public bool FreezePainting
        {
            get { return freezePainting; }
            set
            {
                freezePainting = value;
                if (value)
                    SuspendLayout();
                else
                    ResumeLayout();
            }
        }
        private bool freezePainting;

        public void SetFormCaption(string caption)
        {
            Text = caption;
        }

        public void SetSchematicSize()
        {
            if (ClientSize.Width < 1000)
                ClientSize = new Size(1000, ClientSize.Height);
        }
    }
}

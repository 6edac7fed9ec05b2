/*
 * PluginParentForm stands in for the console's main window: its constructor publishes a detector
 * and initializes a W2475FormManager with itself as parent. It records each FreezePainting,
 * SetFormCaption and SetSchematicSize call in Calls, so tests can check their order. Tests then
 * drive navigator nodes, pages, toolbar buttons, the instrument image, control panel, status
 * control, settings, start-up and XmlToText. Some tests instead make a bare manager whose
 * Initialize gets null for the parent and callbacks. Stored settings go to the per-process temp
 * folder that TestHost's static constructor names. WhileStatus gives a test a moment in which the
 * remote holds a posted status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using Talrelor.ACQUITY;
using Talrelor.ACQUITY.Remote;
using Xunit;

namespace W2475.Tests
{
    /// <summary>
    /// The console's main window as the example host makes it: an MDI parent (IParentForm) that
    /// loads W2475FormManager for a newly published detector and records what the plug-in asks of it.
    /// </summary>
    internal sealed class PluginParentForm : Form, IParentForm
    {
        /// <summary>
        /// Parent calls in the order made, e.g. "Freeze True", "Freeze False", "Caption " and the
        /// caption.
        /// </summary>
        public readonly List<string> Calls = new List<string>();
        public readonly RemoteW2475 Remote;
        public readonly W2475FormManager Manager = new W2475FormManager();
        /// <summary>
        /// Counts calls of the delegate this form passes to Initialize.
        /// </summary>
        public int SystemShown;
        private bool freeze;

        /// <summary>
        /// The condition holds at once, so the WaitFor below only forces TestHost's static
        /// constructor to run before this class uses the plug-in.
        /// </summary>
        static PluginParentForm()
        {
            // The plug-in's resources are initialized by TestHost.
            TestHost.WaitFor(() => true);
        }

        public PluginParentForm(bool longName = true)
        {
            IsMdiContainer = true;
            ShowInTaskbar = false;
            // Every form gets a newly published detector with its own id, so settings stored under
            // one form's id never reach another's.
            Remote = TestHost.Publish();
            Manager.ConsoleArguments = Remote.Name;
            Manager.UseLongName = longName;
            Manager.Log = new MessageLog();
            // The manager keeps this form as its IParentForm and calls the delegate in place of
            // showing the system.
            Manager.Initialize(Remote.Name, this, delegate { SystemShown++; }, null);
            // Shown so that the MDI pages the manager makes can become visible.
            Show();
        }

        public T Page<T>() where T : Form
        {
            // Single throws when there are none or more than one, so a call also checks that the
            // page was made exactly once.
            return MdiChildren.OfType<T>().Single();
        }

        public bool FreezePainting
        {
            get { return freeze; }
            set { freeze = value; Calls.Add("Freeze " + value); }
        }

        public void SetFormCaption(string caption)
        {
            Text = caption;
            Calls.Add("Caption " + caption);
        }

        public void SetSchematicSize()
        {
            Calls.Add("SchematicSize");
        }

        // The project's strings and ICS enumeration texts, read as the program reads them.
        private static ResourceManager strings;

        public static string S(string name)
        {
            return AcquityResources.GetString(name, "Talrelor.ACQUITY.W2475Console", typeof(W2475FormManager).Assembly, ref strings);
        }

        public static string Ics(string type, string id)
        {
            return AcquityResources.GetICSEnumeration(Identity.Info().FilenameRoot, type, id);
        }

        /// <summary>Waits until the detector has finished initializing.</summary>
        public void WaitIdle()
        {
            // Compares the remote's state with the idle state's text; WaitFor's 15 s limit
            // applies.
            TestHost.WaitFor(() => Remote.StatusState == Ics("tSystemState", "SystemStateIdle_1"));
        }

        /// <summary>
        /// Posts the detector's status with one element changed (as the device would send it) and runs
        /// act while the remote holds that status; the simulator posts its own every 500 ms, so this
        /// repeats until no post of the simulator came in between.
        /// </summary>
        public void WhileStatus(string currentState, string element, string text, Action act)
        {
            ChannelBuffer buffer = StatusCollator.TheCollator.AddInstrument(Remote.Name);
            // Only InstrStatus_NOTFOUND is expected to leave the remote offline; every other state
            // is expected to keep it online.
            bool online = currentState != "InstrStatus_NOTFOUND";
            string xml;
            do
            {
                XmlDocument status = new XmlDocument();
                status.LoadXml(Remote.StatusXml);
                // The element is a direct child of the root, found by name, not by an XPath.
                status.DocumentElement[element].InnerText = text;
                xml = status.OuterXml;
                // Each pass re-reads the current status, so values the simulator changed meanwhile
                // are kept apart from the one element.
                buffer.PostDetailedStatus(currentState, xml);
                act();
            }
            while (Remote.StatusXml != xml || Remote.IsOnLine != online);
        }
    }

    public class W2475FormManagerTests
    {
        /// <summary>
        /// The same forced start of TestHost; some of these tests make a bare manager without a
        /// parent form.
        /// </summary>
        public W2475FormManagerTests()
        {
            // The plug-in's resources are initialized by TestHost.
            TestHost.WaitFor(() => true);
        }

        private static string S(string name)
        {
            return PluginParentForm.S(name);
        }

        private static string Ics(string type, string id)
        {
            return PluginParentForm.Ics(type, id);
        }

        private static CheckBox LampBox(W2475FormManager manager)
        {
            // The start-up options page is expected to hold exactly one CheckBox, the lamp option;
            // Single throws otherwise.
            return manager.EquilControl.Controls.OfType<CheckBox>().Single();
        }

        [Fact]
        public void TopFormNodeNameAddsTheSerialOfFamilyHashSerialOnlyToTheLongName()
        {
            string product = S("ProductName2475");
            string serial = S("ProductSerialNumber");
            W2475FormManager manager = new W2475FormManager();
            // A manager without a parent form; the short name is the product name alone.
            manager.Initialize("W2475#A01234", null, null, null);
            Assert.Equal(product, manager.TopFormNodeName);
            manager.UseLongName = true;
            // The long name adds the serial, the text after '#', e.g. "A01234" for "W2475#A01234".
            Assert.Equal(product + " " + string.Format(serial, "A01234"), manager.TopFormNodeName);

            // No '#', or a '#' in front, leaves the serial empty.
            foreach (string id in new[] { "W2475", "#A01234" })
            {
                manager = new W2475FormManager();
                manager.UseLongName = true;
                manager.Initialize(id, null, null, null);
                Assert.Equal(product + " " + string.Format(serial, ""), manager.TopFormNodeName);
            }
        }

        [Fact]
        public void NavigatorNodesCallTheirPagesWhichTheParentCaptions()
        {
            using (PluginParentForm parent = new PluginParentForm())
            {
                W2475FormManager manager = parent.Manager;
                string top = manager.TopFormNodeName;
                string schematic = S("InteractiveDisplayName");
                TreeNode node = manager.GetSubSystemNavigatorNode(parent.Remote.Name);
                Assert.Equal(top, node.Text);
                Assert.Equal(new[] { schematic }, node.Nodes.Cast<TreeNode>().Select(n => n.Text));

                // As the example host: the system's node, then the detector's, whose paths the plug-in registers.
                ConsoleTreeView tree = new ConsoleTreeView();
                tree.Nodes.Add("System");
                tree.Nodes.Add(node);
                parent.Controls.Add(tree);
                manager.RegisterCallbacks(tree);

                tree.SelectedNode = node;
                Assert.True(parent.Page<W2475TopForm>().Visible);
                // Showing a page is framed by freezing and unfreezing, and then the caption is
                // set.
                Assert.Equal(new[] { "Freeze True", "Freeze False", "Caption " + top }, parent.Calls);

                parent.Calls.Clear();
                tree.SelectedNode = node.Nodes[0];
                Assert.True(parent.Page<FLRSchematicForm>().Visible);
                // The schematic's caption adds its name after the top name, and the schematic is
                // sized after captioning.
                Assert.Equal(new[] { "Freeze True", "Freeze False", "Caption " + top + " " + schematic, "SchematicSize" }, parent.Calls);

                // The pages are made once and shown again.
                tree.SelectedNode = node;
                // Going back reuses the top page instead of making a third.
                Assert.Equal(2, parent.MdiChildren.Length);
                Assert.Equal(top, parent.Text);
            }
        }

        [Fact]
        public void ShowFormShowsThePageOfItsNameOnly()
        {
            using (PluginParentForm parent = new PluginParentForm())
            {
                // An unknown name makes no page and calls nothing on the parent.
                parent.Manager.ShowForm("Unknown page");
                Assert.Empty(parent.MdiChildren);
                Assert.Empty(parent.Calls);

                parent.Manager.ShowForm(S("InteractiveDisplayName"));
                Assert.True(parent.Page<FLRSchematicForm>().Visible);
                Assert.Contains("SchematicSize", parent.Calls);
                parent.Manager.ShowForm(parent.Manager.TopFormNodeName);
                Assert.Equal(parent.Manager.TopFormNodeName, parent.Text);
                Assert.Same(parent.Page<W2475TopForm>(), parent.ActiveMdiChild);
            }
        }

        [Fact]
        public void SystemToolBarAndImageFollowTheDetector()
        {
            using (PluginParentForm parent = new PluginParentForm())
            {
                W2475FormManager manager = parent.Manager;
                ConsoleToolBar bar = new ConsoleToolBar();
                manager.SetSystemToolBar(bar);
                string separator = S("InstrumentNameSeperator");
                // Each tooltip starts with the detector's id and the separator text.
                Assert.Equal(parent.Remote.Name + separator + S("ToolTip_LampButton"), bar.Items["FLR_SetLamp"].ToolTipText);
                Assert.Equal(parent.Remote.Name + separator + S("ToolTip_AutoZeroButton"), bar.Items["FLR_AutoZero"].ToolTipText);
                InstrumentImage image = manager.Image;
                Assert.Equal(manager.TopFormNodeName, image.ModuleName);
                // Image returns the same instance each time, so the Expect checks below all see
                // the one image.
                Assert.Same(image, manager.Image);
                // Initializing: the lamp can be switched, auto-zero waits until the detector is available.
                parent.WhileStatus("InstrStatus_OK", "State", Ics("tSystemState", "SystemStateInitializing_0"), manager.UpdateSystemGui);
                Expect(bar, image, true, 0, false, "Green", "Off");
                parent.WaitIdle();
                manager.UpdateSystemGui();
                Expect(bar, image, true, 0, true, "Green", "Off");
                parent.Remote.SetLamp(true);
                manager.UpdateSystemGui();
                Expect(bar, image, true, 1, true, "Green", "Green");

                sbyte granted;
                parent.Remote.RequestExclusive(out granted);
                manager.UpdateSystemGui();
                Expect(bar, image, false, 1, false, "Green", "Green");
                parent.Remote.ReleaseExclusive();

                parent.WhileStatus("InstrStatus_NOTFOUND", "State", parent.Remote.StatusState, manager.UpdateSystemGui);
                Expect(bar, image, false, 1, false, "Off", "Green");
                // A lamp fault disables the button with the error image, before any other rule.
                parent.WhileStatus("InstrStatus_OK", "Lamp", Ics("tLampState", "LampError_4"), manager.UpdateSystemGui);
                // A lamp error gives image 2 and disables the lamp button, while auto-zero stays
                // enabled because the detector is online, idle and not exclusive.
                Expect(bar, image, false, 2, true, "Green", "Green");
            }
        }

        /// <summary>
        /// The first LED follows the online state and the second the lamp, as in "Off", "Green" for
        /// an offline detector whose lamp is on.
        /// </summary>
        private static void Expect(ConsoleToolBar bar, InstrumentImage image, bool lampEnabled, int lampImage, bool autoZero, string led1, string led2)
        {
            Assert.Equal(lampEnabled, bar.IsButtonEnabled("FLR_SetLamp"));
            Assert.Equal(lampImage, bar.GetButtonImage("FLR_SetLamp"));
            Assert.Equal(autoZero, bar.IsButtonEnabled("FLR_AutoZero"));
            Assert.Equal(new[] { led1, led2 }, image.LedStates);
        }

        [Fact]
        public void LampButtonAsksFirstAndAutoZeroButtonStartsTheAutoZero()
        {
            using (PluginParentForm parent = new PluginParentForm())
            {
                ConsoleToolBar bar = new ConsoleToolBar();
                parent.Manager.SetSystemToolBar(bar);
                parent.WaitIdle();
                string off = Ics("tLampState", "LampOff_0");
                Assert.Equal(off, parent.Remote.LampState);

                Func<string> caption = TestHost.AnswerNextDialog(DialogResult.No);
                // The toolbar's lamp button asks with the same prompt as the control panel's; No
                // leaves the lamp off.
                bar.PerformClick("FLR_SetLamp");
                Assert.Equal(S("LampControl_SetLampPrompt"), caption());
                Assert.Equal(off, parent.Remote.LampState);

                TestHost.AnswerNextDialog(DialogResult.Yes);
                bar.PerformClick("FLR_SetLamp");
                Assert.Equal(Ics("tLampState", "LampOn_3"), parent.Remote.LampState);
                TestHost.AnswerNextDialog(DialogResult.Yes);
                bar.PerformClick("FLR_SetLamp");
                Assert.Equal(off, parent.Remote.LampState);

                // With the lamp on, the auto-zero button starts the auto-zero function, and the
                // detector is running when the click returns.
                parent.Remote.SetLamp(true);
                bar.PerformClick("FLR_AutoZero");
                Assert.Equal(Ics("tSystemState", "SystemStateRunning_4"), parent.Remote.StatusState);
                Assert.Equal(Ics("tFunction", "Fid_LcAutoZero_1004"), parent.Remote.Function);
            }
        }

        [Fact]
        public void ControlPanelAndItsViewPortShowThisDetector()
        {
            using (PluginParentForm parent = new PluginParentForm())
            {
                W2475ControlPanel panel = Assert.IsType<W2475ControlPanel>(parent.Manager.ControlPanel);
                Assert.True(panel.UseLongName);
                Assert.True(panel.RoundedCorners);
                Assert.Contains(panel.Controls.Cast<Control>(), c => c.Text == parent.Remote.Name);
                // The panel was not added to any form, so the test disposes of it.
                panel.Dispose();

                // Height comes first and width second: 120 by 300.
                Panel view = parent.Manager.ControlPanelViewPort(120, 300);
                Assert.Equal(120, view.Height);
                Assert.Equal(300, view.Width);
                Control inner = Assert.IsType<W2475ControlPanel>(view.Controls.Cast<Control>().Single());
                // The panel sits at (-3, -2) inside the view port.
                Assert.Equal(new System.Drawing.Point(-3, -2), inner.Location);
                view.Dispose();
            }
        }

        [Fact]
        public void StatusControlNamesTheDetectorByTheLongOrProductName()
        {
            foreach (bool longName in new[] { true, false })
            {
                using (PluginParentForm parent = new PluginParentForm(longName))
                {
                    UserControl status = parent.Manager.StatusControl;
                    Assert.IsType<FLRStatusControl>(status);
                    string name = longName ? parent.Remote.Name : S("ProductName2475");
                    // The status control's first child shows the detector's id with the long name,
                    // or the product name without it.
                    Assert.Equal(name, status.Controls[0].Text);
                    status.Dispose();
                }
            }
        }

        [Fact]
        public void SettingsRestoreDefaultAndReadTheirXml()
        {
            using (PluginParentForm parent = new PluginParentForm())
            {
                W2475FormManager manager = parent.Manager;
                // Nothing is stored yet for this new id, so the lamp option takes its default, on.
                manager.RestoreSettings();
                Assert.True(LampBox(manager).Checked);
                Assert.Equal("<Startup><LampOn>true</LampOn></Startup>", manager.Settings);

                manager.Settings = "<Startup><LampOn>false</LampOn></Startup>";
                Assert.Equal("<Startup><LampOn>false</LampOn></Startup>", manager.Settings);
                // Only the lowercase text written by ToString reads as on.
                manager.Settings = "<Startup><LampOn>True</LampOn></Startup>";
                Assert.Contains(">false<", manager.Settings);

                LampBox(manager).Checked = false;
                manager.DefaultSettings();
                Assert.True(LampBox(manager).Checked);
                Assert.Contains(">true<", manager.Settings);
                LampBox(manager).Checked = false;
                manager.Settings = "<Startup><LampOn>false</LampOn></Startup>";
                manager.DefaultNanoSettings();
                Assert.True(LampBox(manager).Checked);
                Assert.Contains(">true<", manager.Settings);
                // Only the two default methods write to the log; RestoreSettings and the Settings
                // setter log nothing.
                Assert.Equal(new[] { "W2475FormManager: Setting defaults", "W2475FormManager: Setting nano defaults" }, manager.Log.Messages);
            }
        }

        [Fact]
        public void StoredSettingsComeBackInANewManagerOfTheSameDetectorOnly()
        {
            using (PluginParentForm parent = new PluginParentForm())
            {
                parent.Manager.RestoreSettings();
                LampBox(parent.Manager).Checked = false;
                // Stored under this detector's id in the settings folder that TestHost set.
                parent.Manager.StoreSettings();
                Assert.Contains(">false<", parent.Manager.Settings);

                W2475FormManager again = new W2475FormManager();
                again.Initialize(parent.Remote.Name, null, null, null);
                again.RestoreSettings();
                // A new manager of the same id reads the stored off value back.
                Assert.False(LampBox(again).Checked);
                Assert.Contains(">false<", again.Settings);

                W2475FormManager other = new W2475FormManager();
                // A different id finds nothing stored and gets the default lamp on.
                other.Initialize(parent.Remote.Name + "X", null, null, null);
                other.RestoreSettings();
                Assert.True(LampBox(other).Checked);
            }
        }

        [Fact]
        public void RunStartupSwitchesTheLampAndInterruptResetsTheDetector()
        {
            using (PluginParentForm parent = new PluginParentForm())
            {
                W2475FormManager manager = parent.Manager;
                parent.WaitIdle();
                manager.RestoreSettings();
                // With the restored default (lamp on), RunStartup switches the lamp on and reports
                // true.
                Assert.True(manager.RunStartup());
                Assert.Equal(Ics("tLampState", "LampOn_3"), parent.Remote.LampState);
                manager.Settings = "<Startup><LampOn>false</LampOn></Startup>";
                // The result is not checked here; only the lamp turning off is.
                manager.RunStartup();
                Assert.Equal(Ics("tLampState", "LampOff_0"), parent.Remote.LampState);
                Assert.Equal(new[] { "W2475FormManager: RunStartup() begins", "W2475FormManager: RunStartup() begins" }, manager.Log.Messages);

                parent.Remote.SetLamp(true);
                parent.Remote.AutoZero();
                // A stage is set so that InterruptStartup has a start-up to end. It resets the
                // running auto-zero, returns the stage to 0 and leaves the state UNSUPPORTED.
                manager.StartupStage = 1;
                manager.InterruptStartup();
                Assert.Equal(Ics("tSystemState", "SystemStateIdle_1"), parent.Remote.StatusState);
                Assert.Equal(0, manager.StartupStage);
                Assert.Equal(StState.UNSUPPORTED, manager.StartupState);
            }
        }

        [Fact]
        public void XmlToTextConvertsSampleScanResultsOnly()
        {
            W2475FormManager manager = new W2475FormManager();
            string text;
            // One peak at 450 with 12.50 in EU units.
            string results = "<SampleScanResults><NumberOfPeaks>1</NumberOfPeaks><SignalUnits>EU</SignalUnits>"
                + "<Peak1Wavelen>450</Peak1Wavelen><Peak1Absorb>12.50</Peak1Absorb></SampleScanResults>";
            Assert.True(manager.XmlToText(results, out text));
            // The text is the product name and the scan title, then one peak line built from the
            // peak number and the wavelength, value and units.
            Assert.Equal(S("ProductName2475") + ": " + S("Scan") + "\r\n" + string.Format(S("ScanWavelengths_Peak"), 1)
                + string.Format(S("ScanWavelengths_Wavelength"), "450", "12.50", "EU"), text);

            // Any other root element gives false and an empty text.
            Assert.False(manager.XmlToText("<W2475Method><Gain>1</Gain></W2475Method>", out text));
            Assert.Equal("", text);
            Assert.False(manager.XmlToText("not xml", out text));
            // Results the scan page cannot read come back as the XML itself: no conversion.
            Assert.False(manager.XmlToText("<SampleScanResults/>", out text));
            // Results that the scan page cannot read give false, with the XML itself as the text.
            Assert.Equal("<SampleScanResults/>", text);
        }
    }
}

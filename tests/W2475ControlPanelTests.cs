/*
 * Each test gets a fresh panel from the constructor, publishes a simulated detector through
 * TestHost, connects the panel and shows it in a form (Connect), then drives the detector. It does
 * so either with RemoteW2475 calls or by posting edited copies of its status XML (Feed).
 * TestHost.WaitFor pumps the UI messages until the panel's labels, LED, lamp image or menu
 * commands show the expected state. Expected texts come from the plug-in's own resources (Text,
 * Ics) rather than literals. Dispose republishes every detector that Connect withdrew, so later
 * tests find the server as it was.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Menus;
using Talrelor.ACQUITY;
using Talrelor.ACQUITY.Remote;
using Xunit;

namespace W2475.Tests
{
    /// <summary>
    /// The control panel as the form manager makes it (SetConfig, ConnectToServer), shown in a form,
    /// over a published RemoteW2475 and its simulated detector.
    /// </summary>
    public class W2475ControlPanelTests : IDisposable
    {
        /// <summary>
        /// Passed by reference to every GetString call, so whatever the lookup keeps there is
        /// shared by all test instances of this class.
        /// </summary>
        private static ResourceManager strings;
        /// <summary>
        /// Ids and interfaces of the other detectors of this type that Connect unpublished; Dispose
        /// publishes each one again under its id.
        /// </summary>
        private readonly List<KeyValuePair<string, IInstrumentBase>> withdrawn = new List<KeyValuePair<string, IInstrumentBase>>();
        /// <summary>
        /// One panel per test, because xUnit makes a new instance of this class for each test.
        /// </summary>
        private readonly W2475ControlPanel panel;
        private Form form;

        public W2475ControlPanelTests()
        {
            // Forces TestHost's static constructor (settings folder variable, resources,
            // Globals.Remote) to run now. Otherwise it would first run inside TestHost.Publish,
            // after the panel below is already made.
            RuntimeHelpers.RunClassConstructor(typeof(TestHost).TypeHandle);
            // Made before the detector is published, so that its start-up still runs when the panel shows.
            panel = new W2475ControlPanel();
        }

        /// <summary>
        /// xUnit calls this after each test; it undoes Connect's withdrawals last, after the panel
        /// is gone.
        /// </summary>
        public void Dispose()
        {
            // The form is null when the test ended before Connect ran.
            if (form != null)
                form.Dispose();
            panel.Dispose();
            foreach (KeyValuePair<string, IInstrumentBase> pair in withdrawn)
                InstrumentServer.Publish(pair.Key, pair.Value);
        }

        /// <summary>
        /// Reads a string of the plug-in's resources by name, as the program reads it, so the
        /// assertions follow the resource texts.
        /// </summary>
        private static string Text(string name)
        {
            return AcquityResources.GetString(name, "Talrelor.ACQUITY.W2475Console", typeof(W2475FormManager).Assembly, ref strings);
        }

        /// <summary>
        /// Returns the enumeration text for a type and id under the detector's filename root, e.g.
        /// the text of "LampOn_3" in "tLampState". Status values such as LampState are compared
        /// against it.
        /// </summary>
        private static string Ics(string type, string id)
        {
            return AcquityResources.GetICSEnumeration(Identity.Info().FilenameRoot, type, id);
        }

        /// <summary>
        /// Connects the panel as the form manager does and shows it. ConnectToServer takes the first
        /// published detector of the type, so the other W2475s are withdrawn (given back in Dispose).
        /// </summary>
        private bool Connect(string id)
        {
            XmlDocument system = new XmlDocument();
            system.LoadXml(Globals.Remote.RemoteSystem.SystemConfigXml);
            // Selects every Instrument element of the system configuration whose Type is this
            // detector's instrument type, including the one being connected.
            foreach (XmlElement instrument in system.SelectNodes("//Instrument[@Type='" + Identity.Info().InstrumentType + "']"))
            {
                string other = instrument.GetAttribute("Id");
                if (other == id)
                    continue;
                // The interface is saved before the id is unpublished, so Dispose can put it back.
                withdrawn.Add(new KeyValuePair<string, IInstrumentBase>(other, Globals.Remote.GetRemoteInterface(other)));
                // Publishing null under an id is how these tests withdraw a detector; the test
                // without a detector depends on this too.
                InstrumentServer.Publish(other, null);
            }
            // SetConfig comes before ConnectToServer, in the form manager's order, so the panel
            // knows which id to show.
            panel.SetConfig(id);
            panel.RoundedCorners = true;
            // The result is kept but the form is shown either way, so a failed connection can
            // still be checked in the panel's display.
            bool connected = panel.ConnectToServer("");
            form = new Form();
            form.Controls.Add(panel);
            form.Show();
            return connected;
        }

        private RemoteW2475 PublishAndConnect()
        {
            // Fails the test at once if the panel could not connect, so the callers all start
            // connected.
            RemoteW2475 remote = TestHost.Publish();
            Assert.True(Connect(remote.Name));
            return remote;
        }

        private ConsoleLabel Label(string name)
        {
            // The string indexer gives null for an unknown name, so a wrong name shows up later as
            // a NullReferenceException rather than here.
            return (ConsoleLabel)panel.Controls[name];
        }

        private Control Child(string name)
        {
            return panel.Controls[name];
        }

        private string StateText
        {
            get { return Label("stateText").Text; }
        }

        // The context menu is a private field of the panel: no public path reaches its commands.
        private MenuCommand Command(string name)
        {
            // Reads the private "popup" field by reflection; the commands are matched by their
            // resource text, so they follow the resource strings.
            PopupMenu popup = (PopupMenu)typeof(W2475ControlPanel).GetField("popup", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel);
            return popup.MenuCommands.Find(c => c.Text == Text(name));
        }

        // A right click: MouseUp is raised only through the protected OnMouseUp.
        private static void RightClick(Control control)
        {
            // A right-button MouseUp at (4, 4) with one click. The tests read the commands'
            // Enabled right after it, so the panel updates them when the menu is about to open.
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 4, 4, 0) });
        }

        // A click on the alarm picture: PictureBox has no PerformClick, Click is raised by the protected OnClick.
        private void ClickAlarmPicture()
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Child("alarmHelpPictureBox"), new object[] { EventArgs.Empty });
        }

        private static string StatusValue(RemoteW2475 remote, string path)
        {
            // Parses the remote's current status; the path is relative to the root element, and a
            // missing node throws a NullReferenceException on InnerText.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(remote.StatusXml);
            return doc.DocumentElement.SelectSingleNode(path).InnerText;
        }

        /// <summary>
        /// For a state the simulated detector cannot take: posts a changed copy of its status on its
        /// status buffer (the device's own path to RemoteW2475 and the realtime thread), again and
        /// again against the device's own posts, until the panel shows it.
        /// </summary>
        private static void Feed(RemoteW2475 remote, string currentState, Func<bool> shown, params string[] pathsAndValues)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(remote.StatusXml);
            // The params come in pairs of path and value; e.g. ("LedAlarm/Text", "Alarm 3000",
            // "LedAlarm/TypeValue", "3000") sets two nodes, and an odd count runs past the end of
            // the array.
            for (int i = 0; i < pathsAndValues.Length; i += 2)
                doc.DocumentElement.SelectSingleNode(pathsAndValues[i]).InnerText = pathsAndValues[i + 1];
            // The test uses the buffer this returns for the detector's name to post on the same
            // channel the device posts on.
            ChannelBuffer buffer = StatusCollator.TheCollator.AddInstrument(remote.Name);
            // The post sits inside the condition, so every poll (about every 20 ms) posts again
            // and wins over the simulator's own newer posts. All other values stay as they were in
            // the single snapshot taken above.
            TestHost.WaitFor(() =>
            {
                buffer.PostDetailedStatus(currentState, doc.OuterXml);
                return shown();
            });
        }

        private bool LampImageIs(string file)
        {
            // The expected picture is loaded from the shared forms' image resources; sizes are
            // compared first, then every pixel. A missing image or any differing pixel gives
            // false.
            Bitmap expected = ResourceHelper.LoadBitmap("Talrelor.ACQUITY.CommonForms", "Talrelor.ACQUITY.Images." + file, new Point(0, 0));
            Bitmap shown = (Bitmap)((Button)Child("lampButton")).Image;
            if (shown == null || shown.Size != expected.Size)
                return false;
            for (int x = 0; x < shown.Width; x++)
            {
                for (int y = 0; y < shown.Height; y++)
                {
                    if (shown.GetPixel(x, y) != expected.GetPixel(x, y))
                        return false;
                }
            }
            return true;
        }

        [Fact]
        public void ConnectToServerShowsTheDetectorInitializingThenIdle()
        {
            RemoteW2475 remote = PublishAndConnect();

            // Initializing: the step of the start-up, no alarm.
            TestHost.WaitFor(() => Regex.IsMatch(StateText, @"^\d+ %$"));
            Assert.False(Child("alarmHelpPictureBox").Visible);
            Assert.Equal(FontStyleType.ContentHighlight, Label("stateText").ConsoleFontStyle);

            // Idle: no state text; the settings, the lamp and the LED of the status.
            TestHost.WaitFor(() => remote.IsIdle && StateText == "");
            // 1, 350 and 450 are the simulated detector's settings once idle.
            Assert.Equal("1", Label("gain").Text);
            Assert.Equal("350", Label("excitationWavelength").Text);
            Assert.Equal("450", Label("emissionWavelength").Text);
            // The units label is the channel A label with the remote's signal units appended.
            Assert.Equal(Text("ControlPanel_ChannelALabel") + remote.SignalUnits, Label("emissionUnitsLabel").Text);
            Assert.Equal(Text("DataModeDisplay_SingleWavelength"), Label("mode").Text);
            Assert.Equal(LED.Mode.Off, ((ConsoleStatusLED)Child("consoleStatusLed")).Mode);
            Assert.True(Child("lampButton").Enabled);
            Assert.True(LampImageIs("LampOffTool_small.gif"));
            Assert.False(Label("gain").Offline);
            Assert.False(Label("gain").Exclusive);
            // The stateText takes the unused alarm area.
            Assert.Equal(Child("alarmHelpPictureBox").Left, Child("stateText").Left);
        }

        [Fact]
        public void ConnectToServerWithoutTheDetectorShowsNotConnectedAndDisablesTheMenu()
        {
            RemoteW2475 remote = TestHost.Publish();
            // Withdraws the newly published detector; Connect withdraws the other W2475s, so
            // ConnectToServer finds none and returns false.
            InstrumentServer.Publish(remote.Name, null);
            Assert.False(Connect(remote.Name));

            // Polling runs even so, and shows that there is no communication.
            TestHost.WaitFor(() => StateText == Text("TUVControlPanel_NotConnected"));
            Assert.Equal(LED.Mode.Disabled, ((ConsoleStatusLED)Child("consoleStatusLed")).Mode);
            Assert.True(Label("gain").Offline);
            Assert.False(Child("alarmHelpPictureBox").Visible);

            RightClick(Label("stateText"));
            Assert.False(Command("ControlPanel_Menu_AutoZero").Enabled);
            Assert.False(Command("ControlPanel_Menu_Reset").Enabled);
            // Nothing to reset counts as success.
            Assert.True(panel.ResetInstrument());
        }

        [Fact]
        public void RunningShowsTheFunctionStepTheFunctionOrTheRunningChromatogram()
        {
            RemoteW2475 remote = PublishAndConnect();
            // The lamp is switched on first so that the calibration runs rather than ending in an
            // alarm.
            remote.SetLamp(true);
            remote.PerformCalibration();
            string calibration = Ics("tFunction", "Fid_LcCalibration_1002");

            // A function with step text (sequence): "function: step".
            TestHost.WaitFor(() => Regex.IsMatch(StateText, "^" + calibration + @": \d+ %$"));
            Assert.False(Child("alarmHelpPictureBox").Visible);

            // A method without step text: the function alone.
            Feed(remote, "InstrStatus_OK", () => StateText == calibration, "FunctionTextID", "");

            // A chromatogram: the state itself.
            string running = Ics("tSystemState", "SystemStateRunning_4");
            // The chromatogram function shows the running state's text instead of any function
            // text.
            Feed(remote, "InstrStatus_OK", () => StateText == running, "Function", Ics("tFunction", "Fid_LcChromatogram_1001"));
            // Leaves the shared simulated detector idle.
            remote.ResetInstrument();
        }

        [Fact]
        public void ErrorShowsTheAlarmTextOrTheGenericError()
        {
            RemoteW2475 remote = PublishAndConnect();
            // Auto zero with the lamp off ends in the lamp alarm.
            Command("ControlPanel_Menu_AutoZero").OnClick(EventArgs.Empty);
            TestHost.WaitFor(() => Child("alarmHelpPictureBox").Visible);
            Assert.Equal(StatusValue(remote, "LedAlarm/Text"), StateText);
            Assert.Equal(FontStyleType.ContentError, Label("stateText").ConsoleFontStyle);
            Assert.Equal(LED.Mode.Error, ((ConsoleStatusLED)Child("consoleStatusLed")).Mode);
            // Beside the alarm picture, the state keeps its own place.
            Assert.True(Child("stateText").Left > Child("alarmHelpPictureBox").Left);

            // An error without alarm text: the generic error, no picture.
            Feed(remote, "InstrStatus_OK", () => !Child("alarmHelpPictureBox").Visible, "LedAlarm/Text", "");
            // Emptying the alarm text hides the picture and shows the generic error text in its
            // place.
            Assert.Equal(Text("Error_FLRError"), StateText);
            Assert.Equal(FontStyleType.ContentError, Label("stateText").ConsoleFontStyle);
        }

        [Fact]
        public void AlarmHelpOpensTheSubFilePageBelow3000AndTheParentFilePageFrom3000()
        {
            IdentityInfo info = Identity.Info();
            string parent = info.HelpFile + ".chm";
            RemoteW2475 remote = PublishAndConnect();
            remote.AutoZero();
            TestHost.WaitFor(() => Child("alarmHelpPictureBox").Visible);
            string alarm = StatusValue(remote, "LedAlarm/TypeValue");
            // The simulator's lamp alarm number is below 3000, so its help page is in the sub file
            // reached through the parent file.
            Assert.True(int.Parse(alarm) < 3000);

            ClickAlarmPicture();
            Assert.Equal("Help file: " + parent + " > " + info.HelpSubFile + ".chm::\r\nPage: " + info.HelpSubFileAlarmPage + "/Alarm_Help_" + alarm + ".htm\r\nFor: " + panel.Name,
                F1HelpFilter.LastShownHelp);
            // Afterwards F1 opens the control panel page again.
            F1HelpFilter.ShowContextHelp();
            Assert.Equal("Help file: " + parent + "\r\nPage: " + info.HelpKeyword("control_panel") + "\r\nFor: " + panel.Name, F1HelpFilter.LastShownHelp);

            // An alarm of exactly 3000 is fed in, so 3000 itself counts as a parent-file alarm.
            Feed(remote, "InstrStatus_OK", () => StateText == "Alarm 3000", "LedAlarm/Text", "Alarm 3000", "LedAlarm/TypeValue", "3000");
            ClickAlarmPicture();
            Assert.Equal("Help file: " + parent + "\r\nPage: " + info.HelpFileAlarmPage + "/Alarm_Help_3000.htm\r\nFor: " + panel.Name, F1HelpFilter.LastShownHelp);
        }

        [Fact]
        public void ResetMenuResetsTheDetector()
        {
            RemoteW2475 remote = PublishAndConnect();
            remote.AutoZero();
            TestHost.WaitFor(() => Child("alarmHelpPictureBox").Visible);

            Command("ControlPanel_Menu_Reset").OnClick(EventArgs.Empty);
            // Reset completes before the click returns: the remote is already idle here, while the
            // panel catches up by polling.
            Assert.True(remote.IsIdle);
            TestHost.WaitFor(() => StateText == "" && !Child("alarmHelpPictureBox").Visible);
            Assert.Equal(FontStyleType.ContentHighlight, Label("stateText").ConsoleFontStyle);
        }

        [Fact]
        public void GainShowsOffTwoDecimalsBelowOneOrAWholeNumber()
        {
            RemoteW2475 remote = PublishAndConnect();
            ConsoleLabel gain = Label("gain");

            // A gain of "0" shows the Off text instead of a number.
            remote.Gain = "0";
            TestHost.WaitFor(() => gain.Text == Text("State_Off"));

            // ToString and the format below both use the current culture, so the expected text is
            // "0.50" or its local form.
            remote.Gain = 0.5.ToString();
            TestHost.WaitFor(() => gain.Text == string.Format("{0:0.00}", 0.5));
            Assert.Equal(2, gain.DecimalPlaces);

            remote.Gain = "10";
            TestHost.WaitFor(() => gain.Text == "10");
            Assert.Equal(0, gain.DecimalPlaces);
        }

        [Fact]
        public void DataModeNamesTheChannelsAndHidesTheWavelengthsFor3DScan()
        {
            RemoteW2475 remote = PublishAndConnect();
            string[] labels = { "excitationWavelengthLabel", "emissionWavelengthLabel", "excitationWavelength", "emissionWavelength",
                "excitationWavelengthUnits", "emissionWavelengthUnits", "emissionUnitsLabel", "emissionUnits" };
            string[] modes = { "DataModeDisplay_SingleWavelength", "DataModeDisplay_DualWavelength", "DataModeDisplay_TripleWavelength", "DataModeDisplay_QuadrupleWavelength" };
            // Each channel given an excitation wavelength adds one to the device's data mode.
            for (int channels = 1; channels <= 4; channels++)
            {
                if (channels > 1)
                    remote.SetExcitationWavelength(300, (FLRChannel)(channels - 1));
                TestHost.WaitFor(() => Label("mode").Text == Text(modes[channels - 1]));
                Assert.All(labels, name => Assert.True(Child(name).Visible));
            }

            // The 3D scan mode hides all eight wavelength and units controls listed above.
            Feed(remote, "InstrStatus_OK", () => Label("mode").Text == Text("DataModeDisplay_3DScan"), "DataMode", Ics("tOperatingMode", "DataQuad_7"));
            Assert.All(labels, name => Assert.False(Child(name).Visible));

            // A mode the panel does not know: no mode text.
            Feed(remote, "InstrStatus_OK", () => Label("mode").Text == "", "DataMode", "Unknown");
        }

        [Fact]
        public void LampButtonAsksThenSwitchesTheLamp()
        {
            RemoteW2475 remote = PublishAndConnect();
            Button lamp = (Button)Child("lampButton");
            TestHost.WaitFor(() => lamp.Enabled);

            // The answer is armed before the click, because the modal dialog blocks PerformClick;
            // the timer fires inside the dialog's message loop.
            Func<string> caption = TestHost.AnswerNextDialog(DialogResult.No);
            lamp.PerformClick();
            Assert.Equal(Text("LampControl_SetLampPrompt"), caption());
            // Answering No leaves the lamp off.
            Assert.Equal(Ics("tLampState", "LampOff_0"), remote.LampState);

            TestHost.AnswerNextDialog(DialogResult.Yes);
            lamp.PerformClick();
            Assert.Equal(Ics("tLampState", "LampOn_3"), remote.LampState);
            TestHost.WaitFor(() => LampImageIs("LampOnTool_small.gif"));
            Assert.True(lamp.Enabled);

            // On, the button offers to switch it off.
            TestHost.AnswerNextDialog(DialogResult.Yes);
            lamp.PerformClick();
            Assert.Equal(Ics("tLampState", "LampOff_0"), remote.LampState);
        }

        [Fact]
        public void LampButtonNeedsAnOnlineNotExclusiveDetectorAndAKnownLampState()
        {
            RemoteW2475 remote = PublishAndConnect();
            Button lamp = (Button)Child("lampButton");
            TestHost.WaitFor(() => lamp.Enabled);

            sbyte granted;
            // Whether the request was granted is not checked; the following wait shows the
            // exclusive state.
            remote.RequestExclusive(out granted);
            TestHost.WaitFor(() => !lamp.Enabled);
            Assert.True(Label("gain").Exclusive);
            remote.ReleaseExclusive();
            TestHost.WaitFor(() => lamp.Enabled && !Label("gain").Exclusive);

            // Off line, the exclusive mark of the status is not read.
            Feed(remote, "InstrStatus_NOTFOUND", () => Label("gain").Offline, "IsExclusive", "true");
            Assert.False(lamp.Enabled);
            Assert.False(Label("gain").Exclusive);
            // Once Feed stops posting, the simulator's own posts bring the detector back online
            // and the button comes back.
            TestHost.WaitFor(() => lamp.Enabled);

            // A lamp in error disables the button even though the detector is online and not
            // exclusive.
            Feed(remote, "InstrStatus_OK", () => LampImageIs("LampErrorTool_small.gif"), "Lamp", Ics("tLampState", "LampError_4"));
            Assert.False(lamp.Enabled);
        }

        [Fact]
        public void MenuEnablesAutoZeroWhenAvailableAndResetWhenNotExclusive()
        {
            RemoteW2475 remote = PublishAndConnect();
            MenuCommand autoZero = Command("ControlPanel_Menu_AutoZero");
            MenuCommand reset = Command("ControlPanel_Menu_Reset");

            // Initializing: not available, but not exclusive either.
            Assert.Equal(Ics("tSystemState", "SystemStateInitializing_0"), remote.StatusState);
            // Right clicks on the gain label, the panel and the state text all update the
            // commands.
            RightClick(Label("gain"));
            Assert.False(autoZero.Enabled);
            Assert.True(reset.Enabled);

            TestHost.WaitFor(() => remote.IsIdle);
            RightClick(panel);
            Assert.True(autoZero.Enabled);
            Assert.True(reset.Enabled);

            sbyte granted;
            remote.RequestExclusive(out granted);
            RightClick(Label("stateText"));
            Assert.False(autoZero.Enabled);
            Assert.False(reset.Enabled);
            remote.ReleaseExclusive();
        }

        [Fact]
        public void ServerDoesNotSupportRemotingKeepsTheMenuClosed()
        {
            RemoteW2475 remote = PublishAndConnect();
            panel.ServerDoesNotSupportRemoting();
            MenuCommand reset = Command("ControlPanel_Menu_Reset");
            // Opening the menu would enable reset (the detector is not exclusive).
            Assert.False(remote.IsExclusive);
            // Set to false by hand, so the menu opening would show as true.
            reset.Enabled = false;
            RightClick(Label("stateText"));
            Assert.False(reset.Enabled);
        }

        [Fact]
        public void HelpMenuShowsTheControlPanelPage()
        {
            PublishAndConnect();
            Command("ControlPanel_Menu_Help").OnClick(EventArgs.Empty);
            IdentityInfo info = Identity.Info();
            // The help command gives the same page that F1 gives for the control panel.
            Assert.Equal("Help file: " + info.HelpFile + ".chm\r\nPage: " + info.HelpKeyword("control_panel") + "\r\nFor: " + panel.Name, F1HelpFilter.LastShownHelp);
        }
    }
}

/*
 * Holds the control panel's server session and the actions users start from it. ConnectToServer
 * builds a remote system from console arguments, stores it in Globals.Remote, sets the system
 * style and keeps the FLR remote interface in iRemoteFLR. Status polling, the menu handlers and
 * the lamp button all read that interface, and a null iRemoteFLR makes each of them do nothing or
 * disable its menu item. Connecting also turns on updates of the realtime thread built during
 * construction, so polling starts only after the first connect attempt, whether or not it
 * succeeded.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Crownwood.DotNetMagic.Menus;

namespace Talrelor.ACQUITY
{
	/// <summary>
	/// Control panel for the FLR detector.
	/// </summary>
    [Guid("81669DC2-18AD-4E0D-B6B2-628BBE9B060C")]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public partial class W2475ControlPanel : System.Windows.Forms.UserControl
	{
        private System.Drawing.Bitmap lampError;
        private System.Drawing.Bitmap lampOff;
        private System.Drawing.Bitmap lampOn;
        private System.Drawing.Region maskLEDRegion;
        private System.Drawing.Bitmap maskBmp;
        private ConsoleLabel consoleLabel1;
        private ConsoleLabel stateText;
        private RealtimeThread realtimeThread;
        private Crownwood.DotNetMagic.Controls.ButtonWithStyle lampButton;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ToolTip toolTip1;
        private ConsoleLabel emissionUnits;
        private ConsoleLabel excitationWavelengthLabel;
        private ConsoleLabel emissionWavelengthLabel;
        private ConsoleLabel excitationWavelength;
        private ConsoleLabel emissionWavelength;
        private ConsoleLabel emissionWavelengthUnits;
        private ConsoleLabel excitationWavelengthUnits;
        private ConsoleLabel gainLabel;
        private ConsoleLabel gain;
        private ConsoleLabel emissionUnitsLabel;
        private ConsoleLabel modeLabel;
        private ConsoleLabel mode;
        /// <summary>
        /// These hold the alarm icon and state label layout as designed, captured after
        /// InitializeComponent. The status display puts the state label back to these bounds, or,
        /// when the icon is hidden, moves it to the icon's X and widens it by 15 pixels.
        /// </summary>
        private System.Drawing.Rectangle initialAlarmHelpPictureBoxRect;
        private System.Drawing.Rectangle initialStateLabelRect;
        /// <summary>
        /// The context menu is built at construction, and its items depend on IsStandaloneConsole;
        /// the right-button handler shows it.
        /// </summary>
        private Crownwood.DotNetMagic.Menus.PopupMenu popup;

        private System.Windows.Forms.PictureBox alarmHelpPictureBox;
        private Microsoft.Samples.LocalizationFilter localizationFilter1;
        private ConsoleStatusLED consoleStatusLed;
        private ConsoleLabel backwardCompatibilityWarningLabel;

        /// <summary>
        /// Connects again with the console arguments used last.
        /// </summary>
        private bool ReconnectToServer()
        {
            // Reuses the arguments that the last ConnectToServer call stored on the console
            // button.
            return ConnectToServer(cpConsoleButton1.ConsoleArgs);
        }

        /// <summary>
        /// Connects to the instrument server and looks up the FLR remote interface.
        /// </summary>
        public bool ConnectToServer(string consoleArgs)
        {
            bool success = false;
            // The arguments are saved before the attempt, so a reconnect repeats them even if this
            // attempt throws.
            cpConsoleButton1.ConsoleArgs = consoleArgs;
            Connection connection = new Connection();
            try
            {
                Remote.IRemote remote = connection.CreateRemoteSystem(consoleArgs);
                Globals.Remote = remote;

                string systemXml = remote.RemoteSystem.SystemConfigXml;
                // When this check is true, the instrument list is used instead of the system
                // configuration to set the system style.
                if (Globals.MassLynxIsRunning())
                {
                    systemXml = remote.RemoteSystem.InstrumentList;
                }
                Globals.systemStyle.SetType(systemXml);

                // Looked up by the instrument type from identity info, unlike SetConfig, which
                // uses a given id; a null result counts as failure.
                iRemoteFLR = (Remote.IRemoteFLR)remote.GetControlPanelRemoteInterface(Identity.Info().InstrumentType);
                success = iRemoteFLR != null;

                TraceLog.Write(TraceLevel.Info, "ConnectToServer : " + success.ToString(), "FLR Detector Control Panel");
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex);
                success = false;
            }

            // This runs after success or failure, so polling starts either way. With a null
            // iRemoteFLR the poll handler returns a null status, which the display handler shows
            // as not connected.
            realtimeThread.EnableUpdates = true;
            return success;
        }

        /// <summary>
        /// Resets the instrument.
        /// </summary>
        public bool ResetInstrument()
        {
            // Starts true, so with no interface the call reports success without contacting the
            // instrument; only a thrown exception gives false.
            bool success = true;
            try
            {
                if (iRemoteFLR != null)
                    iRemoteFLR.ResetInstrument();
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex);
                success = false;
            }
            return success;
        }

        private void resetMenu_Click(object sender, EventArgs e)
        {
            ResetInstrument();
        }

        private void autoZeroMenu_Click(object sender, EventArgs e)
        {
            // As for reset, an exception from the server call is logged.
            try
            {
                if (iRemoteFLR != null)
                    iRemoteFLR.AutoZero();
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex);
            }
        }

        /// <summary>
        /// The panel and every child control route MouseUp here, so this one handler drives the
        /// context menu. It does nothing once ServerDoesNotSupportRemoting has been called.
        /// </summary>
        private void consoleLabel1_MouseUp(object sender, MouseEventArgs e)
        {
            if (!serverSupportsRemoting)
                return;

            if (e.Button == MouseButtons.Right)
            {
                // Show the context menu where the mouse was released.
                if (sender != this)
                {
                    // The event's point is relative to the clicked child, so its location is added
                    // to get panel coordinates before PointToScreen. Example: a release at (5, 3)
                    // on a label at (100, 40) opens the menu at panel point (105, 43).
                    Control clickedControl = (Control)sender;
                    popup.TrackPopup(PointToScreen(new Point(clickedControl.Location.X + e.X, clickedControl.Location.Y + e.Y)));
                }
                else
                {
                    popup.TrackPopup(PointToScreen(new Point(e.X, e.Y)));
                }
            }
        }

        /// <summary>
        /// Update handler for the auto zero item: the item is enabled only while the server reports
        /// the instrument available.
        /// </summary>
        private void MenuItemOnlineOffline(object sender, EventArgs e)
        {
            MenuCommand menuCommand = (MenuCommand)sender;
            if (iRemoteFLR != null)
                menuCommand.Enabled = iRemoteFLR.IsAvailable;
            else
                menuCommand.Enabled = false;
        }

        /// <summary>
        /// Update handler for the reset item: the item is disabled while the instrument is held
        /// exclusively or no interface exists.
        /// </summary>
        private void MenuItemNotExclusive(object sender, EventArgs e)
        {
            MenuCommand menuCommand = (MenuCommand)sender;
            if (iRemoteFLR != null)
                menuCommand.Enabled = !iRemoteFLR.IsExclusive;
            else
                menuCommand.Enabled = false;
        }

        private void helpMenu_Click(object sender, EventArgs e)
        {
            // Points F1 help at the panel's keyword in the parent help file before showing it.
            F1HelpFilter.SetHelpID(this, "", helpKeyword, parentHelpFile);
            F1HelpFilter.ShowContextHelp();
        }

        private void lampButton_Click(object sender, EventArgs e)
        {
            if (iRemoteFLR == null)
                return;

            // Any state other than off, including an error state, counts as on, so confirming the
            // dialog sends a lamp-off request.
            bool lampIsOn = iRemoteFLR.LampState != Resources.GetICSEnumeration("tLampState", "LampOff_0");
            string lampAction = lampIsOn ? Resources.GetString("LampControl_SetLampOff") : Resources.GetString("LampControl_SetLampOn");

            DialogResult answer = AcquityMessageBox.Show(
                string.Format(Resources.GetString("LampControl_SetLampCaption"), lampAction),
                Resources.GetString("LampControl_SetLampPrompt"),
                MessageBoxButtons.YesNo,
                AcquityMessageBox.MessageType.Question,
                null,
                helpKeyword);

            if (answer == DialogResult.Yes)
                iRemoteFLR.SetLamp(!lampIsOn);
        }

        private void launchConsoleButton_Click(object sender, EventArgs e)
        {
            LaunchConsoleClient(cpConsoleButton1.ConsoleArgs);
        }

        public bool LaunchConsoleClient(string consoleArgs)
        {
            return Connection.LaunchConsoleClient(consoleArgs);
        }

        /// <summary>
        /// True when the control panel is hosted by the standalone console process.
        /// </summary>
        public static bool IsStandaloneConsole
        {
            get
            {
                // Matched by process name prefix, ignoring case.
                return Process.GetCurrentProcess().ProcessName.StartsWith("ACQUITYConsole", StringComparison.InvariantCultureIgnoreCase);
            }
        }

        private void AlarmHelpPictureBox_Click(object sender, EventArgs e)
        {
            // A value of -1 means the last error status carried no alarm text, so there is no page
            // to show.
            if (alarmId == -1)
                return;

            try
            {
                // Alarms below 3000 are documented in the detector's own help file.
                if (alarmId < 3000)
                {
                    // Example: alarm 1203 opens Alarm_Help_1203.htm under the sub-file alarm page
                    // inside helpFile. Alarms of 3000 and above go to the parent file's alarm
                    // page, with no sub-file.
                    string alarmPage = Identity.Info().HelpSubFileAlarmPage + "/Alarm_Help_" + Convert.ToString(alarmId) + ".htm";
                    F1HelpFilter.SetHelpID(this, helpFile, alarmPage, parentHelpFile);
                }
                else
                {
                    string alarmPage = Identity.Info().HelpFileAlarmPage + "/Alarm_Help_" + Convert.ToString(alarmId) + ".htm";
                    F1HelpFilter.SetHelpID(this, "", alarmPage, parentHelpFile);
                }

                F1HelpFilter.ShowContextHelp();

                // Restore the default help page.
                F1HelpFilter.SetHelpID(this, "", helpKeyword, parentHelpFile);
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex);
            }
        }
    }
}

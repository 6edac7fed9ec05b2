using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml;
using System.Data;
using Crownwood.DotNetMagic.Menus;

namespace Talrelor.ACQUITY
{
    partial class W2475ControlPanel
	{
        #region C O M s u p p o r t

        // This function is called when the assembly is registered for COM.
		[ComRegisterFunction]
		public static void RegisterFunction(Type t)
		{
			ComHelper.RegisterSafeForScripting(t);
		}

		// This function is called when the assembly is unregistered for COM.
		[ComUnregisterFunction]
		public static void UnregisterFunction(Type t)
		{
			ComHelper.UnregisterSafeForScripting(t);
		}

        #endregion
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>  
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
		{
			try
			{
				// Stop any running threads.
				realtimeThread.EnableUpdates = false;

				// Unsubscribe before disposing to prevent an exception when the thread shuts down.
                realtimeThread.RealTimeThreadEvent -= new RealtimeThread.RealTimeThreadHandler(this.realtimeThread_RealTimeThreadEvent);
                realtimeThread.DisplayStatusDataEvent -= new RealtimeThread.DisplayStatusDataHandler(this.realtimeThread_DisplayStatusDataEvent);
   			}
			catch (System.Exception)
			{
                // no UI error, this should be quiet
            }

			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
            }
			base.Dispose( disposing );
		}

        #region Methods

        /// <summary>
        /// Creates the FLR Control Panel GUI.
        /// </summary>
        /// <remarks>
        /// This is broken out from the constructor to make it easier to do the initialization only
        /// as needed in place of RegFree COM activation.
        /// </remarks>
        private void ConstructFLRControlPanel()
        {
            try
            {
                // ensure that all following code will run
                Utilities.Utilities.DemandLoad();

                // SetCulture must be called before InitializeComponent in case there is any
                // localization in InitializeComponent.
                Talrelor.ACQUITY.Resources.Initialize(GetType().Assembly);
                AcquityResources.SetCulture();
                InitializeComponent();

                // turn on double buffering to reduce flickering
                SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

                Color backColor = ConsoleStyles.GetColor(BackgroundStyleType.Console);
                ConsoleStyles.ChangeBackground(this, BackgroundStyleType.Console);

                foreach (Control control in Controls)
                {
                    // Change the console graphics to the new style
                    if (control is ConsoleLabel)
                        ConsoleStyles.ChangeBackground(control, BackgroundStyleType.Console);
                }

                // Make a region of the status LEDs
                Bitmap statusLedBitmap = consoleStatusLed.LEDBitmap(LED.Mode.Off);
                Region statusLedRegion = ConsoleStyles.GetRegion(statusLedBitmap, Color.Black, true);
                consoleStatusLed.Region = statusLedRegion;

                // Remember the original size so it can be restored if the
                // alarm and/or the help are not displayed.

                initialAlarmHelpPictureBoxRect =
                    new System.Drawing.Rectangle(alarmHelpPictureBox.Location,
                        alarmHelpPictureBox.Size);
                initialStateLabelRect =
                    new System.Drawing.Rectangle(stateText.Location, stateText.Size);

                //Setup the Launch Console Button GUI ==========================
                cpConsoleButton1 = new CPConsoleButton(this, false);

                MenuCommand autoZeroMenu = new MenuCommand( Talrelor.ACQUITY.Resources.GetString("ControlPanel_Menu_AutoZero"), new EventHandler( autoZeroMenu_Click ));
                MenuCommand resetMenu = new MenuCommand( Talrelor.ACQUITY.Resources.GetString("ControlPanel_Menu_Reset"), new EventHandler( resetMenu_Click ));
                MenuCommand helpMenu = new MenuCommand( Talrelor.ACQUITY.Resources.GetString("ControlPanel_Menu_Help"), new EventHandler( helpMenu_Click ));

                popup = new PopupMenu();

                // set-up the context (popup) menu for the control-panel
                if (!IsStandaloneConsole)
                {
                    MenuCommand launchConsoleMenu = new MenuCommand(Talrelor.ACQUITY.Resources.GetString("Launch_ACQUITY_UPLC_Console"), cpConsoleButton1.LaunchConsoleMenuEvent);

                    popup.MenuCommands.AddRange(new MenuCommand[] { autoZeroMenu, new MenuCommand("-"), launchConsoleMenu, resetMenu, helpMenu });
                }
                else
                {
                    // hide the launch console option in the right-click menu since it is not applicable in Standalone mode
                    popup.MenuCommands.AddRange(new MenuCommand[] { autoZeroMenu, new MenuCommand("-"), resetMenu, helpMenu});
                }

                // assign on-update events to adjust the popup menu items
                autoZeroMenu.Update += new EventHandler(this.MenuItemOnlineOffline);
                resetMenu.Update += new EventHandler(this.MenuItemNotExclusive);

                lampError = Crownwood.DotNetMagic.Common.ResourceHelper.LoadBitmap("Talrelor.ACQUITY.CommonForms", "Talrelor.ACQUITY.Images.LampErrorTool_small.gif", new Point(0, 0));
                lampOff   = Crownwood.DotNetMagic.Common.ResourceHelper.LoadBitmap("Talrelor.ACQUITY.CommonForms", "Talrelor.ACQUITY.Images.LampOffTool_small.gif", new Point(0, 0));
                lampOn    = Crownwood.DotNetMagic.Common.ResourceHelper.LoadBitmap("Talrelor.ACQUITY.CommonForms", "Talrelor.ACQUITY.Images.LampOnTool_small.gif", new Point(0, 0));

                TraceLog.Initialize("AcquityConsoleLog.txt", true);

                channelALabel = Talrelor.ACQUITY.Resources.GetString("ControlPanel_ChannelALabel");

                // Load the icon and keyword
                IdentityInfo info = Identity.Info();

                parentHelpFile = info.HelpFile + ".chm";
                helpFile = info.HelpSubFile + ".chm::";
                helpKeyword = info.HelpKeyword("control_panel");

                // Create a thread to send polling signals to the server.
                realtimeThread = new RealtimeThread(this);
                realtimeThread.DisplayStatusDataEvent += new RealtimeThread.DisplayStatusDataHandler(this.realtimeThread_DisplayStatusDataEvent);
                realtimeThread.RealTimeThreadEvent += new RealtimeThread.RealTimeThreadHandler(this.realtimeThread_RealTimeThreadEvent);
            }
			catch (System.Exception ex)
			{
                // no UI error, this should be quiet
                TraceLog.WriteException( ex );
			}
        }

        private Remote.IRemoteFLR iRemoteFLR = null;

        private bool useLongName = false;

        private bool roundedCorners = false;

        //Create the console button object which handles launching the ACQUITY UPLC Console
        private CPConsoleButton cpConsoleButton1 = null;

        private int alarmId = -1;

        private string channelALabel = string.Empty;

        private string parentHelpFile = null;

        private string helpFile = null;

        private string helpKeyword = null;

        private string instrumentID = null;

        private bool serverSupportsRemoting = true;

		public W2475ControlPanel()
		{
            ConstructFLRControlPanel();
        }

        public void ServerDoesNotSupportRemoting()
        {
            serverSupportsRemoting = false;
        }

        public void SetConfig( string id )
        {
            instrumentID = id;

            bool success = false;
            iRemoteFLR = (Remote.IRemoteFLR)Globals.Remote.GetControlPanelRemoteInterface(id);
            success = iRemoteFLR != null;

            TraceLog.Write( System.Diagnostics.TraceLevel.Info, "SetConfig = " + success.ToString(), "FLR Control Panel" );
        }

        public bool UseLongName
        {
            get
            {
                return this.useLongName;
            }

            set
            {
                this.useLongName = value;
                if (this.useLongName)
                {
                    this.consoleLabel1.Text = this.iRemoteFLR.Name;
                }
            }
        }

        public bool RoundedCorners
        {
            get
            {
                return roundedCorners;
            }
            set
            {
                roundedCorners = value;
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            if (this.RoundedCorners)
                ConsoleStyles.MakeRoundedCorners(this);
            base.OnLayout(levent);
        }

        private void realtimeThread_RealTimeThreadEvent(out object statusObject)
        {
            statusObject = null;
            try
            {
                // Get the status from the server.
                if (iRemoteFLR != null)
                    statusObject = this.iRemoteFLR.StatusXml;
            }
            catch (System.Exception ex)
            {
                // no UI error, this should be quiet
                TraceLog.WriteException(ex);
            }
        }

        private void realtimeThread_DisplayStatusDataEvent(object oStatusXml)
        {
            Boolean isOffline = false;
            Boolean isExclusive = false;
            try
            {
                // Update the status display.
                if (iRemoteFLR != null && !string.IsNullOrEmpty((string)oStatusXml))
                {
                    // Determine if the server is available.
                    isOffline = !InstrumentGlobals<Talrelor.ACQUITY.Remote.IRemoteFLR>.IsOnline(instrumentID);

                    // Get the display parameters from StatusXml.
                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.XmlResolver = null;
					xmldoc.LoadXml((string)oStatusXml);

                    // Decode the XML status..
                    XmlNode root = xmldoc.DocumentElement;

                    if (!isOffline)
                    {
                        isExclusive = root["IsExclusive"].InnerText == "true";
                    }

                    // Decode the status into displayable states.
                    string state = root["State"].InnerText;
                    if (state == Resources.GetICSEnumeration("tSystemState", "SystemStateError_5"))
                        stateText.ConsoleFontStyle = FontStyleType.ContentError;
                    else
                        stateText.ConsoleFontStyle = FontStyleType.ContentHighlight;

                    // There are five state displays.

                    // (1) See if there is an error to display.  Here, the state is an error.
                    // Downloading an invalid 3D scan parameter set can put the detector into an error state.
                    if (state == Resources.GetICSEnumeration("tSystemState", "SystemStateError_5"))
                    {
                        XmlNode alarm = root["LedAlarm"];
                        if (alarm["Text"].InnerText != "")
                        {
                            alarmHelpPictureBox.Visible = true;
                            alarmId = Convert.ToInt32(alarm["TypeValue"].InnerText);
                            stateText.TruncatedText = alarm["Text"].InnerText;
                        }
                        else
                        {
                            alarmHelpPictureBox.Visible = false;
                            alarmId = -1;
                            stateText.TruncatedText = Resources.GetString("Error_FLRError");
                        }
                    }

                    // (2) The detector is running.
                    // To keep the display size reasonable, the running function returns only
                    // either the sequence or the methods that the fluorescence detector is running.
                    else if (state == Resources.GetICSEnumeration("tSystemState", "SystemStateRunning_4"))
                    {
                        alarmHelpPictureBox.Visible = false;

                        if (root["Function"].InnerText == Resources.GetICSEnumeration("tFunction", "Fid_LcChromatogram_1001"))
                        {
                            stateText.TruncatedText = state;
                        }
                        // A sequence running.
                        else if (root["FunctionTextID"].InnerText.Length > 0)
                        {
                            stateText.TruncatedText = string.Format("{0}: {1}", root["Function"].InnerText, root["FunctionTextID"].InnerText);
                        }
                        // Otherwise it is just a method running.
                        else
                            stateText.TruncatedText = root["Function"].InnerText;
                    }

                    // (3) The detector is initializing.
                    else if (state == Resources.GetICSEnumeration("tSystemState", "SystemStateInitializing_0") ||
                        state == Resources.GetICSEnumeration("tSystemState", "SystemStateGettingReady_2"))
                    {
                        alarmHelpPictureBox.Visible = false;
                        stateText.TruncatedText = root["FunctionTextID"].InnerText;
                    }

                    // (4) The detector is idle or ready.
                    else if (state == Resources.GetICSEnumeration("tSystemState", "SystemStateIdle_1") ||
                        state == Resources.GetICSEnumeration("tSystemState", "SystemStateReady_3"))
                    {
                        alarmHelpPictureBox.Visible = false;
                        stateText.TruncatedText = string.Empty;
                    }

                    double gainValue = Convert.ToDouble(root["Gain"].InnerText, System.Globalization.NumberFormatInfo.InvariantInfo);
                    if (gainValue <= 0)
                        gain.Text = Resources.GetString("State_Off");
                    else if (gainValue < 1)
                    {
                        gain.DecimalPlaces = 2;
                        gain.Text = string.Format("{0:0.00}", gainValue);
                    }
                    else
                    {
                        gain.DecimalPlaces = 0;
                        gain.Text = string.Format("{0:0}", gainValue);
                    }

                    // Find the right side of the console.
                    XmlNode channel = root["ChannelA"];

                    // Set the wavelength.
                    excitationWavelength.Text = string.Format("{0:0}", Convert.ToDouble(channel["ExcitationWavelength"].InnerText, System.Globalization.NumberFormatInfo.InvariantInfo));
                    emissionWavelength.Text = string.Format("{0:0}", Convert.ToDouble(channel["EmissionWavelength"].InnerText, System.Globalization.NumberFormatInfo.InvariantInfo));
                    emissionUnits.Text = channel["Emission"].InnerText;

                    LED.Mode ledMode = consoleStatusLed.StringToMode(root["LedState"].InnerText);
                    if (consoleStatusLed.Mode != ledMode)
                        consoleStatusLed.Mode = ledMode;

                    string lampState = root["Lamp"].InnerText;
                    if (lampState == Resources.GetICSEnumeration("tLampState", "LampOn_3"))
                    {
                        this.lampButton.Image = this.lampOn;
                        this.lampButton.Enabled = InstrumentGlobals<Remote.IRemoteFLR>.IsOnline(instrumentID) && (false == isExclusive);
                    }
                    else if (lampState == Resources.GetICSEnumeration("tLampState", "LampOff_0"))
                    {
                        this.lampButton.Image = this.lampOff;
                        this.lampButton.Enabled = InstrumentGlobals<Remote.IRemoteFLR>.IsOnline(instrumentID) && (false == isExclusive);
                    }
                    else
                    {
                        this.lampButton.Image = this.lampError;
                        this.lampButton.Enabled = false;
                    }

                    // Show the emission signal units, like mV or Percent.
                    emissionUnitsLabel.Text = this.channelALabel + FLRGlobals.SignalUnits(root);

                    // Because "Volts" is so long, shift it to the left to keep it on the panel.
                    if (FLRGlobals.SignalUnits(root) == Resources.GetString("Energy"))
                        emissionUnits.Location = new System.Drawing.Point(180, 44);
                    else
                        emissionUnits.Location = new System.Drawing.Point(160, 44);

                    // Set the run mode.
                    string runMode = root["DataMode"].InnerText;
                    if (runMode == Resources.GetICSEnumeration("tOperatingMode", "DataSingle_3"))
                    {
                        mode.Text = Resources.GetString("DataModeDisplay_SingleWavelength");
                        excitationWavelengthLabel.Visible = true;
                        emissionWavelengthLabel.Visible = true;
                        excitationWavelength.Visible = true;
                        emissionWavelength.Visible = true;
                        excitationWavelengthUnits.Visible = true;
                        emissionWavelengthUnits.Visible = true;
                        emissionUnitsLabel.Visible = true;
                        emissionUnits.Visible = true;
                    }
                    else if (runMode == Resources.GetICSEnumeration("tOperatingMode", "DataDual_4"))
                    {
                        mode.Text = Resources.GetString("DataModeDisplay_DualWavelength");
                        excitationWavelengthLabel.Visible = true;
                        emissionWavelengthLabel.Visible = true;
                        excitationWavelength.Visible = true;
                        emissionWavelength.Visible = true;
                        excitationWavelengthUnits.Visible = true;
                        emissionWavelengthUnits.Visible = true;
                        emissionUnitsLabel.Visible = true;
                        emissionUnits.Visible = true;
                    }
                    else if (runMode == Resources.GetICSEnumeration("tOperatingMode", "DataTriple_5"))
                    {
                        mode.Text = Resources.GetString("DataModeDisplay_TripleWavelength");
                        excitationWavelengthLabel.Visible = true;
                        emissionWavelengthLabel.Visible = true;
                        excitationWavelength.Visible = true;
                        emissionWavelength.Visible = true;
                        excitationWavelengthUnits.Visible = true;
                        emissionWavelengthUnits.Visible = true;
                        emissionUnitsLabel.Visible = true;
                        emissionUnits.Visible = true;
                    }
                    else if (runMode == Resources.GetICSEnumeration("tOperatingMode", "DataQuad_6"))
                    {
                        mode.Text = Resources.GetString("DataModeDisplay_QuadrupleWavelength");
                        excitationWavelengthLabel.Visible = true;
                        emissionWavelengthLabel.Visible = true;
                        excitationWavelength.Visible = true;
                        emissionWavelength.Visible = true;
                        excitationWavelengthUnits.Visible = true;
                        emissionWavelengthUnits.Visible = true;
                        emissionUnitsLabel.Visible = true;
                        emissionUnits.Visible = true;
                    }
                    else if (runMode == Resources.GetICSEnumeration("tOperatingMode", "DataQuad_7"))
                    {
                        mode.Text = Resources.GetString("DataModeDisplay_3DScan");
                        excitationWavelengthLabel.Visible = false;
                        emissionWavelengthLabel.Visible = false;
                        excitationWavelength.Visible = false;
                        emissionWavelength.Visible = false;
                        excitationWavelengthUnits.Visible = false;
                        emissionWavelengthUnits.Visible = false;
                        emissionUnitsLabel.Visible = false;
                        emissionUnits.Visible = false;
                    }
                    else
                    {
                        mode.Text = string.Empty;
                    }
                }
                else
                {
                    isOffline = true;
                    isExclusive = false;

                    // Update status display for "No Communications".
                    consoleStatusLed.Mode = LED.Mode.Disabled; // Use the "Maintain"/Gray as the little status LED
                    alarmHelpPictureBox.Visible = false;
                    stateText.TruncatedText = Resources.GetString("TUVControlPanel_NotConnected");
                }

                // State:
                // Show a little error and help page if state in an error.
                // Otherwise move the state to the unused error area.
                if (alarmHelpPictureBox.Visible)
                {
                    stateText.Location = new System.Drawing.Point(initialStateLabelRect.X, initialStateLabelRect.Y);
                    stateText.Size = new System.Drawing.Size(initialStateLabelRect.Width, initialStateLabelRect.Height);
                }
                else
                {
                    stateText.Location = new System.Drawing.Point(initialAlarmHelpPictureBoxRect.X, initialStateLabelRect.Y);
                    stateText.Size = new Size(initialStateLabelRect.Width + 15, initialStateLabelRect.Height);
                }

                // Request a repaint of the IConsoleControls
                this.Invalidate(true);
                foreach (Control control in this.Controls)
                {
                    if (control is IConsoleControl)
                    {
                        IConsoleControl consoleControl = (IConsoleControl)control;
                        consoleControl.Offline = isOffline;
                        consoleControl.Exclusive = isExclusive;
                    }
                }
            }
            catch (System.Exception runtimeException)
            {
                // no UI error, this should be quiet
                TraceLog.WriteException(runtimeException);
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(W2475ControlPanel));
            this.consoleLabel1 = new ConsoleLabel();
            this.stateText = new ConsoleLabel();
            this.lampButton = new Crownwood.DotNetMagic.Controls.ButtonWithStyle();
            this.label2 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.emissionUnits = new ConsoleLabel();
            this.excitationWavelengthLabel = new ConsoleLabel();
            this.emissionWavelengthLabel = new ConsoleLabel();
            this.excitationWavelength = new ConsoleLabel();
            this.emissionWavelength = new ConsoleLabel();
            this.emissionWavelengthUnits = new ConsoleLabel();
            this.excitationWavelengthUnits = new ConsoleLabel();
            this.gainLabel = new ConsoleLabel();
            this.gain = new ConsoleLabel();
            this.emissionUnitsLabel = new ConsoleLabel();
            this.modeLabel = new ConsoleLabel();
            this.mode = new ConsoleLabel();
            this.alarmHelpPictureBox = new System.Windows.Forms.PictureBox();
            this.localizationFilter1 = new Microsoft.Samples.LocalizationFilter();
            this.consoleStatusLed = new ConsoleStatusLED();
            this.backwardCompatibilityWarningLabel = new ConsoleLabel();
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stateText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emissionUnits)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.excitationWavelengthLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emissionWavelengthLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.excitationWavelength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emissionWavelength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emissionWavelengthUnits)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.excitationWavelengthUnits)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gainLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emissionUnitsLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.modeLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alarmHelpPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleStatusLed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.backwardCompatibilityWarningLabel)).BeginInit();
            this.SuspendLayout();
            // 
            // consoleLabel1
            // 
            this.consoleLabel1.BackColor = System.Drawing.Color.FromArgb(226, 234, 243);
            this.consoleLabel1.ConsoleBackStyle = BackgroundStyleType.Content;
            this.consoleLabel1.ConsoleFontStyle = FontStyleType.Label;
            this.consoleLabel1.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.consoleLabel1.DecimalPlaces = -1;
            this.consoleLabel1.Exclusive = false;
            this.consoleLabel1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.consoleLabel1.ForeColor = System.Drawing.Color.FromArgb(80, 95, 110);
            this.consoleLabel1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.consoleLabel1, "consoleLabel1");
            this.consoleLabel1.Name = "consoleLabel1";
            this.consoleLabel1.NumericFormat = ConsoleLabel.NumericFormatEnum.Fixed;
            this.consoleLabel1.Offline = false;
            this.consoleLabel1.TabIndex = 0;
            this.consoleLabel1.WordWrap = false;
            this.consoleLabel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.consoleLabel1_MouseUp);
            // 
            // stateText
            // 
            this.stateText.BackColor = System.Drawing.Color.FromArgb(226, 234, 243);
            this.stateText.ConsoleBackStyle = BackgroundStyleType.Content;
            this.stateText.ConsoleFontStyle = FontStyleType.ContentHighlight;
            this.stateText.DecimalPlaces = -1;
            this.stateText.Exclusive = false;
            this.stateText.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.stateText.ForeColor = System.Drawing.Color.Navy;
            this.stateText.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.stateText, "stateText");
            this.stateText.Name = "stateText";
            this.stateText.NumericFormat = ConsoleLabel.NumericFormatEnum.Fixed;
            this.stateText.Offline = false;
            this.stateText.TabIndex = 1;
            this.stateText.WordWrap = false;
            this.stateText.MouseUp += new System.Windows.Forms.MouseEventHandler(this.consoleLabel1_MouseUp);
            // 
            // lampButton
            // 
            this.lampButton.Image = ((System.Drawing.Image)(resources.GetObject("lampButton.Image")));
            resources.ApplyResources(this.lampButton, "lampButton");
            this.lampButton.Name = "lampButton";
            this.lampButton.TabIndex = 16;
            this.toolTip1.SetToolTip(this.lampButton, resources.GetString("lampButton.ToolTip"));
            this.lampButton.Click += new System.EventHandler(this.lampButton_Click);
            this.lampButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.consoleLabel1_MouseUp);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 6F);
            this.label2.ForeColor = System.Drawing.Color.Navy;
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.label2.TabIndex = 3;
            this.label2.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.label2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.consoleLabel1_MouseUp);
            // 
            // toolTip1
            // 
            this.toolTip1.ShowAlways = true;
            // 
            // emissionUnits
            // 
            this.emissionUnits.BackColor = System.Drawing.Color.FromArgb(226, 234, 243);
            this.emissionUnits.ConsoleBackStyle = BackgroundStyleType.Content;
            this.emissionUnits.ConsoleFontStyle = FontStyleType.ContentNormal;
            this.emissionUnits.DecimalPlaces = 1;
            this.emissionUnits.Exclusive = false;
            this.emissionUnits.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.emissionUnits.ForeColor = System.Drawing.Color.Navy;
            resources.ApplyResources(this.emissionUnits, "emissionUnits");
            this.emissionUnits.Name = "emissionUnits";
            this.emissionUnits.NumericFormat = ConsoleLabel.NumericFormatEnum.Fixed;
            this.emissionUnits.Offline = false;
            this.emissionUnits.TabIndex = 13;
            this.emissionUnits.WordWrap = false;
            this.emissionUnits.MouseUp += new System.Windows.Forms.MouseEventHandler(this.consoleLabel1_MouseUp);
            // 
            // excitationWavelengthLabel
            // 
            this.excitationWavelengthLabel.BackColor = System.Drawing.Color.FromArgb(226, 234, 243);
            this.excitationWavelengthLabel.ConsoleBackStyle = BackgroundStyleType.Content;
            this.excitationWavelengthLabel.ConsoleFontStyle = FontStyleType.Label;
            this.excitationWavelengthLabel.DecimalPlaces = -1;
            this.excitationWavelengthLabel.Exclusive = false;
            this.excitationWavelengthLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.excitationWavelengthLabel.ForeColor = System.Drawing.Color.FromArgb(80, 95, 110);
            this.excitationWavelengthLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.excitationWavelengthLabel, "excitationWavelengthLabel");
            this.excitationWavelengthLabel.Name = "excitationWavelengthLabel";
            this.excitationWavelengthLabel.NumericFormat = ConsoleLabel.NumericFormatEnum.Fixed;
            this.excitationWavelengthLabel.Offline = false;
            this.excitationWavelengthLabel.TabIndex = 6;
            this.excitationWavelengthLabel.WordWrap = true;
            this.excitationWavelengthLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.consoleLabel1_MouseUp);
            // 
            // emissionWavelengthLabel
            // 
            this.emissionWavelengthLabel.BackColor = System.Drawing.Color.FromArgb(226, 234, 243);
            this.emissionWavelengthLabel.ConsoleBackStyle = BackgroundStyleType.Content;
            this.emissionWavelengthLabel.ConsoleFontStyle = FontStyleType.Label;
            this.emissionWavelengthLabel.DecimalPlaces = -1;
            this.emissionWavelengthLabel.Exclusive = false;
            this.emissionWavelengthLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.emissionWavelengthLabel.ForeColor = System.Drawing.Color.FromArgb(80, 95, 110);
            this.emissionWavelengthLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.emissionWavelengthLabel, "emissionWavelengthLabel");
            this.emissionWavelengthLabel.Name = "emissionWavelengthLabel";
            this.emissionWavelengthLabel.NumericFormat = ConsoleLabel.NumericFormatEnum.Fixed;
            this.emissionWavelengthLabel.Offline = false;
            this.emissionWavelengthLabel.TabIndex = 9;
            this.emissionWavelengthLabel.WordWrap = true;
            this.emissionWavelengthLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.consoleLabel1_MouseUp);
            // 
            // excitationWavelength
            // 
            this.excitationWavelength.BackColor = System.Drawing.Color.FromArgb(226, 234, 243);
            this.excitationWavelength.ConsoleBackStyle = BackgroundStyleType.Content;
            this.excitationWavelength.ConsoleFontStyle = FontStyleType.ContentNormal;
            this.excitationWavelength.DecimalPlaces = 0;
            this.excitationWavelength.Exclusive = false;
            this.excitationWavelength.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.excitationWavelength.ForeColor = System.Drawing.Color.Navy;
            this.excitationWavelength.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.excitationWavelength, "excitationWavelength");
            this.excitationWavelength.Name = "excitationWavelength";
            this.excitationWavelength.NumericFormat = ConsoleLabel.NumericFormatEnum.Fixed;
            this.excitationWavelength.Offline = false;
            this.excitationWavelength.TabIndex = 7;
            this.excitationWavelength.WordWrap = false;
            this.excitationWavelength.MouseUp += new System.Windows.Forms.MouseEventHandler(this.consoleLabel1_MouseUp);
            // 
            // emissionWavelength
            // 
            this.emissionWavelength.BackColor = System.Drawing.Color.FromArgb(226, 234, 243);
            this.emissionWavelength.ConsoleBackStyle = BackgroundStyleType.Content;
            this.emissionWavelength.ConsoleFontStyle = FontStyleType.ContentNormal;
            this.emissionWavelength.DecimalPlaces = 0;
            this.emissionWavelength.Exclusive = false;
            this.emissionWavelength.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.emissionWavelength.ForeColor = System.Drawing.Color.Navy;
            this.emissionWavelength.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.emissionWavelength, "emissionWavelength");
            this.emissionWavelength.Name = "emissionWavelength";
            this.emissionWavelength.NumericFormat = ConsoleLabel.NumericFormatEnum.Fixed;
            this.emissionWavelength.Offline = false;
            this.emissionWavelength.TabIndex = 10;
            this.emissionWavelength.WordWrap = false;
            this.emissionWavelength.MouseUp += new System.Windows.Forms.MouseEventHandler(this.consoleLabel1_MouseUp);
            // 
            // emissionWavelengthUnits
            // 
            this.emissionWavelengthUnits.BackColor = System.Drawing.Color.FromArgb(226, 234, 243);
            this.emissionWavelengthUnits.ConsoleBackStyle = BackgroundStyleType.Content;
            this.emissionWavelengthUnits.ConsoleFontStyle = FontStyleType.Label;
            this.emissionWavelengthUnits.DecimalPlaces = -1;
            this.emissionWavelengthUnits.Exclusive = false;
            this.emissionWavelengthUnits.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.emissionWavelengthUnits.ForeColor = System.Drawing.Color.FromArgb(80, 95, 110);
            this.emissionWavelengthUnits.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.emissionWavelengthUnits, "emissionWavelengthUnits");
            this.emissionWavelengthUnits.Name = "emissionWavelengthUnits";
            this.emissionWavelengthUnits.NumericFormat = ConsoleLabel.NumericFormatEnum.Fixed;
            this.emissionWavelengthUnits.Offline = false;
            this.emissionWavelengthUnits.TabIndex = 11;
            this.emissionWavelengthUnits.WordWrap = true;
            this.emissionWavelengthUnits.MouseUp += new System.Windows.Forms.MouseEventHandler(this.consoleLabel1_MouseUp);
            // 
            // excitationWavelengthUnits
            // 
            this.excitationWavelengthUnits.BackColor = System.Drawing.Color.FromArgb(226, 234, 243);
            this.excitationWavelengthUnits.ConsoleBackStyle = BackgroundStyleType.Content;
            this.excitationWavelengthUnits.ConsoleFontStyle = FontStyleType.Label;
            this.excitationWavelengthUnits.DecimalPlaces = -1;
            this.excitationWavelengthUnits.Exclusive = false;
            this.excitationWavelengthUnits.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.excitationWavelengthUnits.ForeColor = System.Drawing.Color.FromArgb(80, 95, 110);
            this.excitationWavelengthUnits.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.excitationWavelengthUnits, "excitationWavelengthUnits");
            this.excitationWavelengthUnits.Name = "excitationWavelengthUnits";
            this.excitationWavelengthUnits.NumericFormat = ConsoleLabel.NumericFormatEnum.Fixed;
            this.excitationWavelengthUnits.Offline = false;
            this.excitationWavelengthUnits.TabIndex = 8;
            this.excitationWavelengthUnits.WordWrap = true;
            this.excitationWavelengthUnits.MouseUp += new System.Windows.Forms.MouseEventHandler(this.consoleLabel1_MouseUp);
            // 
            // gainLabel
            // 
            this.gainLabel.BackColor = System.Drawing.Color.FromArgb(226, 234, 243);
            this.gainLabel.ConsoleBackStyle = BackgroundStyleType.Content;
            this.gainLabel.ConsoleFontStyle = FontStyleType.Label;
            this.gainLabel.DecimalPlaces = -1;
            this.gainLabel.Exclusive = false;
            this.gainLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.gainLabel.ForeColor = System.Drawing.Color.FromArgb(80, 95, 110);
            this.gainLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.gainLabel, "gainLabel");
            this.gainLabel.Name = "gainLabel";
            this.gainLabel.NumericFormat = ConsoleLabel.NumericFormatEnum.Fixed;
            this.gainLabel.Offline = false;
            this.gainLabel.TabIndex = 4;
            this.gainLabel.WordWrap = true;
            this.gainLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.consoleLabel1_MouseUp);
            // 
            // gain
            // 
            this.gain.BackColor = System.Drawing.Color.FromArgb(226, 234, 243);
            this.gain.ConsoleBackStyle = BackgroundStyleType.Content;
            this.gain.ConsoleFontStyle = FontStyleType.ContentNormal;
            this.gain.DecimalPlaces = 0;
            this.gain.Exclusive = false;
            this.gain.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.gain.ForeColor = System.Drawing.Color.Navy;
            this.gain.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.gain, "gain");
            this.gain.Name = "gain";
            this.gain.NumericFormat = ConsoleLabel.NumericFormatEnum.Fixed;
            this.gain.Offline = false;
            this.gain.TabIndex = 5;
            this.gain.WordWrap = false;
            this.gain.MouseUp += new System.Windows.Forms.MouseEventHandler(this.consoleLabel1_MouseUp);
            // 
            // emissionUnitsLabel
            // 
            this.emissionUnitsLabel.BackColor = System.Drawing.Color.FromArgb(226, 234, 243);
            this.emissionUnitsLabel.ConsoleBackStyle = BackgroundStyleType.Content;
            this.emissionUnitsLabel.ConsoleFontStyle = FontStyleType.Label;
            this.emissionUnitsLabel.DecimalPlaces = -1;
            this.emissionUnitsLabel.Exclusive = false;
            this.emissionUnitsLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.emissionUnitsLabel.ForeColor = System.Drawing.Color.FromArgb(80, 95, 110);
            this.emissionUnitsLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.emissionUnitsLabel, "emissionUnitsLabel");
            this.emissionUnitsLabel.Name = "emissionUnitsLabel";
            this.emissionUnitsLabel.NumericFormat = ConsoleLabel.NumericFormatEnum.Fixed;
            this.emissionUnitsLabel.Offline = false;
            this.emissionUnitsLabel.TabIndex = 12;
            this.emissionUnitsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.emissionUnitsLabel.WordWrap = true;
            this.emissionUnitsLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.consoleLabel1_MouseUp);
            // 
            // modeLabel
            // 
            this.modeLabel.BackColor = System.Drawing.Color.FromArgb(226, 234, 243);
            this.modeLabel.ConsoleBackStyle = BackgroundStyleType.Content;
            this.modeLabel.ConsoleFontStyle = FontStyleType.Label;
            this.modeLabel.DecimalPlaces = -1;
            this.modeLabel.Exclusive = false;
            this.modeLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.modeLabel.ForeColor = System.Drawing.Color.FromArgb(80, 95, 110);
            this.modeLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.modeLabel, "modeLabel");
            this.modeLabel.Name = "modeLabel";
            this.modeLabel.NumericFormat = ConsoleLabel.NumericFormatEnum.Fixed;
            this.modeLabel.Offline = false;
            this.modeLabel.TabIndex = 14;
            this.modeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.modeLabel.WordWrap = true;
            this.modeLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.consoleLabel1_MouseUp);
            // 
            // mode
            // 
            this.mode.BackColor = System.Drawing.Color.FromArgb(226, 234, 243);
            this.mode.ConsoleBackStyle = BackgroundStyleType.Content;
            this.mode.ConsoleFontStyle = FontStyleType.ContentNormal;
            this.mode.DecimalPlaces = 0;
            this.mode.Exclusive = false;
            this.mode.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.mode.ForeColor = System.Drawing.Color.Navy;
            this.mode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.mode, "mode");
            this.mode.Name = "mode";
            this.mode.NumericFormat = ConsoleLabel.NumericFormatEnum.Fixed;
            this.mode.Offline = false;
            this.mode.TabIndex = 15;
            this.mode.WordWrap = false;
            this.mode.MouseUp += new System.Windows.Forms.MouseEventHandler(this.consoleLabel1_MouseUp);
            // 
            // alarmHelpPictureBox
            // 
            this.alarmHelpPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.alarmHelpPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("alarmHelpPictureBox.Image")));
            resources.ApplyResources(this.alarmHelpPictureBox, "alarmHelpPictureBox");
            this.alarmHelpPictureBox.Name = "alarmHelpPictureBox";
            this.alarmHelpPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.alarmHelpPictureBox.TabIndex = 187;
            this.alarmHelpPictureBox.TabStop = false;
            this.alarmHelpPictureBox.Visible = false;
            this.alarmHelpPictureBox.Click += new System.EventHandler(this.AlarmHelpPictureBox_Click);
            this.alarmHelpPictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.consoleLabel1_MouseUp);
            // 
            // consoleStatusLed
            // 
            resources.ApplyResources(this.consoleStatusLed, "consoleStatusLed");
            this.consoleStatusLed.Mode = LED.Mode.Idle;
            this.consoleStatusLed.Name = "consoleStatusLed";
            this.consoleStatusLed.TabIndex = 2;
            this.consoleStatusLed.MouseUp += new System.Windows.Forms.MouseEventHandler(this.consoleLabel1_MouseUp);
            // 
            // backwardCompatibilityWarningLabel
            // 
            this.backwardCompatibilityWarningLabel.BackColor = System.Drawing.Color.FromArgb(226, 234, 243);
            this.backwardCompatibilityWarningLabel.ConsoleBackStyle = BackgroundStyleType.Content;
            this.backwardCompatibilityWarningLabel.ConsoleFontStyle = FontStyleType.ContentNormal;
            this.backwardCompatibilityWarningLabel.DecimalPlaces = -1;
            this.backwardCompatibilityWarningLabel.Exclusive = false;
            this.backwardCompatibilityWarningLabel.Font = new System.Drawing.Font("Trebuchet MS", 8.25F);
            this.backwardCompatibilityWarningLabel.ForeColor = System.Drawing.Color.Navy;
            this.backwardCompatibilityWarningLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            resources.ApplyResources(this.backwardCompatibilityWarningLabel, "backwardCompatibilityWarningLabel");
            this.backwardCompatibilityWarningLabel.Name = "backwardCompatibilityWarningLabel";
            this.backwardCompatibilityWarningLabel.NumericFormat = ConsoleLabel.NumericFormatEnum.Fixed;
            this.backwardCompatibilityWarningLabel.Offline = false;
            this.backwardCompatibilityWarningLabel.TabIndex = 17;
            this.backwardCompatibilityWarningLabel.Visible = false;
            this.backwardCompatibilityWarningLabel.WordWrap = false;
            // 
            // W2475ControlPanel
            // 
            this.BackColor = System.Drawing.Color.FromArgb(226, 234, 243);
            this.Controls.Add(this.emissionUnits);
            this.Controls.Add(this.excitationWavelengthUnits);
            this.Controls.Add(this.emissionWavelengthUnits);
            this.Controls.Add(this.consoleStatusLed);
            this.Controls.Add(this.alarmHelpPictureBox);
            this.Controls.Add(this.mode);
            this.Controls.Add(this.gainLabel);
            this.Controls.Add(this.gain);
            this.Controls.Add(this.emissionWavelength);
            this.Controls.Add(this.excitationWavelength);
            this.Controls.Add(this.emissionWavelengthLabel);
            this.Controls.Add(this.excitationWavelengthLabel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lampButton);
            this.Controls.Add(this.consoleLabel1);
            this.Controls.Add(this.stateText);
            this.Controls.Add(this.modeLabel);
            this.Controls.Add(this.emissionUnitsLabel);
            this.Controls.Add(this.backwardCompatibilityWarningLabel);
            this.Name = "W2475ControlPanel";
            resources.ApplyResources(this, "$this");
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.consoleLabel1_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.consoleLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stateText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emissionUnits)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.excitationWavelengthLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emissionWavelengthLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.excitationWavelength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emissionWavelength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emissionWavelengthUnits)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.excitationWavelengthUnits)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gainLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emissionUnitsLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.modeLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alarmHelpPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.consoleStatusLed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.backwardCompatibilityWarningLabel)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}

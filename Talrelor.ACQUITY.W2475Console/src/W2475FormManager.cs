/*
 * Connects the console host to one remote instrument and supplies its forms, navigator entries,
 * toolbar buttons and startup settings. Initialize must run first: it resolves the remote
 * interface from the instrument id, takes the serial number from the text after '#', and sets the
 * product name that every node name and caption is built from. The navigator callbacks and
 * ShowForm lead to LoadForms, which creates the two MDI child forms once under a lock, while
 * UpdateSystemGui repeatedly mirrors the remote's online, lamp and availability state onto the
 * instrument image and toolbar. The startup members share flrStartupSettings and one lazily
 * created equilibration control. RestoreSettings is the only place that creates the settings
 * object, so it has to run before the default, store, run and Settings members, which use it
 * without a null check.
 */
using System;
using INSTRUMENTIFCLib;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using Crownwood.DotNetMagic.Docking;
using Crownwood.DotNetMagic.Forms;
using Crownwood.DotNetMagic.Controls;
using Crownwood.DotNetMagic.Menus;  
using Talrelor.ACQUITY;
using Talrelor.ACQUITY.Remote;
using Talrelor.ACQUITY.Utilities;
using Talrelor.ACQUITY.Data;
using Talrelor.ACQUITY.Data.Methods;
using W2475ServerLib;
using System.Reflection;

namespace Talrelor.ACQUITY
{
    public class W2475FormManager : IStartupFormManager, IStartup, IFormManager2, IFormManager, ILeakDetectors, IConsoleArguments, IFormManagerEx
    {
        /// <summary>
        /// Kept by SetSystemToolBar so UpdateSystemGui can refresh the lamp and auto-zero buttons;
        /// while it is null, UpdateSystemGui skips the toolbar entirely.
        /// </summary>
        private ConsoleToolBar systemToolBar = null;

        /// <summary>
        /// Guards the check-then-create steps in LoadForms so each child form is built at most
        /// once.
        /// </summary>
        private object syncObject = new object();
        
        private Form parentForm = null;																														
        private W2475TopForm flrTopForm = null;
        private FLRSchematicForm flrSchematicForm = null;
        
        /// <summary>
        /// Filled by LoadForms with an 'as' cast of parentForm, so it is null if the parent does
        /// not implement IParentForm; both Show methods dereference it.
        /// </summary>
        private IParentForm iParentForm = null;

        private EventHandler showSystem = null;
        private EventHandler showPage = null;

        /// <summary>
        /// The part of the instrument id after the first '#', set by Initialize; it stays empty
        /// when the id has no '#' or starts with one.
        /// </summary>
        private String serialNumber = String.Empty;
        private bool useLongName = false;
        
        private IRemoteFLR iRemoteFLR = null;

        private InstrumentImage instrumentImage = null;

        /// <summary>
        /// Starts as the family from the static identity info and is replaced by the id passed to
        /// Initialize.
        /// </summary>
        private String instrumentId = identityInfo.Family;
        private String consoleArgs = String.Empty;

        private FLREquilControl flrEquilControl = null;
        private FLRStartupSettings flrStartupSettings = null;
        private MessageLog log = null;

        /// <summary>
        /// Only InterruptStartup and the StartupStage setter change these two fields; nothing in
        /// this class moves the state away from UNSUPPORTED.
        /// </summary>
        private Stage startupStage = Stage.Null;
        private StState startupState = StState.UNSUPPORTED;

        public W2475FormManager()
        {
        }

        #region IFormManager Members

        public String TopFormNodeName
        {
            get
            {
                // The long form appends a space and the serial-number resource, then uses the
                // joined text as a format string with serialNumber as argument, so a placeholder
                // in either resource receives the serial.
                String nodeName = Resources.GetString("ProductName2475");
                if (useLongName)
                    nodeName = String.Format(nodeName + " " + Resources.GetString("ProductSerialNumber"), serialNumber);

                return nodeName;
            }
        }

        public bool UseLongName
        {
            get { return useLongName; }
            set { useLongName = value; }
        }

        public String[] AdditionalForms
        {
            get { return null; }
        }

        public UserControl ControlPanel
        {
            get
            {
                // A new panel is built and connected to the server on every read, using whatever
                // ConsoleArguments holds at that moment; ControlPanelViewPort reads this property
                // too.
                W2475ControlPanel mainControlPanel = new W2475ControlPanel();
                mainControlPanel.SetConfig(instrumentId);
                mainControlPanel.UseLongName = useLongName;
                mainControlPanel.RoundedCorners = true;
                mainControlPanel.ConnectToServer(ConsoleArguments);
                return mainControlPanel;
            }
        }

        public UserControl StatusControl
        {
            get 
            {
                // A new status control on every read, passed the current remote reference, which
                // is still null if Initialize has not found a matching instrument.
                return new FLRStatusControl(iRemoteFLR, useLongName);
            }
        }

        public ICounterControl[] CounterControls
        {
            get { return null; }
        }

        public LeakDetectorUserControl[] LeakDetControls
        {
            get { return null; }
        }
        
		public InstrumentImage Image
		{
			get
			{
                // Built once with the node name current at first access, so changing UseLongName
                // afterwards does not rename the image.
                if (instrumentImage == null)
                    instrumentImage = new FLRInstrumentImage(TopFormNodeName);

				return instrumentImage;
			}
		}

		public IInstrumentBase Instrument
        {
            get { return iRemoteFLR; }
        }

		public String InstrumentId
        {
            get { return instrumentId; }
        }

        public void Initialize(String _instrumentId, Form mdiParentForm, EventHandler showSystemHandler, EventHandler showPageHandler)
        {
            try
            {
                instrumentId = _instrumentId;

                parentForm = mdiParentForm;
                showSystem = showSystemHandler;
                showPage = showPageHandler;

                // The 'as' cast leaves iRemoteFLR null when the returned interface is not an
                // IRemoteFLR, and later members that dereference it will then throw.
                IInstrumentBase instrument = Globals.s_IRemote.GetRemoteInterface(instrumentId);
                if (instrument != null)
                    iRemoteFLR = instrument as IRemoteFLR;
                

                // For an id such as "ABC#1234", index is 3 and Remove(0, 4) leaves "1234"; an
                // index of 0 is skipped by the '> 0' test, and -1 means no '#'.
                int index = instrumentId.IndexOf("#");
                if (index > 0)
                    serialNumber = instrumentId.Remove(0, index + 1);

                // Runs after serialNumber is set, so a long product name already contains the
                // serial.
                if (iRemoteFLR != null)
					iRemoteFLR.ProductName = TopFormNodeName;
                // The new object is not stored here; only its construction with the remote
                // interface happens.
                if (iRemoteFLR != null) new FLRGlobals(iRemoteFLR);
            }
            catch (Exception e)
            {
                // Failures are only logged, so the host carries on and iRemoteFLR may remain null.
                TraceLog.WriteException(e);
            }
        }

		public void SetSystemToolBar(ConsoleToolBar toolBar)
		{
			// iRemoteFLR is used without a null check, so this requires Initialize to have found
			// the instrument.
			string instrumentName = iRemoteFLR.Name;

			string toolTipName = instrumentName + Resources.GetString("InstrumentNameSeperator") + Resources.GetString("ToolTip_LampButton");
			// The string keys "FLR_SetLamp" and "FLR_AutoZero" are the ones UpdateSystemGui uses
			// to enable buttons and pick their images.
			toolBar.AddButton(ConsoleToolBar.ToolButton.Button6, toolTipName, "FLR_SetLamp");
			toolBar.SetButtonDelegate(ConsoleToolBar.ToolButton.Button6, new ConsoleToolBar.ToolButtonDelegate(this.SetLamp_Click), instrumentName);

            toolTipName = instrumentName + Resources.GetString("InstrumentNameSeperator") + Resources.GetString("ToolTip_AutoZeroButton");
            toolBar.AddButton(ConsoleToolBar.ToolButton.Button4, toolTipName, "FLR_AutoZero");
            toolBar.SetButtonDelegate(ConsoleToolBar.ToolButton.Button4, new ConsoleToolBar.ToolButtonDelegate(this.AutoZero_Click), instrumentName);

			systemToolBar = toolBar;
		}

        public void SetSystemMenu(MenuControl systemMenu)
        {
        }

		public void RegisterCallbacks(ConsoleTreeView navigatorTree)
		{
			try
			{
				// Callback keys are resolved inside this context, matching the node Names that
				// GetSubSystemNavigatorNode assigns in the same context; the child key is the
				// parent name, '|', then the child name.
				using (new EnglishResourceContext())
				{
					navigatorTree.SetCallback(TopFormNodeName, new ConsoleTreeView.TreeViewDelegate(ShowDetectorTopForm));
					navigatorTree.SetCallback(TopFormNodeName + "|" + Resources.GetString("InteractiveDisplayName"), new ConsoleTreeView.TreeViewDelegate(ShowFLRSchematicForm));
				}
			}
			catch (Exception e)
			{
				TraceLog.WriteException(e);
			}
		}

		public TreeNode GetSubSystemNavigatorNode(String configuration)
        {
            try
            {
                String schematicName = Resources.GetString("InteractiveDisplayName");
                TreeNode schematicNode = new TreeNode(schematicName);
                schematicNode.Name = schematicName;
                // Add an array of child tree nodes.
                TreeNode[] childNodeArray = new TreeNode[] { schematicNode };

                // Add the root node.
                TreeNode rootNode = new TreeNode(TopFormNodeName, childNodeArray);

                // Node Names are re-read inside the same context used by RegisterCallbacks so they
                // match the callback keys, while the visible node text keeps the string read
                // outside it.
                using (new EnglishResourceContext())
                {
                    schematicNode.Name = Resources.GetString("InteractiveDisplayName");
                    rootNode.Name = TopFormNodeName;
                }

                return rootNode;
            }
            catch (Exception eBadNode)
            {
                TraceLog.WriteException(eBadNode);
            }

            return null;
        }
        
		public void LoadForms()
		{
			try
			{
				iParentForm = parentForm as IParentForm;

                // The schematic form takes the top form as an argument, so the top form is created
                // first; toolbar clicks on both forms are routed to the host's showSystem handler.
                lock (syncObject)
                {
                    if (flrTopForm == null)
                    {
                        flrTopForm = new W2475TopForm(iRemoteFLR);
                        flrTopForm.MdiParent = parentForm;
                        flrTopForm.Dock = DockStyle.Fill;
                        flrTopForm.toolBar.ToolButtonClick += showSystem;
                    }

                    if (flrSchematicForm == null)
                    {
                        flrSchematicForm = new FLRSchematicForm(iRemoteFLR, flrTopForm);
                        flrSchematicForm.MdiParent = parentForm;
                        flrSchematicForm.Dock = DockStyle.Fill;
                        flrSchematicForm.toolbar.ToolButtonClick += showSystem;
                    }
                }
			}
			catch (Exception e)
			{
				TraceLog.WriteException(e);
			}
		}

		public void ShowForm(String formName)
		{
			try
			{
				// Compared against the current node name, which depends on UseLongName, and the
				// schematic display name; any other name is ignored.
				if (formName == TopFormNodeName)
					ShowDetectorTopForm();
				else if (formName == Resources.GetString("InteractiveDisplayName"))
					ShowFLRSchematicForm();
			}
			catch (Exception e)
			{
				TraceLog.WriteException(e);
			}
		}

		public void UpdateSystemGui()
		{
            try
            {
                if (instrumentImage != null)
                {
                    // The image receives two LED states: the first is "Green" when online and
                    // "Off" otherwise, the second is the remote's LedState string passed through
                    // unchanged.
                    String onlineState = "Off";
                    if (iRemoteFLR.IsOnLine)
                        onlineState = "Green";

                    String[] states = new String[2];
                    states[0] = onlineState;
                    states[1] = iRemoteFLR.LedState;

                    instrumentImage.UpdateLedStates(states);
                }

                if (systemToolBar != null)
                {
                    // Checked first, so a lamp error disables the button and shows image 2 even
                    // when the instrument is offline; offline or exclusive disables it with image
                    // 1; otherwise it is enabled with image 1 when the lamp is on and image 0 when
                    // it is not.
                    if (iRemoteFLR.LampState == Resources.GetICSEnumeration("tLampState", "LampError_4"))
                    {
                        systemToolBar.EnableButton("FLR_SetLamp", false);
                        systemToolBar.SetButtonImage("FLR_SetLamp", 2);
                    }
                    else if (!iRemoteFLR.IsOnLine || iRemoteFLR.IsExclusive)
                    {
                        systemToolBar.EnableButton("FLR_SetLamp", false);
                        systemToolBar.SetButtonImage("FLR_SetLamp", 1);
                    }
                    else
                    {
                        if (iRemoteFLR.LampState == Resources.GetICSEnumeration("tLampState", "LampOn_3"))
                        {
                            systemToolBar.EnableButton("FLR_SetLamp", true);
                            systemToolBar.SetButtonImage("FLR_SetLamp", 1);
                        }
                        else
                        {
                            systemToolBar.EnableButton("FLR_SetLamp", true);
                            systemToolBar.SetButtonImage("FLR_SetLamp", 0);
                        }
                    }

                    // Auto-zero availability is set separately from the lamp logic, on every
                    // refresh.
                    systemToolBar.EnableButton("FLR_AutoZero", iRemoteFLR.IsAvailable);
                }
            }
            catch (Exception e)
            {
                TraceLog.WriteException(e);
            }
		}

        public bool XmlToText(String xmlIn, out String textOut)
        {
            // textOut keeps whatever the invoked method returned even when false is reported, and
            // is empty if any earlier step fails.
            textOut = String.Empty;
            
            try
            {
                // Determine the sub class name for this console from the Xml code.
                XmlDocument docIn = new XmlDocument();
                docIn.LoadXml(xmlIn);
                XmlNode root = docIn.DocumentElement;
                // The root element's name is mapped through the identity info to a class name; no
                // mapping means false with no exception.
                String subClassName = Identity.Info().GetXmlTypeEntityBySibling("RootElement", root.Name, "Class");
                if (String.IsNullOrEmpty(subClassName))
                    return false;

                string fullClassName = "Talrelor.ACQUITY." + subClassName;
                // The class is looked up only in this assembly under the Talrelor.ACQUITY
                // namespace, so a mapped class defined elsewhere comes back null and the resulting
                // exception is logged and false returned.
                Type t = Assembly.GetExecutingAssembly().GetType(fullClassName);

                // Call the correct XmlToText function.
                MethodInfo mi = t.GetMethod("XmlToText", new Type[] { typeof(String) });
                // Invoked with a null target, so only a static XmlToText(String) works; a missing
                // method or class makes mi or t null and the exception is logged.
                textOut = (String)mi.Invoke(null, new Object[] { xmlIn });

                // Success requires non-empty text that does not begin with '<', so output that
                // still starts like XML is reported as false.
                if (!String.IsNullOrEmpty(textOut) && textOut[0] != '<')
                    return true;
            }
            catch (Exception e)
            {
                TraceLog.WriteException(e);
            }

            return false;
        }
#endregion

//////
#region Local Methods
//////

		private void ShowDetectorTopForm()
        {
			// The wait cursor covers LoadForms, which builds both forms on first use.
			Cursor.Current = Cursors.WaitCursor;
			LoadForms();
			Cursor.Current = Cursors.Default;

			if (flrTopForm != null)
			{
				// Painting of the parent is frozen while the form is shown and raised, then
				// released before the caption is set.
				iParentForm.FreezePainting = true;
                flrTopForm.Show();
                flrTopForm.BringToFront();
				iParentForm.FreezePainting = false;

				iParentForm.SetFormCaption(TopFormNodeName);
			}
		}

		private void ShowFLRSchematicForm()
		{
			Cursor.Current = Cursors.WaitCursor;
			LoadForms();
			Cursor.Current = Cursors.Default;

			if (flrSchematicForm != null)
			{
				iParentForm.FreezePainting = true;
                flrSchematicForm.Show();
                flrSchematicForm.BringToFront();
				iParentForm.FreezePainting = false;

				iParentForm.SetFormCaption(TopFormNodeName + " " + Resources.GetString("InteractiveDisplayName"));
				// Only the schematic view asks the parent to resize for the schematic.
				iParentForm.SetSchematicSize();
			}
		}

		private void SetLamp_Click(object sender, System.EventArgs e)
		{
			String lampOn = Resources.GetICSEnumeration("tLampState", "LampOn_3");
			// Any state other than LampOn, including an error state, is treated as off, so
			// confirming sends a request to turn the lamp on.
			bool isLampOn = (iRemoteFLR.LampState == lampOn);
			String newLampState = isLampOn ? Resources.GetString("LampControl_SetLampOff") : Resources.GetString("LampControl_SetLampOn");
			
			String msg = String.Format(Resources.GetString("LampControl_SetLampCaption"), newLampState);
            if (AcquityMessageBox.Show(msg,
                Resources.GetString("LampControl_SetLampPrompt"),
                MessageBoxButtons.YesNo,
                AcquityMessageBox.MessageType.Information, null,
                Identity.Info().HelpKeyword("console_main_page")) == DialogResult.Yes)
				iRemoteFLR.SetLamp(!isLampOn);
		}

		private void AutoZero_Click(object sender, System.EventArgs e)
		{
			// Sent straight to the instrument with no confirmation prompt.
			iRemoteFLR.AutoZero();
		}

//////
#endregion Local Methods
//////

        public string ConsoleArguments
        {
            get { return consoleArgs; }
            set { consoleArgs = value;}
        }

        public UserControl CharacterizeControl
        {
            get { return null; }
        }

        public UserControl EquilControl
        {
            get 
            {
                // One control is created on first read and then shared by every startup member
                // that applies or retrieves parameters.
                if (flrEquilControl == null) flrEquilControl = new FLREquilControl();
                return flrEquilControl; 
            }
        }

        public void LoadSettings()
        {
        }

        public String Get(string parameter)
        {
            return null;
        }

        public UserControl PrimeControl
        {
            get { return null; }
        }

        public Talrelor.ACQUITY.MessageLog Log
        {
            get
            {
                return log;
            }
            set
            {
                log = value;
            }
        }

        public void Set(string parameter, string value)
        {
        }

        public void UpdateData(bool readFromForms)
        {
        }

        public bool Validate(out string msg)
        {
            msg = "";
            return true;
        }

        public System.Xml.XmlDocument doc
        {
            // Each read returns a new empty document.
            get { return new System.Xml.XmlDocument(); }
        }

        #region IStartupFormManager Members

        public bool AdvanceStartup()
        {
            return true;
        }

        public void DefaultNanoSettings()
        {
            // Requires Log to have been set and RestoreSettings to have created the settings; the
            // defaults are then pushed into the equilibration control.
            log.Post(this, "Setting nano defaults");
            
            flrStartupSettings.SetNanoDefaults();
            ((FLREquilControl)EquilControl).Apply(flrStartupSettings.parameters);
        }

        public void DefaultSettings()
        {
            log.Post(this, "Setting defaults");

            flrStartupSettings.SetDefaults();
            ((FLREquilControl)EquilControl).Apply(flrStartupSettings.parameters);
        }

        public void InterruptStartup()
        {
            // Resets the instrument, then returns state and stage to their initial values through
            // the StartupStage setter.
            iRemoteFLR.ResetInstrument();
            startupState = StState.UNSUPPORTED;
            StartupStage = (int)Stage.Null;
        }

        public bool LogResult(string functionName, string instrumentName, string context)
        {
            return true;
        }

        public void RestoreSettings()
        {
            // Created once per manager with the instrument id and reused on later calls; each call
            // reloads the saved values and applies them to the control.
            if (flrStartupSettings == null)
                flrStartupSettings = new FLRStartupSettings(instrumentId);
            flrStartupSettings.Restore();

            if (EquilControl != null)
                ((FLREquilControl)EquilControl).Apply(flrStartupSettings.parameters);
        }

        /// <summary>
        /// Its only instrument action is setting the lamp from the stored lampOn parameter, skipped
        /// when there is no remote; it always reports true.
        /// </summary>
        public bool RunStartup()
        {
            log.Post(this, "RunStartup() begins");

            if (iRemoteFLR != null)
            {
                iRemoteFLR.SetLamp(flrStartupSettings.parameters.lampOn);
            }

            return true;
        }

        /// <summary>
        /// Serialises and loads the shared settings object, so it needs RestoreSettings to have run
        /// first.
        /// </summary>
        public string Settings
        {
            get
            {
                return flrStartupSettings.ToString();
            }
            set
            {
                flrStartupSettings.Set(value);
            }
        }

        public int StartupStage
        {
            get
            {
                return (int)startupStage;
            }
            set
            {
                // The int is cast straight to the private enum; C# does not check that the value
                // is one of the defined members.
                startupStage = (Stage)value;
            }
        }

        public StState StartupState
        {
            get
            {
                return startupState;
            }
        }

        public void StoreSettings()
        {
            ((FLREquilControl)EquilControl).Retrieve(flrStartupSettings.parameters);
            flrStartupSettings.Store();
        }

        #endregion

        // Returns a panel of the given size with the control panel embedded in it.
        public Panel ControlPanelViewPort(int height, int width)
        {
            Panel panelView = new Panel();
            panelView.Height = height;
            panelView.Width = width;
            UserControl controlPanel = this.ControlPanel;
            // The negative offsets place the panel's top-left corner just outside the viewport's
            // visible area.
            controlPanel.Left = -3; controlPanel.Top = -2;
            panelView.Controls.Add(controlPanel);
            return panelView;
        }

        public IParameterControl FlowControl
        {
            get { return null; }
        }

        /// <summary>
        /// Stage values are exposed to callers only as ints through StartupStage.
        /// </summary>
        private enum Stage
        {
            Null = 0,
            SettingMethod = 1,
        }

        /// <summary>
        /// Static, so it exists before any instance's instrumentId initializer reads its Family.
        /// </summary>
        private static IdentityInfo identityInfo = Identity.Info();

        public bool ShowInConsole
        {
            get
            {
                // True only when Initialize obtained an IRemoteFLR; assignments are ignored.
                return iRemoteFLR != null;
            }
            set 
            {
            }
        }

    }
}

/*
 * Base form for running one instrument diagnostic test and tracking its progress. A derived form
 * hands over its own controls through the public properties (start/stop button, close button,
 * counter, state label, bottom panel, results button) and overrides the virtual hooks that start,
 * abort, fetch and show results. The constructor starts a RealtimeThread: its RealTimeThreadEvent
 * fetches a queue from GetStatusAndData, and DisplayStatusDataEvent parses the first queue entry
 * as status XML. That status drives the buttons, counter and label, and it triggers collecting,
 * displaying and logging results once the instrument returns to idle after this test. A one-second
 * timer keeps the start/stop button disabled for a few ticks after each start or stop.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Text;
using System.Collections;
using Talrelor.Controls;
using System.Runtime.InteropServices;



namespace Talrelor.ACQUITY
{
	/// <summary>
	/// Base dialog for running diagnostic tests.
	/// </summary>
	[ComVisible(false)]
	public class FlrDiagDialogBaseClass : System.Windows.Forms.Form, System.ComponentModel.ISupportInitialize
	{
		/// <summary>
		/// Counter maximum used when the status reports no positive total run time; the code treats
		/// it as minutes.
		/// </summary>
		const double BASERUNTIME = 3.0;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer timer1;

		/// <summary>
		/// Set once the first status has been handled, so the initial button setup and FirstStatus
		/// run only once per dialog.
		/// </summary>
		private bool firstStatusRec = false;
		/// <summary>
		/// Limits the reset message and InstrumentAbort call to one attempt while an error is seen
		/// before the first idle status.
		/// </summary>
		private bool firstAbortAtt = false;
		/// <summary>
		/// Set by a stop click so the idle/error cleanup runs even if no running status for this
		/// test was ever seen; cleared after that cleanup.
		/// </summary>
		private bool aborted = false;
		/// <summary>
		/// Latched true when a status shows this dialog's function running; cleared by the cleanup
		/// when the instrument reaches idle or error.
		/// </summary>
		private bool currentlyRunningThisTest = false;
		
		/// <summary>
		/// Collapsed height is captured on first activation; the expanded height is computed on
		/// each toggle.
		/// </summary>
		protected int heightHideResults				= 0;
		protected int heightShowResults				= 0;
		protected bool bShowResults					= false;
		protected string START						= Resources.GetString("DiagBase_Start");  //"Start";
		private string STOP							= Resources.GetString("DiagBase_Stop");   //"Stop";

		/// <summary>
		/// Timer ticks left before the start/stop button is re-enabled; -1 when no countdown has
		/// been started.
		/// </summary>
		private int countDown						= -1;

		RealtimeThread realtimeThread;
		private string functionName;
		private string functionNameToLog;
		private string instrName;
		private bool testIsAbortable;
		private bool stateIsIdle;
		private bool stateIsRunning;
		private bool stateIsError;

		private CounterControl runtimeCounter		 = null;
		private System.Windows.Forms.Button startStopButton = null;
		private System.Windows.Forms.Button closeButton = null;
		private ConsoleLabel functionState			= null;
		private System.Windows.Forms.Control bottomControl = null;
		private System.Windows.Forms.Button _resultsButton = null;

		public FlrDiagDialogBaseClass()
		{
			// Initialization failures are only logged, so the form is still constructed, possibly
			// without a running status thread.
			try
			{
				testIsAbortable = true;
				CommonInitialization();
			}
			catch (Exception ex)
			{
				TraceLog.WriteException(ex);
			}
		}

		public FlrDiagDialogBaseClass(bool abortable)
		{
			try
			{
				testIsAbortable = abortable;
				CommonInitialization();
			}
			catch (Exception ex)
			{
				TraceLog.WriteException(ex);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FlrDiagDialogBaseClass));
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// timer1
			// 
			this.timer1.Enabled = false;
			this.timer1.Interval = 1000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// FlrDiagDialogBaseClass
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.Color.FromArgb(213, 223, 238);
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CausesValidation = false;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.ControlBox = false;
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "FlrDiagDialogBaseClass";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Activated += new System.EventHandler(this.FlrDiagDialogBaseClass_Activated);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void realtimeThread_RealTimeThreadEvent(out object statusObject)
		{
			statusObject = null;

			// With no remote connection a null status is returned, and the display handler ignores
			// it.
			if (Globals.s_IRemote != null)
			{
				statusObject = GetStatusAndData();
			}
		}

		private void realtimeThread_DisplayStatusDataEvent(object oStatusAndData)
		{
			try
			{
				if (oStatusAndData != null)
				{
					// Entry one must be status XML; any further entries are left for
					// AdditionalUpdateWithResidualQueue. The default GetStatusAndData enqueues
					// only an empty string, which LoadXml rejects, so a derived form must override
					// it.
					Queue qStatusAndData = (Queue)oStatusAndData;
					string statusString = (string)qStatusAndData.Dequeue();

					XmlDocument statusDoc = new XmlDocument();
					statusDoc.LoadXml(statusString);

					XmlNode asRoot = statusDoc.DocumentElement;

					// States are matched against the text returned by Resources.GetICSEnumeration,
					// so the status must carry those exact strings.
					stateIsIdle = (asRoot["State"].InnerText == Resources.GetICSEnumeration("tSystemState", "SystemStateIdle_1"));
					stateIsRunning = (asRoot["State"].InnerText == Resources.GetICSEnumeration("tSystemState", "SystemStateRunning_4"));
					stateIsError = (asRoot["State"].InnerText == Resources.GetICSEnumeration("tSystemState", "SystemStateError_5"));
					bool functionIsCurrent = (asRoot["Function"].InnerText == functionName);

					if (functionIsCurrent && stateIsRunning)
					{
						currentlyRunningThisTest = true;
					}

					// Abortable tests keep the controls disabled until an idle status arrives. An
					// early error instead shows the reset message once and asks the instrument to
					// abort.
					if (testIsAbortable)
					{
						if (firstStatusRec == false && stateIsIdle)
						{
							firstStatusRec = true;
							ClearResults();
							if (startStopButton != null)
								startStopButton.Enabled = true;
							if (closeButton != null)
								closeButton.Enabled = true;

							if (runtimeCounter != null)
								runtimeCounter.Unbounded = true;
							FirstStatus(asRoot);
						}
						else if (firstStatusRec == false && firstAbortAtt == false && stateIsError)
						{
							firstAbortAtt = true;
							string message = Resources.GetString("DiagBase_ResetErrorMessage");
							AcquityMessageBox.Show(1,  message, Resources.GetString("DiagBase_ResettingCaption"), MessageBoxButtons.OK, AcquityMessageBox.MessageType.Warning);
							InstrumentAbort();
						}
					}
					else
					{
						// Non-abortable tests set up on the first status of any state. Only idle
						// enables starting; otherwise Close stays usable, and the counter is
						// bounded if this test is already running.
						if (firstStatusRec == false)
						{
							firstStatusRec = true;
							ClearResults();
							if (stateIsIdle)
							{
								if (startStopButton != null)
									startStopButton.Enabled = true;
								if (closeButton != null)
									closeButton.Enabled = true;

								if (runtimeCounter != null)
									runtimeCounter.Unbounded = true;
							}
							else
							{
								if (currentlyRunningThisTest)
								{
									if (runtimeCounter != null)
										runtimeCounter.Unbounded = false;
									if (startStopButton != null)
										startStopButton.Enabled = false;
									if (closeButton != null)
										closeButton.Enabled = true;
								}
								else
								{
									if (startStopButton != null)
										startStopButton.Enabled = false;
									if (closeButton != null)
										closeButton.Enabled = true;
								}
							}
							FirstStatus(asRoot);
						}
					}

					AdditionalStatusUpdateRunningOrNot(asRoot);

					if (qStatusAndData.Count > 0)
					{
						AdditionalUpdateWithResidualQueue(qStatusAndData);
					}

					// Completion cleanup runs once per run, when idle or error follows a run of
					// this test or an abort. Results are fetched only on a normal idle finish
					// without abort.
					if ((stateIsIdle == true) || (stateIsError == true))
					{
						if ((currentlyRunningThisTest == true) || (aborted == true))
						{
							currentlyRunningThisTest = false;
							if (functionState != null)
								functionState.Text = "";
							if (startStopButton != null)
							{
								startStopButton.Text = START;
								startStopButton.Enabled = true;
							}
							if (closeButton != null)
								closeButton.Enabled = true;

							OnDiagStopped();

							if ((stateIsError == false) && (aborted == false))
							{
								string resultString = "";
								bool isXml;
								GetResults(out resultString, out isXml);
								// Null or empty results skip display, logging and
								// OnDiagResultsAvailable.
								if ((resultString != null) && (resultString != ""))
								{
									if (isXml == true)
									{
										XmlDocument resultDoc = new XmlDocument();
										resultDoc.LoadXml(resultString);
										XmlNode resultsRoot = resultDoc.DocumentElement;
										DisplayResults(resultsRoot);
									}
									// Non-XML results are not displayed but still go to logging.
									// The default GetResultsToLog passes the results through
									// unchanged.
									string logResults = String.Empty;
									GetResultsToLog(resultString, out logResults);
									if(logResults != String.Empty)
									{
										LogWriter diagnosticLog = new LogWriter(Globals.s_IRemote.RemoteSystem.GetContext());
										diagnosticLog.Diagnostic(functionNameToLog, instrName, logResults);
									}

									OnDiagResultsAvailable();
								}
							}
							// The abort is finished, so later statuses do not run this cleanup again.
							aborted = false;
						}
					}

					if (currentlyRunningThisTest && functionIsCurrent)
					{
						if (runtimeCounter != null)
						{
							// Invariant culture is used so the decimal point in the status XML
							// parses the same under any locale.
							double runTime = Convert.ToDouble(asRoot["RunTime"].InnerText, System.Globalization.NumberFormatInfo.InvariantInfo);
							double totalTime = Convert.ToDouble(asRoot["TotalRunTime"].InnerText, System.Globalization.NumberFormatInfo.InvariantInfo);
							runtimeCounter.Unbounded = (totalTime <= 0.0);

							if (runtimeCounter.Unbounded)
								totalTime = BASERUNTIME;		// Default total time is 3 minutes for unbounded
						
							// Stretches the maximum by 30% until runTime is at most 95% of it, for
							// at most 50 steps. For example, runTime 2.9 against 3.0 exceeds 2.85,
							// so the maximum becomes 3.9, and 2.9 is not above 3.705, so the loop
							// stops.
							int i = 0;
							while ((runTime > 0.95 * totalTime) && (i < 50))
							{
								totalTime = totalTime * 1.3;
								i++;
							}

							// A negative run time shows as zero.
							runtimeCounter.Value = runTime < 0 ? 0 : runTime;

							runtimeCounter.Maximum = totalTime;
						}

						if ((functionState != null))
						{	
							XmlNode ledAlarm = asRoot["LedAlarm"];
							// With no alarm type, the label shows the function text or a generic
							// error. Otherwise the alarm type is shown through TruncatedText.
							if(ledAlarm["Type"].InnerText == string.Empty)
							{
								if (stateIsError)
								{
									functionState.ConsoleFontStyle = FontStyleType.IdleShort;
									functionState.Text = Resources.GetString("Error_FLRError");
								}
								else
								{
									functionState.ConsoleFontStyle = FontStyleType.ConsoleShort;
									functionState.Text = asRoot["FunctionTextID"].InnerText;
								}
							}
							else
							{
								functionState.ConsoleFontStyle = FontStyleType.IdleShort;
								functionState.TruncatedText = ledAlarm["Type"].InnerText;
							}
						}

						AdditionalStatusUpdateRunning(asRoot);
					}
					else
					{
						// When this test is not running, an error still shows the alarm or a
						// generic error. Any other state clears the label and zeroes the counter.
						if (stateIsError)
						{
							if (functionState != null)
							{
								functionState.ConsoleFontStyle = FontStyleType.IdleShort;
								XmlNode ledAlarm = asRoot["LedAlarm"];
								if(ledAlarm["Type"].InnerText == string.Empty)
									functionState.Text = Resources.GetString("Error_FLRError");
								else
									functionState.Text = ledAlarm["Type"].InnerText;
							}
						}
						else
						{
							if (functionState != null)
							{
								functionState.ConsoleFontStyle = FontStyleType.ConsoleShort;
								functionState.Text = "";
							}
							if (runtimeCounter != null)
								runtimeCounter.Value = 0.0;
						}
					}
				}
			}
			catch (Exception ex)
			{
				TraceLog.WriteException(ex);
			}
		}

		#region EventHandler
		private void closeButton_Click(object sender, System.EventArgs e)
		{
			// Updates are stopped before closing so no further statuses reach the closing form.
			realtimeThread.EnableUpdates = false;
			Close();
		}

		#region public properties
		public CounterControl RuntimeCounter
		{
			get{return runtimeCounter;}
			set{runtimeCounter = value;}
		}

		public System.Windows.Forms.Control BottomControl
		{
			get{return bottomControl;}
			set
			{
				bottomControl = value;
				// Only a Panel gets the maintenance-tab background; other controls keep their own.
				if (bottomControl is Panel)
					ConsoleStyles.ChangeBackground(bottomControl, BackgroundStyleType.MaintenanceTabs);
			}
		}

		private void startStopButton_Click(object sender, System.EventArgs e)
		{
			// The button caption chooses between start and stop, so the START and STOP resource
			// texts must differ.
			if (startStopButton.Text == START)
			{
				// Starting depends on the last status having been idle; otherwise the busy message
				// is shown and nothing changes.
				if (stateIsIdle == true)
				{
					ClearResults();
					// If Start fails, the results are already cleared but buttons and counter stay
					// as they were.
					if (Start() == false)
						return;

					// An abortable test turns the button into Stop but disables it for the
					// six-tick countdown and locks Close. A non-abortable test just disables Start
					// until the completion cleanup re-enables it.
					if (testIsAbortable)
					{
						startStopButton.Text = STOP;
						startStopButton.Enabled = false;
						closeButton.Enabled = false;
						countDown = 6;
						timer1.Enabled = true;
					}
					else
					{
						startStopButton.Enabled = false;
					}
					if (runtimeCounter != null)
					{
						runtimeCounter.Unbounded = true;
						runtimeCounter.Value = 0.0;
					}
					OnDiagStarted();
					if (functionState != null)
						functionState.Text = "";
					aborted = false;
				}
				else
				{
					AcquityMessageBox.Show(1,  Resources.GetString("DiagBase_InstrumentBusyMessage"), Resources.GetString("ErrorCaption"), MessageBoxButtons.OK, AcquityMessageBox.MessageType.Error);
				}
			}
			else
			{
				// Stopping marks the run aborted, resets the caption to Start and disables it for
				// six ticks; the next idle or error status runs the cleanup.
				aborted = true;
				InstrumentAbort();
				startStopButton.Text = START;
				startStopButton.Enabled = false;
				closeButton.Enabled = true;
				countDown = 6;
				timer1.Enabled = true;
			}
		}

		public System.Windows.Forms.Button StartStopButton
		{
			get{return startStopButton;}
			set
			{
				// The new button stays disabled until the first usable status enables it. Each
				// assignment subscribes the click handler again, so assign it once.
				startStopButton = value;
				startStopButton.Enabled = false;
				startStopButton.Click += new System.EventHandler(this.startStopButton_Click);
			}
		}

		public System.Windows.Forms.Button CloseButton
		{
			get{return closeButton;}
			set
			{
				closeButton = value;
				closeButton.Enabled = true;
				closeButton.Click += new System.EventHandler(this.closeButton_Click);
			}
		}

		public ConsoleLabel FunctionStateLabel
		{
			get{return functionState;}
			set{functionState = value;}
		}
		#endregion public properties
		#endregion EventHandler

		#region Method
		/// <summary>
		/// The handlers are attached before EnableUpdates is set on the RealtimeThread built for
		/// this form.
		/// </summary>
		private void CommonInitialization()
		{
			try
			{
				InitializeComponent();
				functionName = "";
				functionNameToLog = "";
				instrName = "";
				stateIsIdle = false;
				stateIsRunning = false;
				stateIsError = false;

				realtimeThread = new RealtimeThread(this);
				realtimeThread.DisplayStatusDataEvent += new RealtimeThread.DisplayStatusDataHandler(realtimeThread_DisplayStatusDataEvent);
				realtimeThread.RealTimeThreadEvent += new RealtimeThread.RealTimeThreadHandler(realtimeThread_RealTimeThreadEvent);
				realtimeThread.EnableUpdates = true;
			}
			catch (Exception ex)
			{
				TraceLog.WriteException(ex);
			}
		}

		protected string InstrIdentifier
		{
			get{ return instrName;}
			set{ instrName = value;}
		}

		protected string FunctionNameToLog
		{
			get{ return functionNameToLog;}
			set{ functionNameToLog = value;}
		}

		protected string FunctionName
		{
			get{ return functionName;}
			set{ functionName = value;}
		}
		#endregion Method
		
		#region Virtual Method
				/// <summary>
				/// The base version refuses to start, so a usable dialog must override Start.
				/// </summary>
				protected virtual bool Start()
		{
			return false;
		}

		protected virtual void OnDiagStarted()
		{
		}

		protected virtual void OnDiagStopped()
		{
		}
		protected virtual void OnDiagResultsAvailable()
		{
		}

		protected virtual void ClearResults()
		{
		}

		protected virtual void InstrumentAbort()
		{
		}

		protected virtual void GetResults(out string resultsXml, out bool xmlResults)
		{
			resultsXml = "";
			xmlResults = false;
		}

		protected virtual void GetResultsToLog(string resultsXml, out string logXml)
		{
			logXml = resultsXml;
		}

		protected virtual void DisplayResults(XmlNode resultsRoot)
		{
           
		}

		protected virtual void FirstStatus(XmlNode asRoot)
		{
		}

		/// <summary>
		/// Each entry after the first is handed to AdditionalUpdateWithResidualQueue.
		/// </summary>
		protected virtual Queue GetStatusAndData()
		{
			Queue qStatusAndData = new Queue();
			qStatusAndData.Enqueue("");

			return qStatusAndData;
		}

		protected virtual void AdditionalStatusUpdateRunning(XmlNode asRoot)
		{
		}

		protected virtual void AdditionalStatusUpdateRunningOrNot(XmlNode asRoot)
		{
		}

		protected virtual void AdditionalUpdateWithResidualQueue(Queue queue)
		{
		}
		#endregion Virtual Method
		
		#region Inner Method
		protected string GetPrintHeader()
		{
			StringBuilder header = new StringBuilder();
			string user = Globals.User;
			string system = Globals.systemStyle.Name;
			string instr = InstrIdentifier;
						

			// Each of user, system and instrument is added only when non-empty, using a resource
			// format string with one placeholder.
			if (user.Length > 0)
			{
				header.AppendFormat(Resources.GetString("DiagBase_User"),user);
			}
			if (system.Length > 0)
			{
				header.AppendFormat(Resources.GetString("DiagBase_System"),system);
			}
			if (instr.Length > 0)
			{
                                header.AppendFormat(Resources.GetString("DiagBase_Instrument"), instr);
			}
			header.Append("\r\n");
			return header.ToString();

		}

		protected virtual void Print(string body)
		{
			Print(FunctionNameToLog, body);
		}
		
		/// <summary>
		/// Printing happens only when the print dialog returns OK, using the printer settings
		/// chosen there.
		/// </summary>
		protected virtual void Print(string title, string body)
		{
			string header = GetPrintHeader();
			AcquityPrintDocument aPD = new AcquityPrintDocument(title, header);

			aPD.AddText(body);
					
			PrintDialog printDialog = new PrintDialog();
			printDialog.Document = aPD;
			DialogResult printDialogResult = printDialog.ShowDialog();
			
			//if the DialogResult = OK then attempt to print else dont print.
			if(printDialogResult == DialogResult.OK)
			{
				aPD.PrinterSettings = printDialog.PrinterSettings;
				aPD.Print();
			}
		}

		#endregion Inner Method

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// The timer interval is 1000 ms. Starting from 6, the button is enabled on the sixth
			// tick, about six seconds after start or stop.
			--countDown;
			if (countDown <= 0)
			{
				timer1.Enabled = false;
				startStopButton.Enabled = true;
			}
		}

		private void FlrDiagDialogBaseClass_Activated(object sender, System.EventArgs e)
		{
			if (closeButton != null)
			{
				// Makes the close button respond to Esc and lets it close without validating.
				CancelButton = closeButton;
				closeButton.CausesValidation = false;
			}

			// Only the first activation records the collapsed height, before any results toggle
			// changes it.
			if (heightHideResults == 0)
				heightHideResults = Size.Height;
		}

		protected void resultsButton_Click(object sender, System.EventArgs e)
		{
			bShowResults = !bShowResults;

			if (bShowResults)
			{
				// Expanded height reaches the bottom of BottomControl plus the caption height, so
				// BottomControl must be set before the first toggle.
				heightShowResults = bottomControl.Top + bottomControl.Size.Height + SystemInformation.CaptionHeight;
				this.Height = heightShowResults; 
				ResultsButton.Text = Resources.GetString("CollapseResults");
			}
			else
			{
				this.Height = heightHideResults; 
				ResultsButton.Text = Resources.GetString("ExpandResults");
			}
		}

		public System.Windows.Forms.Button ResultsButton
		{
			get{ return  _resultsButton;}
			set
			{
				_resultsButton = value;
				_resultsButton.Click += new System.EventHandler(this.resultsButton_Click);
			}
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
			// The restyle is skipped when running inside the devenv process, where the form is
			// hosted by the designer.
			if (System.Diagnostics.Process.GetCurrentProcess().ProcessName != "devenv")
				ConsoleStyles.ChangeBackground(this, BackgroundStyleType.Technical);
		}
	}
}

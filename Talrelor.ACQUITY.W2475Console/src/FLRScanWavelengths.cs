/*
 * Runs a zero scan or a sample scan on a fluorescence detector through an IRemoteFLR object, plots
 * the streamed wavelength/value pairs, lists up to four peaks from the results XML and prints a
 * report. The class overrides hooks of FlrDiagDialogBaseClass. Start reads and checks the input
 * boxes, picks the function, adds a plot trace and calls the remote. GetStatusAndData and
 * AdditionalUpdateWithResidualQueue carry scan data into the plot. GetResults and DisplayResults
 * fill the peak list. The two grating dropdowns are kept on opposite indices, and AdjustScanRange
 * re-derives the allowed start/end range from the fixed wavelength each time the gratings change
 * or the fixed wavelength loses focus.
 */
namespace Talrelor.ACQUITY
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Printing;
	using System.Globalization;
	using System.Text;
	using System.Windows.Forms;
	using System.Runtime.InteropServices;
	using System.Xml;

	using Talrelor.ACQUITY.Remote;

	[ComVisible (false)]
	public class FLRScanWavelengths : FlrDiagDialogBaseClass
	{

	#region Fields

		/// <summary>
		/// Set by Start to ZEROSCAN or SAMPLESCAN. GetResults compares it by value, so while it is
		/// still null (no Start yet) GetResults yields an empty string.
		/// </summary>
		string currentFunctionName = null;
		/// <summary>
		/// OuterXml of the last results root shown by DisplayResults; printButton_Click parses it
		/// again to build the peak text of the report.
		/// </summary>
		string xmlResult = null;
		
		private Panel	panel1;
		private Splitter	splitter1;
		private ConsoleLabel	functionState;
		private ConsolePanel	consolePanel1;
		private ConsoleLabel	consoleLabel8;
		private ConsoleLabel	consoleLabel7;
		private ConsoleTextBox	scanRate;
		private ConsoleLabel	consoleLabel6;
		private ConsoleTextBox	endWavelen;
		private ConsoleTextBox	startWavelen;
		private ConsoleLabel	consoleLabel4;
		private ConsoleLabel	consoleLabel3;
		private ConsoleLabel	consoleLabel2;
		private ConsoleRadioButton	zeroScanRadio;
		private ConsoleRadioButton	sampleScanRadio;
		private ConsoleLabel	consoleLabel10;
		private ConsoleButton	resultsButton;
		private ConsoleButton	closeButton;
		private ConsoleButton	startScanButton;
		private Talrelor.Controls.CounterControl	runtimeCounter;
		private ConsoleLabel	label15;
		private Panel	resultsPanel;
		private ScanPlot	scanWavelengthsPlot;
		private ConsoleLabel	consoleLabel5;
		private ConsoleLabel	consoleLabel1;
		private ConsoleListView	peakList;
		private ConsoleButton	printButton;
		private System.Windows.Forms.ColumnHeader	columnHeader1;
		private System.Windows.Forms.ColumnHeader	columnHeader2;
		private ConsoleLabel	consoleLabel11;
		private ConsoleLabel	consoleLabel9;
		private ConsoleDropdown	stationaryGratingDropdown;
		private ConsoleDropdown	scanGratingDropdown;
		private ConsoleLabel	consoleLabel13;
		private ConsoleTextBox	fixedWavelen;
		private ConsoleLabel	consoleLabel12;
		private ConsoleDropdown	dataUnitsDropdown;
		private ConsoleLabel	consoleLabel15;
		private ConsoleTextBox	gain;
		private ConsoleLabel	consoleLabel14;
		/// <summary>
		/// Resource lookups used as the function name, the logged function name and the plot
		/// trace's function label.
		/// </summary>
		private string ZEROSCAN = Resources.GetICSEnumeration("tFunction", "Fid_LcZeroScan_1005");
		private string SAMPLESCAN = Resources.GetICSEnumeration("tFunction", "Fid_LcSampleScan_1006");
		/// <summary>
		/// Key of the single plot trace, shared by ClearResults, Start (AddGrob) and
		/// AdditionalUpdateWithResidualQueue.
		/// </summary>
		private string SCANGROB = "ScanGrob";
	
		/// <summary>
		/// Designer width captured in the constructor; resultsButton_Click1 uses it as both minimum
		/// and maximum width, so the width never changes when results are expanded or collapsed.
		/// </summary>
		private int widthHideResults = 0;

		/// <summary>
		/// Written only when a zero scan starts; -1 means no zero scan has been started from this
		/// dialog.
		/// </summary>
		private float lastStartNm = -1;
		private float lastEndNm = -1;
		private float lastScanRate = -1;

		/// <summary>
		/// If this dialog is opened via an alternate means, for example, from the  PUMPS-1/SVC screen, rather 
		/// than from the menu, you must hook in to the IRemoteFLR interface.  This interface is used to perform all of the
		/// instrument control and updates.
		/// </summary>
		private Talrelor.ACQUITY.Remote.IRemoteFLR iRemoteFLR = null;

		/// <summary>
		/// Built once in the constructor and handed to F1HelpFilter whenever the form is activated.
		/// </summary>
		private string parentHelpFile = null;
		private string helpFile = null;
		private string helpKeyword = null; 

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
	
	#endregion

	#region Construction and Destruction

		/// <summary>
		/// Builds only the controls; iRemoteFLR, the size limits, the base-class control bindings
		/// and the help IDs all stay unset.
		/// </summary>
		public FLRScanWavelengths()
		{
			//
			// This ctor is retained for Designer compatibility.  It should not be used.
			//
			try
			{
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();
			}
			catch(Exception exc)
			{
				TraceLog.WriteException(exc);
			}
		}


		/// <summary>
		/// Any exception here is logged and swallowed, so the form can still be shown in a partly
		/// initialized state.
		/// </summary>
		public FLRScanWavelengths(Talrelor.ACQUITY.Remote.IRemoteFLR iRemote)
		{
			try
			{
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();

				// Prevent the results area to be a form of unreasonable size
				widthHideResults = Size.Width;
				// Min and max set to the same size lock the collapsed form; resultsButton_Click1
				// lifts the maximum when results are expanded.
				this.MinimumSize = new Size(this.Width,this.Height);
				this.MaximumSize = new Size(this.Width,this.Height);
				
				// Save the reference to the IRemote interface object
				iRemoteFLR = iRemote;

				// Set the colors of this form correctly
				ConsoleStyles.ChangeBackground(this, BackgroundStyleType.Default);
				ConsoleStyles.ChangeBackground(runtimeCounter, BackgroundStyleType.Default);
				ConsoleStyles.ChangeBackground(resultsPanel, BackgroundStyleType.StatusPanel);
		
				// Initialize the form to its starting state
				startScanButton.Text = START;
				// Hands the controls to the base class, which uses them to drive start/stop,
				// closing, state text, elapsed time and the results area.
				StartStopButton = startScanButton;
				CloseButton = closeButton;
				FunctionStateLabel = functionState;
				RuntimeCounter = runtimeCounter;
				BottomControl = resultsPanel;

				// Set the name of the instrument that this is talking to
				if (iRemoteFLR != null)
					InstrIdentifier = iRemoteFLR.Name;

				// Initialize the dropdowns to the default indices
				scanGratingDropdown.SelectedIndex = 0;
				// dataUnitsDropdown's change event is wired to the stationary grating handler, so
				// this also re-applies the grating pairing and AdjustScanRange.
				dataUnitsDropdown.SelectedIndex = 0;


				// Initialize the plot to its starting state
				scanWavelengthsPlot.InitializePlot();
				// Overrides the blue set in InitializeComponent.
				scanWavelengthsPlot.PenDataLine1 = Color.Black;

				IdentityInfo idinfo = Identity.Info();
				parentHelpFile = idinfo.HelpFile + ".chm";
				// The trailing "::" lets the keyword be appended to the compiled help file path as
				// a topic reference.
				helpFile       = idinfo.HelpSubFile + ".chm" + "::";
				helpKeyword    = idinfo.HelpKeyword("console_scan_wavelengths");
				
			}
			catch(Exception exc)
			{
				TraceLog.WriteException(exc);
			}
		}

		private string filename; 
		private string keyword; 

		private void FLRScanWavelengths_Activated(object sender, System.EventArgs e)
		{
			// Saves the help ID that was active before this form took over, so Deactivate can put
			// it back.
			F1HelpFilter.GetHelpID(ref filename, ref keyword); 
			F1HelpFilter.SetHelpID(this, helpFile, helpKeyword, parentHelpFile);
		}

		private void FLRScanWavelengths_Deactivate(object sender, System.EventArgs e)
		{
			F1HelpFilter.SetPreviousHelpID(filename, keyword);
		}

	#endregion

	#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FLRScanWavelengths));
			this.panel1 = new Panel();
			this.resultsButton = new ConsoleButton();
			this.closeButton = new ConsoleButton();
			this.startScanButton = new ConsoleButton();
			this.runtimeCounter = new Talrelor.Controls.CounterControl();
			this.label15 = new ConsoleLabel();
			this.consolePanel1 = new ConsolePanel();
			this.dataUnitsDropdown = new ConsoleDropdown();
			this.stationaryGratingDropdown = new ConsoleDropdown();
			this.scanGratingDropdown = new ConsoleDropdown();
			this.consoleLabel15 = new ConsoleLabel();
			this.consoleLabel11 = new ConsoleLabel();
			this.consoleLabel9 = new ConsoleLabel();
			this.consoleLabel13 = new ConsoleLabel();
			this.consoleLabel8 = new ConsoleLabel();
			this.consoleLabel7 = new ConsoleLabel();
			this.scanRate = new ConsoleTextBox();
			this.consoleLabel6 = new ConsoleLabel();
			this.gain = new ConsoleTextBox();
			this.endWavelen = new ConsoleTextBox();
			this.fixedWavelen = new ConsoleTextBox();
			this.startWavelen = new ConsoleTextBox();
			this.consoleLabel4 = new ConsoleLabel();
			this.consoleLabel14 = new ConsoleLabel();
			this.consoleLabel3 = new ConsoleLabel();
			this.consoleLabel12 = new ConsoleLabel();
			this.consoleLabel2 = new ConsoleLabel();
			this.zeroScanRadio = new ConsoleRadioButton();
			this.sampleScanRadio = new ConsoleRadioButton();
			this.consoleLabel10 = new ConsoleLabel();
			this.functionState = new ConsoleLabel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.resultsPanel = new Panel();
			this.consoleLabel5 = new ConsoleLabel();
			this.consoleLabel1 = new ConsoleLabel();
			this.peakList = new ConsoleListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.printButton = new ConsoleButton();
			this.scanWavelengthsPlot = new ScanPlot();
			this.panel1.SuspendLayout();
			((ISupportInitialize)(this.resultsButton)).BeginInit();
			((ISupportInitialize)(this.closeButton)).BeginInit();
			((ISupportInitialize)(this.startScanButton)).BeginInit();
			((ISupportInitialize)(this.runtimeCounter)).BeginInit();
			((ISupportInitialize)(this.label15)).BeginInit();
			((ISupportInitialize)(this.consolePanel1)).BeginInit();
			this.consolePanel1.SuspendLayout();
			((ISupportInitialize)(this.dataUnitsDropdown)).BeginInit();
			((ISupportInitialize)(this.stationaryGratingDropdown)).BeginInit();
			((ISupportInitialize)(this.scanGratingDropdown)).BeginInit();
			((ISupportInitialize)(this.consoleLabel15)).BeginInit();
			((ISupportInitialize)(this.consoleLabel11)).BeginInit();
			((ISupportInitialize)(this.consoleLabel9)).BeginInit();
			((ISupportInitialize)(this.consoleLabel13)).BeginInit();
			((ISupportInitialize)(this.consoleLabel8)).BeginInit();
			((ISupportInitialize)(this.consoleLabel7)).BeginInit();
			((ISupportInitialize)(this.scanRate)).BeginInit();
			((ISupportInitialize)(this.consoleLabel6)).BeginInit();
			((ISupportInitialize)(this.gain)).BeginInit();
			((ISupportInitialize)(this.endWavelen)).BeginInit();
			((ISupportInitialize)(this.fixedWavelen)).BeginInit();
			((ISupportInitialize)(this.startWavelen)).BeginInit();
			((ISupportInitialize)(this.consoleLabel4)).BeginInit();
			((ISupportInitialize)(this.consoleLabel14)).BeginInit();
			((ISupportInitialize)(this.consoleLabel3)).BeginInit();
			((ISupportInitialize)(this.consoleLabel12)).BeginInit();
			((ISupportInitialize)(this.consoleLabel2)).BeginInit();
			((ISupportInitialize)(this.zeroScanRadio)).BeginInit();
			((ISupportInitialize)(this.sampleScanRadio)).BeginInit();
			((ISupportInitialize)(this.consoleLabel10)).BeginInit();
			((ISupportInitialize)(this.functionState)).BeginInit();
			this.resultsPanel.SuspendLayout();
			((ISupportInitialize)(this.consoleLabel5)).BeginInit();
			((ISupportInitialize)(this.consoleLabel1)).BeginInit();
			((ISupportInitialize)(this.peakList)).BeginInit();
			((ISupportInitialize)(this.printButton)).BeginInit();
			((ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.resultsButton);
			this.panel1.Controls.Add(this.closeButton);
			this.panel1.Controls.Add(this.startScanButton);
			this.panel1.Controls.Add(this.runtimeCounter);
			this.panel1.Controls.Add(this.label15);
			this.panel1.Controls.Add(this.consolePanel1);
			this.panel1.Controls.Add(this.functionState);
			this.panel1.Controls.Add(this.splitter1);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// resultsButton
			// 
			resources.ApplyResources(this.resultsButton, "resultsButton");
			this.resultsButton.BackColor = Color.GreenYellow;
			this.resultsButton.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Header;
			this.resultsButton.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.Button;
			this.resultsButton.Exclusive = false;
			this.resultsButton.ForeColor = Color.Black;
			this.resultsButton.HasError = false;
			this.resultsButton.Name = "resultsButton";
			this.resultsButton.Offline = false;
			this.resultsButton.ToolTip = "";
			this.resultsButton.UseVisualStyleBackColor = false;
			this.resultsButton.Click += new System.EventHandler(this.resultsButton_Click1);
			// 
			// closeButton
			// 
			resources.ApplyResources(this.closeButton, "closeButton");
			this.closeButton.BackColor = Color.GreenYellow;
			this.closeButton.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Header;
			this.closeButton.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.Button;
			this.closeButton.DialogResult = DialogResult.Cancel;
			this.closeButton.Exclusive = false;
			this.closeButton.ForeColor = Color.Black;
			this.closeButton.HasError = false;
			this.closeButton.Name = "closeButton";
			this.closeButton.Offline = false;
			this.closeButton.ToolTip = "";
			this.closeButton.UseVisualStyleBackColor = false;
			// 
			// startScanButton
			// 
			resources.ApplyResources(this.startScanButton, "startScanButton");
			this.startScanButton.BackColor = Color.GreenYellow;
			this.startScanButton.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Header;
			this.startScanButton.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.Button;
			this.startScanButton.Exclusive = false;
			this.startScanButton.ForeColor = Color.Black;
			this.startScanButton.HasError = false;
			this.startScanButton.Name = "startScanButton";
			this.startScanButton.Offline = false;
			this.startScanButton.ToolTip = "";
			this.startScanButton.UseVisualStyleBackColor = false;
			// 
			// runtimeCounter
			// 
			this.runtimeCounter.AboveSetPointFillColor = Color.Green;
			this.runtimeCounter.AboveWarningPointFillColor = Color.Green;
			this.runtimeCounter.BackColor = Color.FromArgb(((((int)(((byte)(226)))))), ((((int)(((byte)(234)))))), ((((int)(((byte)(243)))))));
			this.runtimeCounter.BackFillColor = Color.FromArgb(((((int)(((byte)(213)))))), ((((int)(((byte)(223)))))), ((((int)(((byte)(238)))))));
			this.runtimeCounter.BelowSetFillColor = Color.Green;
			this.runtimeCounter.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.StatusPanel;
			this.runtimeCounter.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.LabelTitle;
			this.runtimeCounter.CounterHeight = 20;
			this.runtimeCounter.CounterY = 1;
			this.runtimeCounter.DecimalPlaces = 1;
			this.runtimeCounter.EnableThumbDragging = true;
			this.runtimeCounter.EnableWarningPoint = false;
			this.runtimeCounter.Exclusive = false;
			resources.ApplyResources(this.runtimeCounter, "runtimeCounter");
			this.runtimeCounter.ForeColor = Color.Navy;
			this.runtimeCounter.Maximum = 100;
			this.runtimeCounter.Minimum = 0;
			this.runtimeCounter.Name = "runtimeCounter";
			this.runtimeCounter.Offline = false;
			this.runtimeCounter.SetPoint = 100;
			this.runtimeCounter.ShowExtents = true;
			this.runtimeCounter.ShowMaximum = true;
			this.runtimeCounter.ShowSetPointLine = true;
			this.runtimeCounter.ShowTickMarks = false;
			this.runtimeCounter.ShowWarningPointLine = false;
			this.runtimeCounter.Text = null;
			this.runtimeCounter.Unbounded = true;
			this.runtimeCounter.Value = 0;
			this.runtimeCounter.WarningPoint = 90;
			// 
			// label15
			// 
			this.label15.BackColor = Color.FromArgb(((((int)(((byte)(213)))))), ((((int)(((byte)(223)))))), ((((int)(((byte)(238)))))));
			this.label15.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Default;
			this.label15.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.Label;
			this.label15.DecimalPlaces = -1;
			this.label15.Exclusive = false;
			resources.ApplyResources(this.label15, "label15");
			this.label15.ForeColor = Color.SlateGray;
			this.label15.Name = "label15";
			this.label15.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.General;
			this.label15.Offline = false;
			this.label15.WordWrap = false;
			// 
			// consolePanel1
			// 
			this.consolePanel1.BackColor = Color.FromArgb(((((int)(((byte)(226)))))), ((((int)(((byte)(234)))))), ((((int)(((byte)(243)))))));
			this.consolePanel1.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.StatusPanel;
			this.consolePanel1.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.Default;
			this.consolePanel1.Controls.Add(this.dataUnitsDropdown);
			this.consolePanel1.Controls.Add(this.stationaryGratingDropdown);
			this.consolePanel1.Controls.Add(this.scanGratingDropdown);
			this.consolePanel1.Controls.Add(this.consoleLabel15);
			this.consolePanel1.Controls.Add(this.consoleLabel11);
			this.consolePanel1.Controls.Add(this.consoleLabel9);
			this.consolePanel1.Controls.Add(this.consoleLabel13);
			this.consolePanel1.Controls.Add(this.consoleLabel8);
			this.consolePanel1.Controls.Add(this.consoleLabel7);
			this.consolePanel1.Controls.Add(this.scanRate);
			this.consolePanel1.Controls.Add(this.consoleLabel6);
			this.consolePanel1.Controls.Add(this.gain);
			this.consolePanel1.Controls.Add(this.endWavelen);
			this.consolePanel1.Controls.Add(this.fixedWavelen);
			this.consolePanel1.Controls.Add(this.startWavelen);
			this.consolePanel1.Controls.Add(this.consoleLabel4);
			this.consolePanel1.Controls.Add(this.consoleLabel14);
			this.consolePanel1.Controls.Add(this.consoleLabel3);
			this.consolePanel1.Controls.Add(this.consoleLabel12);
			this.consolePanel1.Controls.Add(this.consoleLabel2);
			this.consolePanel1.Controls.Add(this.zeroScanRadio);
			this.consolePanel1.Controls.Add(this.sampleScanRadio);
			this.consolePanel1.Controls.Add(this.consoleLabel10);
			this.consolePanel1.Exclusive = false;
			resources.ApplyResources(this.consolePanel1, "consolePanel1");
			this.consolePanel1.ForeColor = Color.Red;
			this.consolePanel1.Name = "consolePanel1";
            this.consolePanel1.Offline = false;
			this.consolePanel1.RoundedCorners = true;
			this.Deactivate += new System.EventHandler(this.FLRScanWavelengths_Deactivate);
			this.Activated += new System.EventHandler(this.FLRScanWavelengths_Activated);
			// 
			// dataUnitsDropdown
			// 
			this.dataUnitsDropdown.BackColor = Color.White;
			this.dataUnitsDropdown.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.DataPanel;
			this.dataUnitsDropdown.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.InputData;
			this.dataUnitsDropdown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.dataUnitsDropdown.Exclusive = false;
			resources.ApplyResources(this.dataUnitsDropdown, "dataUnitsDropdown");
			this.dataUnitsDropdown.ForeColor = Color.Navy;
			this.dataUnitsDropdown.FormattingEnabled = true;
			this.dataUnitsDropdown.HasError = false;
			this.dataUnitsDropdown.Items.AddRange(new object[] {
			resources.GetString("dataUnitsDropdown.Items"),
			resources.GetString("dataUnitsDropdown.Items1")});
			this.dataUnitsDropdown.Name = "dataUnitsDropdown";
			this.dataUnitsDropdown.Offline = false;
			this.dataUnitsDropdown.ToolTip = "";
			this.dataUnitsDropdown.SelectedIndexChanged += new System.EventHandler(this.stationaryGratingDropdown_SelectedIndexChanged);
			// 
			// stationaryGratingDropdown
			// 
			this.stationaryGratingDropdown.BackColor = Color.White;
			this.stationaryGratingDropdown.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.DataPanel;
			this.stationaryGratingDropdown.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.InputData;
			this.stationaryGratingDropdown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.stationaryGratingDropdown.Exclusive = false;
			resources.ApplyResources(this.stationaryGratingDropdown, "stationaryGratingDropdown");
			this.stationaryGratingDropdown.ForeColor = Color.Navy;
			this.stationaryGratingDropdown.FormattingEnabled = true;
			this.stationaryGratingDropdown.HasError = false;
			this.stationaryGratingDropdown.Items.AddRange(new object[] {
			resources.GetString("stationaryGratingDropdown.Items"),
			resources.GetString("stationaryGratingDropdown.Items1")});
			this.stationaryGratingDropdown.Name = "stationaryGratingDropdown";
			this.stationaryGratingDropdown.Offline = false;
			this.stationaryGratingDropdown.ToolTip = "";
			this.stationaryGratingDropdown.SelectedIndexChanged += new System.EventHandler(this.stationaryGratingDropdown_SelectedIndexChanged);
			// 
			// scanGratingDropdown
			// 
			this.scanGratingDropdown.BackColor = Color.White;
			this.scanGratingDropdown.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.DataPanel;
			this.scanGratingDropdown.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.InputData;
			this.scanGratingDropdown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.scanGratingDropdown.Exclusive = false;
			resources.ApplyResources(this.scanGratingDropdown, "scanGratingDropdown");
			this.scanGratingDropdown.ForeColor = Color.Navy;
			this.scanGratingDropdown.FormattingEnabled = true;
			this.scanGratingDropdown.HasError = false;
			this.scanGratingDropdown.Items.AddRange(new object[] {
			resources.GetString("scanGratingDropdown.Items"),
			resources.GetString("scanGratingDropdown.Items1")});
			this.scanGratingDropdown.Name = "scanGratingDropdown";
			this.scanGratingDropdown.Offline = false;
			this.scanGratingDropdown.ToolTip = "";
			this.scanGratingDropdown.SelectedIndexChanged += new System.EventHandler(this.scanGratingDropdown_SelectedIndexChanged);
			// 
			// consoleLabel15
			// 
			this.consoleLabel15.BackColor = Color.FromArgb(((((int)(((byte)(226)))))), ((((int)(((byte)(234)))))), ((((int)(((byte)(243)))))));
			this.consoleLabel15.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.StatusPanel;
			this.consoleLabel15.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.DataTitle;
			this.consoleLabel15.DecimalPlaces = -1;
			this.consoleLabel15.Exclusive = false;
			resources.ApplyResources(this.consoleLabel15, "consoleLabel15");
			this.consoleLabel15.ForeColor = Color.SlateGray;
			this.consoleLabel15.Name = "consoleLabel15";
			this.consoleLabel15.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.General;
			this.consoleLabel15.Offline = false;
			this.consoleLabel15.WordWrap = false;
			// 
			// consoleLabel11
			// 
			this.consoleLabel11.BackColor = Color.FromArgb(((((int)(((byte)(226)))))), ((((int)(((byte)(234)))))), ((((int)(((byte)(243)))))));
			this.consoleLabel11.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.StatusPanel;
			this.consoleLabel11.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.DataTitle;
			this.consoleLabel11.DecimalPlaces = -1;
			this.consoleLabel11.Exclusive = false;
			resources.ApplyResources(this.consoleLabel11, "consoleLabel11");
			this.consoleLabel11.ForeColor = Color.SlateGray;
			this.consoleLabel11.Name = "consoleLabel11";
			this.consoleLabel11.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.General;
			this.consoleLabel11.Offline = false;
			this.consoleLabel11.WordWrap = false;
			// 
			// consoleLabel9
			// 
			this.consoleLabel9.BackColor = Color.FromArgb(((((int)(((byte)(226)))))), ((((int)(((byte)(234)))))), ((((int)(((byte)(243)))))));
			this.consoleLabel9.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.StatusPanel;
			this.consoleLabel9.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.DataTitle;
			this.consoleLabel9.DecimalPlaces = -1;
			this.consoleLabel9.Exclusive = false;
			resources.ApplyResources(this.consoleLabel9, "consoleLabel9");
			this.consoleLabel9.ForeColor = Color.SlateGray;
			this.consoleLabel9.Name = "consoleLabel9";
			this.consoleLabel9.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.General;
			this.consoleLabel9.Offline = false;
			this.consoleLabel9.WordWrap = false;
			// 
			// consoleLabel13
			// 
			this.consoleLabel13.BackColor = Color.FromArgb(((((int)(((byte)(226)))))), ((((int)(((byte)(234)))))), ((((int)(((byte)(243)))))));
			this.consoleLabel13.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.StatusPanel;
			this.consoleLabel13.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.DataHeader;
			this.consoleLabel13.DecimalPlaces = -1;
			this.consoleLabel13.Exclusive = false;
			resources.ApplyResources(this.consoleLabel13, "consoleLabel13");
			this.consoleLabel13.ForeColor = Color.SlateGray;
			this.consoleLabel13.Name = "consoleLabel13";
			this.consoleLabel13.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.General;
			this.consoleLabel13.Offline = false;
			this.consoleLabel13.WordWrap = false;
			// 
			// consoleLabel8
			// 
			this.consoleLabel8.BackColor = Color.FromArgb(((((int)(((byte)(226)))))), ((((int)(((byte)(234)))))), ((((int)(((byte)(243)))))));
			this.consoleLabel8.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.StatusPanel;
			this.consoleLabel8.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.DataHeader;
			this.consoleLabel8.DecimalPlaces = -1;
			this.consoleLabel8.Exclusive = false;
			resources.ApplyResources(this.consoleLabel8, "consoleLabel8");
			this.consoleLabel8.ForeColor = Color.SlateGray;
			this.consoleLabel8.Name = "consoleLabel8";
			this.consoleLabel8.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.General;
			this.consoleLabel8.Offline = false;
			this.consoleLabel8.WordWrap = false;
			// 
			// consoleLabel7
			// 
			this.consoleLabel7.BackColor = Color.FromArgb(((((int)(((byte)(226)))))), ((((int)(((byte)(234)))))), ((((int)(((byte)(243)))))));
			this.consoleLabel7.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.StatusPanel;
			this.consoleLabel7.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.DataTitle;
			this.consoleLabel7.DecimalPlaces = -1;
			this.consoleLabel7.Exclusive = false;
			resources.ApplyResources(this.consoleLabel7, "consoleLabel7");
			this.consoleLabel7.ForeColor = Color.SlateGray;
			this.consoleLabel7.Name = "consoleLabel7";
			this.consoleLabel7.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.General;
			this.consoleLabel7.Offline = false;
			this.consoleLabel7.WordWrap = false;
			// 
			// scanRate
			// 
			this.scanRate.BackColor = Color.White;
			this.scanRate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.scanRate.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Mimic;
			this.scanRate.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.InputData;
			this.scanRate.DecimalPlaces = 0;
			this.scanRate.Exclusive = false;
			resources.ApplyResources(this.scanRate, "scanRate");
			this.scanRate.ForeColor = Color.Navy;
			this.scanRate.HasError = false;
			this.scanRate.InitializationType = Talrelor.ACQUITY.ConsoleTextBox.InitializationTypeEnum.InvariantText;
			this.scanRate.InvariantText = "100";
			this.scanRate.Maximum = ((float)(1000));
			this.scanRate.Minimum = ((float)(30));
			this.scanRate.Name = "scanRate";
			this.scanRate.OffIsZero = false;
			this.scanRate.Offline = true;
			this.scanRate.ToolTip = "";
			this.scanRate.ValidationElement = "";
			this.scanRate.ValidationSchema = "";
			this.scanRate.ValidationXPath = null;
			this.scanRate.Value = ((float)(100));
			// 
			// consoleLabel6
			// 
			this.consoleLabel6.BackColor = Color.FromArgb(((((int)(((byte)(226)))))), ((((int)(((byte)(234)))))), ((((int)(((byte)(243)))))));
			this.consoleLabel6.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.StatusPanel;
			this.consoleLabel6.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.DataHeader;
			this.consoleLabel6.DecimalPlaces = -1;
			this.consoleLabel6.Exclusive = false;
			resources.ApplyResources(this.consoleLabel6, "consoleLabel6");
			this.consoleLabel6.ForeColor = Color.SlateGray;
			this.consoleLabel6.Name = "consoleLabel6";
			this.consoleLabel6.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.General;
			this.consoleLabel6.Offline = false;
			this.consoleLabel6.WordWrap = false;
			// 
			// gain
			// 
			this.gain.BackColor = Color.White;
			this.gain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.gain.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Mimic;
			this.gain.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.InputData;
			this.gain.DecimalPlaces = 0;
			this.gain.Exclusive = false;
			resources.ApplyResources(this.gain, "gain");
			this.gain.ForeColor = Color.Navy;
			this.gain.HasError = false;
			this.gain.InitializationType = Talrelor.ACQUITY.ConsoleTextBox.InitializationTypeEnum.InvariantText;
			this.gain.InvariantText = "1";
			this.gain.Maximum = ((float)(1000));
			this.gain.Minimum = ((float)(1));
			this.gain.Name = "gain";
			this.gain.OffIsZero = false;
			this.gain.Offline = true;
			this.gain.ToolTip = "";
			this.gain.ValidationElement = "";
			this.gain.ValidationSchema = "";
			this.gain.ValidationXPath = null;
			this.gain.Value = ((float)(1));
			// 
			// endWavelen
			// 
			this.endWavelen.BackColor = Color.White;
			this.endWavelen.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.endWavelen.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Mimic;
			this.endWavelen.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.InputData;
			this.endWavelen.DecimalPlaces = 0;
			this.endWavelen.Exclusive = false;
			resources.ApplyResources(this.endWavelen, "endWavelen");
			this.endWavelen.ForeColor = Color.Navy;
			this.endWavelen.HasError = false;
			this.endWavelen.InitializationType = Talrelor.ACQUITY.ConsoleTextBox.InitializationTypeEnum.InvariantText;
			this.endWavelen.InvariantText = "475";
			this.endWavelen.Maximum = ((float)(900));
			this.endWavelen.Minimum = ((float)(200));
			this.endWavelen.Name = "endWavelen";
			this.endWavelen.OffIsZero = false;
			this.endWavelen.Offline = true;
			this.endWavelen.ToolTip = "";
			this.endWavelen.ValidationElement = "";
			this.endWavelen.ValidationSchema = "";
			this.endWavelen.ValidationXPath = null;
			this.endWavelen.Value = ((float)(475));
			// 
			// fixedWavelen
			// 
			this.fixedWavelen.BackColor = Color.White;
			this.fixedWavelen.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.fixedWavelen.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Mimic;
			this.fixedWavelen.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.InputData;
			this.fixedWavelen.DecimalPlaces = 0;
			this.fixedWavelen.Exclusive = false;
			resources.ApplyResources(this.fixedWavelen, "fixedWavelen");
			this.fixedWavelen.ForeColor = Color.Navy;
			this.fixedWavelen.HasError = false;
			this.fixedWavelen.InitializationType = Talrelor.ACQUITY.ConsoleTextBox.InitializationTypeEnum.InvariantText;
			this.fixedWavelen.InvariantText = "365";
			this.fixedWavelen.Maximum = ((float)(900));
			this.fixedWavelen.Minimum = ((float)(210));
			this.fixedWavelen.Name = "fixedWavelen";
			this.fixedWavelen.OffIsZero = false;
			this.fixedWavelen.Offline = true;
			this.fixedWavelen.ToolTip = "";
			this.fixedWavelen.ValidationElement = "";
			this.fixedWavelen.ValidationSchema = "";
			this.fixedWavelen.ValidationXPath = null;
			this.fixedWavelen.Value = ((float)(365));
			this.fixedWavelen.LostFocus += new System.EventHandler(this.fixedWavelen_LostFocus);
			// 
			// startWavelen
			// 
			this.startWavelen.BackColor = Color.White;
			this.startWavelen.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.startWavelen.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Mimic;
			this.startWavelen.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.InputData;
			this.startWavelen.DecimalPlaces = 0;
			this.startWavelen.Exclusive = false;
			resources.ApplyResources(this.startWavelen, "startWavelen");
			this.startWavelen.ForeColor = Color.Navy;
			this.startWavelen.HasError = false;
			this.startWavelen.InitializationType = Talrelor.ACQUITY.ConsoleTextBox.InitializationTypeEnum.InvariantText;
			this.startWavelen.InvariantText = "375";
			this.startWavelen.Maximum = ((float)(900));
			this.startWavelen.Minimum = ((float)(200));
			this.startWavelen.Name = "startWavelen";
			this.startWavelen.OffIsZero = false;
			this.startWavelen.Offline = true;
			this.startWavelen.ToolTip = "";
			this.startWavelen.ValidationElement = "";
			this.startWavelen.ValidationSchema = "";
			this.startWavelen.ValidationXPath = null;
			this.startWavelen.Value = ((float)(375));
			// 
			// consoleLabel4
			// 
			this.consoleLabel4.BackColor = Color.FromArgb(((((int)(((byte)(226)))))), ((((int)(((byte)(234)))))), ((((int)(((byte)(243)))))));
			this.consoleLabel4.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.StatusPanel;
			this.consoleLabel4.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.DataHeader;
			this.consoleLabel4.DecimalPlaces = -1;
			this.consoleLabel4.Exclusive = false;
			resources.ApplyResources(this.consoleLabel4, "consoleLabel4");
			this.consoleLabel4.ForeColor = Color.SlateGray;
			this.consoleLabel4.Name = "consoleLabel4";
			this.consoleLabel4.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.General;
			this.consoleLabel4.Offline = false;
			this.consoleLabel4.WordWrap = false;
			// 
			// consoleLabel14
			// 
			this.consoleLabel14.BackColor = Color.FromArgb(((((int)(((byte)(226)))))), ((((int)(((byte)(234)))))), ((((int)(((byte)(243)))))));
			this.consoleLabel14.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.StatusPanel;
			this.consoleLabel14.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.DataTitle;
			this.consoleLabel14.DecimalPlaces = -1;
			this.consoleLabel14.Exclusive = false;
			resources.ApplyResources(this.consoleLabel14, "consoleLabel14");
			this.consoleLabel14.ForeColor = Color.SlateGray;
			this.consoleLabel14.Name = "consoleLabel14";
			this.consoleLabel14.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.General;
			this.consoleLabel14.Offline = false;
			this.consoleLabel14.WordWrap = false;
			// 
			// consoleLabel3
			// 
			this.consoleLabel3.BackColor = Color.FromArgb(((((int)(((byte)(226)))))), ((((int)(((byte)(234)))))), ((((int)(((byte)(243)))))));
			this.consoleLabel3.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.StatusPanel;
			this.consoleLabel3.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.DataHeader;
			this.consoleLabel3.DecimalPlaces = -1;
			this.consoleLabel3.Exclusive = false;
			resources.ApplyResources(this.consoleLabel3, "consoleLabel3");
			this.consoleLabel3.ForeColor = Color.SlateGray;
			this.consoleLabel3.Name = "consoleLabel3";
			this.consoleLabel3.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.General;
			this.consoleLabel3.Offline = false;
			this.consoleLabel3.WordWrap = false;
			// 
			// consoleLabel12
			// 
			this.consoleLabel12.BackColor = Color.FromArgb(((((int)(((byte)(226)))))), ((((int)(((byte)(234)))))), ((((int)(((byte)(243)))))));
			this.consoleLabel12.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.StatusPanel;
			this.consoleLabel12.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.DataTitle;
			this.consoleLabel12.DecimalPlaces = -1;
			this.consoleLabel12.Exclusive = false;
			resources.ApplyResources(this.consoleLabel12, "consoleLabel12");
			this.consoleLabel12.ForeColor = Color.SlateGray;
			this.consoleLabel12.Name = "consoleLabel12";
			this.consoleLabel12.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.General;
			this.consoleLabel12.Offline = false;
			this.consoleLabel12.WordWrap = false;
			// 
			// consoleLabel2
			// 
			this.consoleLabel2.BackColor = Color.FromArgb(((((int)(((byte)(226)))))), ((((int)(((byte)(234)))))), ((((int)(((byte)(243)))))));
			this.consoleLabel2.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.StatusPanel;
			this.consoleLabel2.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.DataTitle;
			this.consoleLabel2.DecimalPlaces = -1;
			this.consoleLabel2.Exclusive = false;
			resources.ApplyResources(this.consoleLabel2, "consoleLabel2");
			this.consoleLabel2.ForeColor = Color.SlateGray;
			this.consoleLabel2.Name = "consoleLabel2";
			this.consoleLabel2.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.General;
			this.consoleLabel2.Offline = false;
			this.consoleLabel2.WordWrap = false;
			// 
			// zeroScanRadio
			// 
			this.zeroScanRadio.BackColor = Color.FromArgb(((((int)(((byte)(226)))))), ((((int)(((byte)(234)))))), ((((int)(((byte)(243)))))));
			this.zeroScanRadio.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.StatusPanel;
			this.zeroScanRadio.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.InputData;
			this.zeroScanRadio.Exclusive = false;
			resources.ApplyResources(this.zeroScanRadio, "zeroScanRadio");
			this.zeroScanRadio.ForeColor = Color.Navy;
			this.zeroScanRadio.HasError = false;
			this.zeroScanRadio.Name = "zeroScanRadio";
			this.zeroScanRadio.Offline = false;
			this.zeroScanRadio.ToolTip = "";
			this.zeroScanRadio.UseVisualStyleBackColor = false;
			// 
			// sampleScanRadio
			// 
			this.sampleScanRadio.BackColor = Color.FromArgb(((((int)(((byte)(226)))))), ((((int)(((byte)(234)))))), ((((int)(((byte)(243)))))));
			this.sampleScanRadio.Checked = true;
			this.sampleScanRadio.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.StatusPanel;
			this.sampleScanRadio.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.InputData;
			this.sampleScanRadio.Exclusive = false;
			resources.ApplyResources(this.sampleScanRadio, "sampleScanRadio");
			this.sampleScanRadio.ForeColor = Color.Navy;
			this.sampleScanRadio.HasError = false;
			this.sampleScanRadio.Name = "sampleScanRadio";
			this.sampleScanRadio.Offline = false;
			this.sampleScanRadio.TabStop = true;
			this.sampleScanRadio.ToolTip = "";
			this.sampleScanRadio.UseVisualStyleBackColor = false;
			// 
			// consoleLabel10
			// 
			this.consoleLabel10.BackColor = Color.FromArgb(((((int)(((byte)(226)))))), ((((int)(((byte)(234)))))), ((((int)(((byte)(243)))))));
			this.consoleLabel10.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.StatusPanel;
			this.consoleLabel10.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.Label;
			this.consoleLabel10.DecimalPlaces = -1;
			this.consoleLabel10.Exclusive = false;
			resources.ApplyResources(this.consoleLabel10, "consoleLabel10");
			this.consoleLabel10.ForeColor = Color.SlateGray;
			this.consoleLabel10.Name = "consoleLabel10";
			this.consoleLabel10.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.General;
			this.consoleLabel10.Offline = false;
			this.consoleLabel10.WordWrap = false;
			// 
			// functionState
			// 
			resources.ApplyResources(this.functionState, "functionState");
			this.functionState.BackColor = Color.FromArgb(((((int)(((byte)(213)))))), ((((int)(((byte)(223)))))), ((((int)(((byte)(238)))))));
			this.functionState.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Default;
			this.functionState.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.LabelStatus;
			this.functionState.DecimalPlaces = -1;
			this.functionState.Exclusive = false;
			this.functionState.ForeColor = Color.Navy;
			this.functionState.Name = "functionState";
			this.functionState.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.General;
			this.functionState.Offline = false;
			this.functionState.WordWrap = false;
			// 
			// splitter1
			// 
			this.splitter1.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this.splitter1, "splitter1");
			this.splitter1.Name = "splitter1";
			this.splitter1.TabStop = false;
			// 
			// resultsPanel
			// 
			resources.ApplyResources(this.resultsPanel, "resultsPanel");
			this.resultsPanel.BackColor = Color.FromArgb(((((int)(((byte)(226)))))), ((((int)(((byte)(234)))))), ((((int)(((byte)(243)))))));
			this.resultsPanel.Controls.Add(this.consoleLabel5);
			this.resultsPanel.Controls.Add(this.consoleLabel1);
			this.resultsPanel.Controls.Add(this.peakList);
			this.resultsPanel.Controls.Add(this.printButton);
			this.resultsPanel.Controls.Add(this.scanWavelengthsPlot);
			this.resultsPanel.ForeColor = Color.Navy;
			this.resultsPanel.Name = "resultsPanel";
			this.resultsPanel.Resize += new System.EventHandler(this.resultsPanel_Resize);
			// 
			// consoleLabel5
			// 
			resources.ApplyResources(this.consoleLabel5, "consoleLabel5");
			this.consoleLabel5.BackColor = Color.FromArgb(((((int)(((byte)(226)))))), ((((int)(((byte)(234)))))), ((((int)(((byte)(243)))))));
			this.consoleLabel5.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.StatusPanel;
			this.consoleLabel5.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.DataTitle;
			this.consoleLabel5.DecimalPlaces = -1;
			this.consoleLabel5.Exclusive = false;
			this.consoleLabel5.ForeColor = Color.SlateGray;
			this.consoleLabel5.Name = "consoleLabel5";
			this.consoleLabel5.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.General;
			this.consoleLabel5.Offline = false;
			this.consoleLabel5.WordWrap = false;
			// 
			// consoleLabel1
			// 
			this.consoleLabel1.BackColor = Color.FromArgb(((((int)(((byte)(226)))))), ((((int)(((byte)(234)))))), ((((int)(((byte)(243)))))));
			this.consoleLabel1.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.StatusPanel;
			this.consoleLabel1.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.Label;
			this.consoleLabel1.DecimalPlaces = -1;
			this.consoleLabel1.Exclusive = false;
			resources.ApplyResources(this.consoleLabel1, "consoleLabel1");
			this.consoleLabel1.ForeColor = Color.SlateGray;
			this.consoleLabel1.Name = "consoleLabel1";
			this.consoleLabel1.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.General;
			this.consoleLabel1.Offline = false;
			this.consoleLabel1.WordWrap = false;
			// 
			// peakList
			// 
			this.peakList.BackColor = Color.White;
			this.peakList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.peakList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader1,
			this.columnHeader2});
			this.peakList.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Mimic;
			this.peakList.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.InputData;
			this.peakList.Exclusive = false;
			resources.ApplyResources(this.peakList, "peakList");
			this.peakList.ForeColor = Color.Navy;
			this.peakList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.peakList.Name = "peakList";
			this.peakList.Offline = false;
			this.peakList.ToolTip = "";
			this.peakList.UseCompatibleStateImageBehavior = false;
			this.peakList.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			resources.ApplyResources(this.columnHeader1, "columnHeader1");
			// 
			// columnHeader2
			// 
			resources.ApplyResources(this.columnHeader2, "columnHeader2");
			// 
			// printButton
			// 
			resources.ApplyResources(this.printButton, "printButton");
			this.printButton.BackColor = Color.GreenYellow;
			this.printButton.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Header;
			this.printButton.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.Button;
			this.printButton.Exclusive = false;
			this.printButton.ForeColor = Color.Black;
			this.printButton.HasError = false;
			this.printButton.Name = "printButton";
			this.printButton.Offline = false;
			this.printButton.ToolTip = "";
			this.printButton.UseVisualStyleBackColor = false;
			this.printButton.Click += new System.EventHandler(this.printButton_Click);
			// 
			// scanWavelengthsPlot
			// 
			resources.ApplyResources(this.scanWavelengthsPlot, "scanWavelengthsPlot");
			this.scanWavelengthsPlot.GridLinesPerMinorTick = false;
			this.scanWavelengthsPlot.GridLineStyle = "None";
			this.scanWavelengthsPlot.HoverTimePause = 5000;
			this.scanWavelengthsPlot.HoverTimeStart = 1500;
			this.scanWavelengthsPlot.InitialXml = null;
			this.scanWavelengthsPlot.InWindowForm = false;
			this.scanWavelengthsPlot.Name = "scanWavelengthsPlot";
			this.scanWavelengthsPlot.PenDataLine1 = Color.Blue;
			this.scanWavelengthsPlot.PenDataLine10 = Color.Blue;
			this.scanWavelengthsPlot.PenDataLine2 = Color.Blue;
			this.scanWavelengthsPlot.PenDataLine3 = Color.Blue;
			this.scanWavelengthsPlot.PenDataLine4 = Color.Blue;
			this.scanWavelengthsPlot.PenDataLine5 = Color.Blue;
			this.scanWavelengthsPlot.PenDataLine6 = Color.Blue;
			this.scanWavelengthsPlot.PenDataLine7 = Color.Blue;
			this.scanWavelengthsPlot.PenDataLine8 = Color.Blue;
			this.scanWavelengthsPlot.PenDataLine9 = Color.Blue;
			this.scanWavelengthsPlot.PlotId = null;
			this.scanWavelengthsPlot.PlotImagePath = null;
			this.scanWavelengthsPlot.PlotLabel = "";
			this.scanWavelengthsPlot.PropPage = null;
			this.scanWavelengthsPlot.SelectedGrobId = "";
			this.scanWavelengthsPlot.SessionId = null;
			this.scanWavelengthsPlot.StoreDrawDefInIso = true;
			this.scanWavelengthsPlot.UseScrollBars = false;
			this.scanWavelengthsPlot.VisibleChromatogramsXml = "";
			// 
			// FLRScanWavelengths
			// 
			resources.ApplyResources(this, "$this");
			this.BackColor = Color.FromArgb(((((int)(((byte)(213)))))), ((((int)(((byte)(223)))))), ((((int)(((byte)(238)))))));
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.resultsPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Name = "FLRScanWavelengths";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.panel1.ResumeLayout(false);
			((ISupportInitialize)(this.resultsButton)).EndInit();
			((ISupportInitialize)(this.closeButton)).EndInit();
			((ISupportInitialize)(this.startScanButton)).EndInit();
			((ISupportInitialize)(this.runtimeCounter)).EndInit();
			((ISupportInitialize)(this.label15)).EndInit();
			((ISupportInitialize)(this.consolePanel1)).EndInit();
			this.consolePanel1.ResumeLayout(false);
			this.consolePanel1.PerformLayout();
			((ISupportInitialize)(this.dataUnitsDropdown)).EndInit();
			((ISupportInitialize)(this.stationaryGratingDropdown)).EndInit();
			((ISupportInitialize)(this.scanGratingDropdown)).EndInit();
			((ISupportInitialize)(this.consoleLabel15)).EndInit();
			((ISupportInitialize)(this.consoleLabel11)).EndInit();
			((ISupportInitialize)(this.consoleLabel9)).EndInit();
			((ISupportInitialize)(this.consoleLabel13)).EndInit();
			((ISupportInitialize)(this.consoleLabel8)).EndInit();
			((ISupportInitialize)(this.consoleLabel7)).EndInit();
			((ISupportInitialize)(this.scanRate)).EndInit();
			((ISupportInitialize)(this.consoleLabel6)).EndInit();
			((ISupportInitialize)(this.gain)).EndInit();
			((ISupportInitialize)(this.endWavelen)).EndInit();
			((ISupportInitialize)(this.fixedWavelen)).EndInit();
			((ISupportInitialize)(this.startWavelen)).EndInit();
			((ISupportInitialize)(this.consoleLabel4)).EndInit();
			((ISupportInitialize)(this.consoleLabel14)).EndInit();
			((ISupportInitialize)(this.consoleLabel3)).EndInit();
			((ISupportInitialize)(this.consoleLabel12)).EndInit();
			((ISupportInitialize)(this.consoleLabel2)).EndInit();
			((ISupportInitialize)(this.zeroScanRadio)).EndInit();
			((ISupportInitialize)(this.sampleScanRadio)).EndInit();
			((ISupportInitialize)(this.consoleLabel10)).EndInit();
			((ISupportInitialize)(this.functionState)).EndInit();
			this.resultsPanel.ResumeLayout(false);
			((ISupportInitialize)(this.consoleLabel5)).EndInit();
			((ISupportInitialize)(this.consoleLabel1)).EndInit();
			((ISupportInitialize)(this.peakList)).EndInit();
			((ISupportInitialize)(this.printButton)).EndInit();
			((ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

#region Abstract class member implementation

		/// <summary>
		/// Empties both result views: the peak rows and the points of the SCANGROB trace.
		/// </summary>
		protected override void ClearResults()
		{
			peakList.Items.Clear();
			
			scanWavelengthsPlot.ClearData(SCANGROB);
		}

		/// <summary>
		/// Only a sample scan fetches results from the instrument; a zero scan reports an empty
		/// string. Both cases flag the result as XML.
		/// </summary>
		protected override void GetResults(out string resultsXml, out bool xmlResults)
		{
			if (this.currentFunctionName == SAMPLESCAN) 
			{
				iRemoteFLR.GetSampleScanResults(out resultsXml);
			} 
			else 
			{
				resultsXml = "";
			}
			xmlResults = true;
		}

		/// <summary>
		/// Returns true only when the remote call reports success. Convert.ToSingle with the
		/// invariant culture needs "." as the decimal separator. A non-numeric field throws, is
		/// caught below and returns false with no message. The same catch absorbs exceptions from
		/// the remote call.
		/// </summary>
		protected override bool Start()
		{
			bool bDiag = true;
			try
			{
				// Stays disabled if Start fails; DisplayResults is what enables it again.
				printButton.Enabled = false;

				// Get the parms from the GUI 
				float fStartWavelen = Convert.ToSingle(startWavelen.Text, NumberFormatInfo.InvariantInfo);
				float fEndWavelen   = Convert.ToSingle(endWavelen.Text, NumberFormatInfo.InvariantInfo);
				float fScanRate     = Convert.ToSingle(scanRate.Text, NumberFormatInfo.InvariantInfo);
				float fFixedWavelen = Convert.ToSingle(fixedWavelen.Text, NumberFormatInfo.InvariantInfo);		 
				float fGain         = Convert.ToSingle(gain.Text, NumberFormatInfo.InvariantInfo);
			
				// Now initialize the plots
				if (fEndWavelen <= fStartWavelen)
				{
					// Rejects an empty or reversed range, e.g. start 475 and end 375, before the
					// plot or instrument is touched.
					MessageBox.Show(Resources.GetString("ScanWavelengths_StartEndWavelength"),
									Resources.GetICSEnumeration("tSystemState", "SystemStateError_5"),
									MessageBoxButtons.OK, 
									MessageBoxIcon.Hand); 
					return false;
				}

				scanWavelengthsPlot.InitializePlot();

				// Determine which function to perform
				if (zeroScanRadio.Checked)
				{
					// Only the zero-scan branch records its parameters.
					this.lastStartNm = fStartWavelen;
					this.lastEndNm = fEndWavelen;
					this.lastScanRate = fScanRate;
					FunctionNameToLog = ZEROSCAN;
					FunctionName = ZEROSCAN;
					currentFunctionName = ZEROSCAN;
				}
				else
				{
					FunctionNameToLog = SAMPLESCAN;
					FunctionName = SAMPLESCAN;
					currentFunctionName = SAMPLESCAN;
				}
		
				// Create the grob for this data set
				bool bIsAbsorbance = dataUnitsDropdown.SelectedIndex == 0;
				// Data units index 0 means absorbance, anything else energy. The chosen title
				// labels both the plot trace and the list's second column.
				string strGrobTitle = Resources.GetString("ScanWavelengths_Energy");
				if (bIsAbsorbance) strGrobTitle = Resources.GetString("ScanWavelengths_Absorbance");

				// Registers the trace that AdditionalUpdateWithResidualQueue appends to. Its
				// extent is the start..end wavelengths just validated.
				scanWavelengthsPlot.AddGrob(SCANGROB, FunctionName,
					strGrobTitle, fStartWavelen, fEndWavelen);
				// show global units in the list view header
				peakList.Columns[1].Text = strGrobTitle;
	
				// Now execute the proper function
				bool bFixedGratingInScanMode = scanGratingDropdown.SelectedIndex == 0;

				// Both calls take identical arguments. Grating index 0 sends true for
				// fixed-grating-in-scan mode.
				if (zeroScanRadio.Checked)
					bDiag = iRemoteFLR.PerformZeroScan(fStartWavelen, 
													  fEndWavelen,
													  fScanRate, 
													  bFixedGratingInScanMode,
													  fFixedWavelen,
													  fGain, 
													  bIsAbsorbance);
				else
					bDiag = iRemoteFLR.PerformSampleScan(fStartWavelen,
														fEndWavelen,
														fScanRate,
														bFixedGratingInScanMode,
														fFixedWavelen,
														fGain,
														bIsAbsorbance);

				return bDiag;
			}
			catch(System.Exception)
			{
				// invalid entry so just dont do anything
			}
			return false;
		}


		/// <summary>
		/// Abort simply resets the detector through the remote interface.
		/// </summary>
		protected override void InstrumentAbort()
		{
			iRemoteFLR.ResetInstrument();
		}


		/// <summary>
		/// Expects the root to contain NumberOfPeaks and, for each shown peak n, PeaknWavelen and
		/// PeaknAbsorb elements. A missing element makes the indexer return null and the InnerText
		/// access throw.
		/// </summary>
		protected override void DisplayResults(XmlNode resultsRoot)
		{
					
			// Create the font to be used
			string printFontName = Resources.GetString("Scan_PrintFontName");
			float printFontSize = ConsoleFontDef.GetFontSize(Resources.GetString("Scan_PrintFontSize"));
			FontStyle printFontStyle = ConsoleFontDef.GetFontStyle(Resources.GetString("Scan_PrintFontStyle"));
			Font printFont = new Font(printFontName, printFontSize, printFontStyle);

			// Kept for printing; XmlResults re-parses this string.
			xmlResult = resultsRoot.OuterXml;
			
			// get the number of peaks
			int numPeaks = Convert.ToInt32(resultsRoot["NumberOfPeaks"].InnerText);

			// For each wavelength, get the absorbance/intensity, and display it
			if (numPeaks > 0)
			{
				// Now allocate the wavelength for this one
				ListViewItem lvPeakOne = new ListViewItem(
					new string[] { resultsRoot["Peak1Wavelen"].InnerText,
									 resultsRoot["Peak1Absorb"].InnerText});
				// Peaks are added in order and capped at four, e.g. NumberOfPeaks 2 adds rows for
				// Peak1 and Peak2 only, and 6 still adds just four rows.
				peakList.Items.Add(lvPeakOne);
			}

			if (numPeaks > 1)
			{
				ListViewItem lvPeakTwo = new ListViewItem(
					new string[] { resultsRoot["Peak2Wavelen"].InnerText,
									 resultsRoot["Peak2Absorb"].InnerText});
				peakList.Items.Add(lvPeakTwo);
			}

			if (numPeaks > 2)
			{
				ListViewItem lvPeakThree = new ListViewItem(
					new string[] { resultsRoot["Peak3Wavelen"].InnerText,
									 resultsRoot["Peak3Absorb"].InnerText});
				peakList.Items.Add(lvPeakThree);
			}

			if (numPeaks > 3)
			{
				ListViewItem lvPeakFour = new ListViewItem(
					new string[] { resultsRoot["Peak4Wavelen"].InnerText,
									 resultsRoot["Peak4Absorb"].InnerText});
				peakList.Items.Add(lvPeakFour);
			}
			printFont.Dispose();
			// Printing is allowed only once a result set has been shown, so xmlResult is from this
			// run.
			printButton.Enabled = true;
		}

		protected override Queue GetStatusAndData()
		{
			// The queue holds either one item (the status XML) or three (status, wavelengths,
			// values), depending on whether GetScanData returned data.
			Queue queue = new Queue();

			// ALWAYS cache up the status Xml
			queue.Enqueue(iRemoteFLR.StatusXml);
			// Now if there is any data, also queue that up
			float[] wavelengths = null;
			float[] values = null;
			if(iRemoteFLR.GetScanData(out wavelengths, out values))
			{
				queue.Enqueue(wavelengths);
				queue.Enqueue(values);
			}
			return queue;
		}

		protected override void AdditionalUpdateWithResidualQueue(Queue queue)
		{
			// Dequeue order must match the enqueue order in GetStatusAndData: wavelengths first,
			// then values.
			float[] wavelengths = (float[])queue.Dequeue();
			float[] values = (float[])queue.Dequeue();
			scanWavelengthsPlot.AppendPlotdata(SCANGROB, wavelengths, values);

		}

		// Gets invoked by the base class when we start a diagnostic
		protected override void OnDiagStarted()
		{
			// Locks every scan parameter while the instrument runs, so the inputs shown match the
			// running scan; OnDiagStopped re-enables the same set.
			zeroScanRadio.Enabled = false;
			sampleScanRadio.Enabled = false;
			scanGratingDropdown.Enabled = false;
			scanRate.Enabled = false;
			startWavelen.Enabled = false;
			endWavelen.Enabled = false;
			stationaryGratingDropdown.Enabled = false;
			fixedWavelen.Enabled = false;
			dataUnitsDropdown.Enabled = false;
			gain.Enabled = false;
		}

		// Gets invoked by the base class when we stop a diagnostic
		protected override void OnDiagStopped()
		{
			zeroScanRadio.Enabled = true;
			sampleScanRadio.Enabled = true;
			scanGratingDropdown.Enabled = true;
			scanRate.Enabled = true;
			startWavelen.Enabled = true;
			endWavelen.Enabled = true;
			stationaryGratingDropdown.Enabled = true;
			fixedWavelen.Enabled = true;
			dataUnitsDropdown.Enabled = true;
			gain.Enabled = true;
		}

		// Gets invoked by the base class when results are available (or ought to be)
		protected override void OnDiagResultsAvailable()
		{
			// Invoke the click on the results button - will expand the GUI
			if (!bShowResults)
				resultsButton_Click1(this, new EventArgs());
		}


#endregion

#region GUI Event Handlers
		private void resultsButton_Click1(object sender, System.EventArgs e)
		{
			bShowResults = !bShowResults;
			if (bShowResults) 
			{
				// Expanded height is 2.1 times the collapsed height, truncated to int, e.g. 300
				// becomes 630.
				this.heightShowResults = (int)(this.heightHideResults * 2.1);
				// A (0,0) MaximumSize means no maximum in Windows Forms. It must be cleared before
				// Height is raised, or the old fixed maximum would clamp the new height.
				this.MaximumSize = new Size(0,0);
				this.Height = this.heightShowResults;
				this.resultsButton.Text = Resources.GetString("CollapseResults");
				this.MinimumSize = new Size(widthHideResults,heightShowResults);
			}
			else
			{
				// Height is set back before the limits are re-fixed to the collapsed size.
				this.Height = this.heightHideResults;
				this.resultsButton.Text = Resources.GetString("ExpandResults");
				this.MinimumSize = new Size(widthHideResults,heightHideResults);
				this.MaximumSize = new Size(widthHideResults,heightHideResults);
			}
		}

		/// <summary>
		/// The function name and range come from the current controls, not from the run that
		/// produced xmlResult. The report holds the header, title, range line, peak text and plot
		/// image, printed landscape.
		/// </summary>
		private void printButton_Click(object sender, System.EventArgs e)
		{
			
			string strFunction;
			if (this.zeroScanRadio.Checked)
			{
				strFunction = ZEROSCAN;
			}
			else
			{
				strFunction = SAMPLESCAN;
			}
			// get the parameters used in this scan; as in Start, a field that is not a number prints nothing
			float	fScanStartWavelen, fScanEndWavelen, fScanRate;
			// A non-numeric field is logged and nothing is printed.
			try
			{
				fScanStartWavelen = Convert.ToSingle(this.startWavelen.Text, NumberFormatInfo.InvariantInfo);
				fScanEndWavelen   = Convert.ToSingle(this.endWavelen.Text, NumberFormatInfo.InvariantInfo);
				fScanRate         = Convert.ToSingle(this.scanRate.Text, NumberFormatInfo.InvariantInfo);
			}
			catch (Exception ex)
			{
				TraceLog.WriteException(ex);
				return;
			}

			AcquityPrintDocument document = new AcquityPrintDocument(strFunction);
			document.AddText(this.GetPrintHeader());
			StringBuilder	text = new StringBuilder();
			text.AppendFormat( Resources.GetString("ScanWavelengths_Title"), strFunction);
			text.AppendFormat( Resources.GetString("ScanWavelengths_Range"),
								fScanStartWavelen,
								fScanEndWavelen,
								fScanRate);

			document.AddText(text.ToString());

			document.AddText(FLRScanWavelengths.XmlResults(this.xmlResult));
			document.AddText("\r\n");

			Bitmap bitMap = this.scanWavelengthsPlot.GetImage();
			if (bitMap != null) 
				document.AddImage(bitMap, true);

			// Set the print in Landscape (for time plot)
			document.DefaultPageSettings.Landscape = true;

			PrintDialog printDlg = new PrintDialog();
			printDlg.Document = document;
			DialogResult result = printDlg.ShowDialog();
			// The document prints only when the user confirms the print dialog.
			if (result == DialogResult.OK)
			{
				document.PrinterSettings = printDlg.PrinterSettings;
				document.Print();
			}
		}

		/// <summary>
		/// Keeps the two gratings on opposite indices. Setting the other dropdown fires its
		/// handler. That handler asks for the index this dropdown already holds, so the chain stops
		/// after one round.
		/// </summary>
		private void scanGratingDropdown_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
			int scanselectedIndex = this.scanGratingDropdown.SelectedIndex;
			if(scanselectedIndex == 0)
				this.stationaryGratingDropdown.SelectedIndex = 1;
			else
				this.stationaryGratingDropdown.SelectedIndex = 0;
            
			this.AdjustScanRange();
		}

		private void stationaryGratingDropdown_SelectedIndexChanged(object sender, System.EventArgs e)
		{

			int scanselectedIndex = this.stationaryGratingDropdown.SelectedIndex;
			// Mirror of scanGratingDropdown_SelectedIndexChanged: stationary 0 forces scan 1, and
			// anything else forces scan 0.
			if(scanselectedIndex == 0)
				this.scanGratingDropdown.SelectedIndex = 1;
			else
				this.scanGratingDropdown.SelectedIndex = 0;
            
			this.AdjustScanRange();
		}

		private bool AdjustScanRange()
		{

			// True when start or end had to be moved into range. The event handlers ignore it.
			bool bCropped = false;

			// With scan grating index 0 the range is fixed+10 to 900 and fixed may be 200 to 890.
			// Otherwise the range is 200 to fixed−10 and fixed may be 210 to 900. Either way at
			// least 10 nm separate fixed from the scan range.
			float fMax = 0;
			float fMin = 0;
			// determine the grating to which we refer to determine maximum and minimum values.
			//
			// refer to the fixed grating wavelength
			if(this.scanGratingDropdown.SelectedIndex == 0)
			{
				this.fixedWavelen.Minimum = 200;
				this.fixedWavelen.Maximum = 890;

				fMin = this.fixedWavelen.Value + 10;
				fMax = 900;
			}
				// refer to the scan grating wavelength
			else
			{
				this.fixedWavelen.Minimum = 210;
				this.fixedWavelen.Maximum = 900;

				fMin = 200;
				fMax = this.fixedWavelen.Value - 10;
			}


			// check that the start wavelength is within the min/ max range.
			if(  ( this.startWavelen.Value < fMin)
				||(this.startWavelen.Value > fMax))
			{
				//message box that the value has been adjusted
				this.startWavelen.Value = fMin;
				// Out-of-range start snaps to the range minimum, e.g. scan index 1 with fixed 365
				// gives 200 to 355, so start 375 becomes 200 and a message is shown.
				StringBuilder buf = new StringBuilder();
				buf.AppendFormat( Resources.GetString("ScanWavelenghts_StartWavelengthRange_Error"),
					fMin, fMax);
				AcquityMessageBox.Show( 1,
					buf.ToString(),
					Resources.GetString("ScanWavelenghts_Error_Caption"),
					MessageBoxButtons.OK,
					AcquityMessageBox.MessageType.Default);
				bCropped = true;
			}

			// always adjust the limits and the tooltip
			this.startWavelen.Minimum = fMin;
			// Limits are replaced even when no value moved, so later typed entries are checked
			// against the new range.
			this.startWavelen.Maximum = fMax;


			// set the end wavelen range
			// check that the end wavelength is within the min/ max range.
			if(  ( this.endWavelen.Value < fMin)
				||(this.endWavelen.Value > fMax))
			{
				//message box that the value has been adjusted
				this.endWavelen.Value = fMax;
				// Out-of-range end snaps to the range maximum; in the example above end 475
				// becomes 355 with a second message.
				StringBuilder buf = new StringBuilder();
				buf.AppendFormat( Resources.GetString("ScanWavelenghts_EndWavelengthRange_Error"),
					fMin, fMax);
				AcquityMessageBox.Show( 1,
					buf.ToString(),
					Resources.GetString("ScanWavelenghts_Error_Caption"),
					MessageBoxButtons.OK,
					AcquityMessageBox.MessageType.Default);

				bCropped = true;
			}

			// always adjust the limits and the tooltip
			this.endWavelen.Minimum = fMin;
			this.endWavelen.Maximum = fMax;

			return bCropped;
		}

		/// <summary>
		/// Re-derives the start/end range whenever the fixed wavelength may have been edited.
		/// </summary>
		private void fixedWavelen_LostFocus(object sender, System.EventArgs e)
		{
			this.AdjustScanRange();
		}
#endregion
		/// <summary>
		/// Write out the Xml in something that is more readable by the science person.
		/// </summary>
		/// <param name="xmlIn">Xml.</param>
		/// <returns>stuff in a text document.</returns>
		private static string XmlResults(string xmlIn)
		{
			// required to display the incomming Xml as text.
			StringBuilder xmlOut = new StringBuilder();

			XmlDocument inDocument = new XmlDocument();
			// A null resolver stops LoadXml from fetching external DTDs or entities referenced by
			// the results text.
			inDocument.XmlResolver = null;
			inDocument.LoadXml(xmlIn);
			XmlNode inRoot = inDocument.DocumentElement;

			// Now turn the incoming Xml into something readable
			int nNumPeaks = Convert.ToInt32(inRoot["NumberOfPeaks"].InnerText);

			// check for at least one peak
			if(nNumPeaks > 0)
			{
				// Each peak yields a numbered heading and a line with its wavelength, value and
				// the shared SignalUnits element, capped at four peaks as in DisplayResults.
				xmlOut.AppendFormat(Resources.GetString("ScanWavelengths_Peak"),1);
				xmlOut.AppendFormat(Resources.GetString("ScanWavelengths_Wavelength"), 
					inRoot["Peak1Wavelen"].InnerText,
					inRoot["Peak1Absorb"].InnerText,
					inRoot["SignalUnits"].InnerText);
			}

			// check for more than one peak
			if(nNumPeaks > 1)
			{
				xmlOut.AppendFormat(Resources.GetString("ScanWavelengths_Peak"),2);
				xmlOut.AppendFormat(Resources.GetString("ScanWavelengths_Wavelength"), 
					inRoot["Peak2Wavelen"].InnerText,
					inRoot["Peak2Absorb"].InnerText,
					inRoot["SignalUnits"].InnerText);
			}

			// check for more than two peaks
			if(nNumPeaks > 2)
			{
				xmlOut.AppendFormat(Resources.GetString("ScanWavelengths_Peak"),3);
				xmlOut.AppendFormat(Resources.GetString("ScanWavelengths_Wavelength"), 
					inRoot["Peak3Wavelen"].InnerText,
					inRoot["Peak3Absorb"].InnerText,
					inRoot["SignalUnits"].InnerText);
			}

			// check for more than three peaks
			if(nNumPeaks > 3)
			{
				xmlOut.AppendFormat(Resources.GetString("ScanWavelengths_Peak"),4);
				xmlOut.AppendFormat(Resources.GetString("ScanWavelengths_Wavelength"), 
					inRoot["Peak4Wavelen"].InnerText,
					inRoot["Peak4Absorb"].InnerText,
					inRoot["SignalUnits"].InnerText);
			}
			
			return xmlOut.ToString();

		}
		/// <summary>
		/// Xml to text
		/// </summary>
		/// <param name="xmlIn">Incomming Xml</param>
		/// <returns>Fancy Text</returns>
		static public string XmlToText(string xmlIn)
		{
			// Prefixes the peak text with a title chosen by instrument type. Any exception is
			// logged and the input XML is returned unchanged.
			try
			{
				StringBuilder txtOut = new StringBuilder();

				// Need to know if this is a 2475 or 2996
				bool b2475 = Identity.Info().InstrumentType == "W2475";
				if(b2475) 
					txtOut.Append(Resources.GetString("ProductName2475") + ": " + Resources.GetString("Scan") + "\r\n");
				else 
					txtOut.Append(Resources.GetString("ScanWavelengths_Title2"));
				
				txtOut.Append(XmlResults(xmlIn));

				return txtOut.ToString();
			}
			catch(System.Exception exc)
			{
				TraceLog.WriteException(exc);
			}
			// just send back the raw Xml
			return xmlIn;
		}

		private void resultsPanel_Resize(object sender, System.EventArgs e)
		{
			// Gives the peak list 90% of the panel height below its top. Multiplying before
			// dividing keeps integer precision: panel 300 and top 100 give 9*200/10 = 180.
			this.peakList.Height = 9 * (this.resultsPanel.Height - this.peakList.Top) / 10;
		}
	}
}

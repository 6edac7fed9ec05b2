using System;
using System.Drawing;
using System.Windows.Forms;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
	/// <summary>
	/// The detector's top page in the console: the page toolbar and the buttons that open the
	/// detector's dialogs.
	/// </summary>
	public class W2475TopForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Page toolbar; the form manager hooks its ToolButtonClick to the console's show-system handler.
		/// </summary>
		public Talrelor.ACQUITY.ConsoleToolBar toolBar;
		private System.Windows.Forms.Label titleLabel;
		private System.Windows.Forms.Button scanWavelengthsButton;
		private System.Windows.Forms.Button filterPositionButton;
		private System.ComponentModel.IContainer components = null;

		private IRemoteFLR iRemoteFLR = null;

		public W2475TopForm(IRemoteFLR iRemote)
		{
			InitializeComponent();
			iRemoteFLR = iRemote;
			if (iRemoteFLR != null)
				titleLabel.Text = iRemoteFLR.ProductName;
			// The dialogs talk to the detector, so they need its remote interface.
			scanWavelengthsButton.Enabled = (iRemoteFLR != null);
			filterPositionButton.Enabled = (iRemoteFLR != null);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.toolBar = new Talrelor.ACQUITY.ConsoleToolBar();
			this.titleLabel = new System.Windows.Forms.Label();
			this.scanWavelengthsButton = new System.Windows.Forms.Button();
			this.filterPositionButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// toolBar
			// 
			this.toolBar.Dock = System.Windows.Forms.DockStyle.Top;
			this.toolBar.Name = "toolBar";
			this.toolBar.AddButton(Talrelor.ACQUITY.ConsoleToolBar.ToolButton.Button1, Resources.GetString("ToolTip_SystemButton"), "FLR_System");
			// 
			// titleLabel
			// 
			this.titleLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.titleLabel.Location = new System.Drawing.Point(16, 56);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(400, 24);
			// 
			// scanWavelengthsButton
			// 
			this.scanWavelengthsButton.Location = new System.Drawing.Point(16, 96);
			this.scanWavelengthsButton.Name = "scanWavelengthsButton";
			this.scanWavelengthsButton.Size = new System.Drawing.Size(160, 28);
			this.scanWavelengthsButton.Text = Resources.GetString("TopForm_ScanWavelengths");
			this.scanWavelengthsButton.Click += new System.EventHandler(this.scanWavelengthsButton_Click);
			// 
			// filterPositionButton
			// 
			this.filterPositionButton.Location = new System.Drawing.Point(16, 132);
			this.filterPositionButton.Name = "filterPositionButton";
			this.filterPositionButton.Size = new System.Drawing.Size(160, 28);
			this.filterPositionButton.Text = Resources.GetString("TopForm_FilterPosition");
			this.filterPositionButton.Click += new System.EventHandler(this.filterPositionButton_Click);
			// 
			// W2475TopForm
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
			this.ClientSize = new System.Drawing.Size(640, 400);
			this.ControlBox = false;
			this.Controls.Add(this.filterPositionButton);
			this.Controls.Add(this.scanWavelengthsButton);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.toolBar);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.ForeColor = System.Drawing.Color.Navy;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "W2475TopForm";
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
		}
		#endregion

		private void scanWavelengthsButton_Click(object sender, System.EventArgs e)
		{
			// The diagnostic dialog is modal and ends through its own Close button.
			using (FLRScanWavelengths scanWavelengths = new FLRScanWavelengths(iRemoteFLR))
				scanWavelengths.ShowDialog();
		}

		private void filterPositionButton_Click(object sender, System.EventArgs e)
		{
			ShowFilterPositionDialog();
		}

		/// <summary>
		/// Opens the filter position dialog on the detector's current position and sends the
		/// chosen one on OK.
		/// </summary>
		internal void ShowFilterPositionDialog()
		{
			using (FLRFilterPositionForm filterPositionForm = new FLRFilterPositionForm())
			{
				filterPositionForm.FilterPosition = iRemoteFLR.FilterPosition;
				if (filterPositionForm.ShowDialog() == DialogResult.OK)
					iRemoteFLR.FilterPosition = filterPositionForm.FilterPosition;
			}
		}
	}
}

using System;
using System.Drawing;
using System.Windows.Forms;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
	/// <summary>
	/// The detector's interactive display page: its live state (the detector's status control) and
	/// its filter position, read from the remote interface once a second while shown. A click on
	/// the filter position opens the top page's filter position dialog.
	/// </summary>
	public class FLRSchematicForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Page toolbar; the form manager hooks its ToolButtonClick to the console's show-system handler.
		/// </summary>
		public Talrelor.ACQUITY.ConsoleToolBar toolbar;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Timer timer1;
		private FLRStatusControl statusControl;
		private System.Windows.Forms.Label filterPositionLabel;

		private IRemoteFLR iRemoteFLR = null;
		private W2475TopForm topForm = null;

		public FLRSchematicForm(IRemoteFLR iRemote, W2475TopForm topForm)
		{
			iRemoteFLR = iRemote;
			this.topForm = topForm;
			InitializeComponent();
			RefreshFilterPosition();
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
			this.components = new System.ComponentModel.Container();
			this.toolbar = new Talrelor.ACQUITY.ConsoleToolBar();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.statusControl = new FLRStatusControl(iRemoteFLR, false);
			this.filterPositionLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// toolbar
			// 
			this.toolbar.Dock = System.Windows.Forms.DockStyle.Top;
			this.toolbar.Name = "toolbar";
			this.toolbar.AddButton(Talrelor.ACQUITY.ConsoleToolBar.ToolButton.Button1, Resources.GetString("ToolTip_SystemButton"), "FLR_System");
			// 
			// timer1
			// 
			this.timer1.Interval = 1000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// statusControl
			// 
			this.statusControl.Location = new System.Drawing.Point(16, 48);
			this.statusControl.Name = "statusControl";
			// 
			// filterPositionLabel
			// 
			this.filterPositionLabel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.filterPositionLabel.Location = new System.Drawing.Point(20, 152);
			this.filterPositionLabel.Name = "filterPositionLabel";
			this.filterPositionLabel.Size = new System.Drawing.Size(400, 20);
			this.filterPositionLabel.Click += new System.EventHandler(this.filterPositionLabel_Click);
			// 
			// FLRSchematicForm
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
			this.ClientSize = new System.Drawing.Size(640, 400);
			this.ControlBox = false;
			this.Controls.Add(this.filterPositionLabel);
			this.Controls.Add(this.statusControl);
			this.Controls.Add(this.toolbar);
			this.Font = new System.Drawing.Font("Tahoma", 9.75F);
			this.ForeColor = System.Drawing.Color.Navy;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "FLRSchematicForm";
			this.ShowInTaskbar = false;
			this.VisibleChanged += new System.EventHandler(this.FLRSchematicForm_VisibleChanged);
			this.ResumeLayout(false);
		}
		#endregion

		private void RefreshFilterPosition()
		{
			string filterPosition = "";
			try
			{
				if (iRemoteFLR != null)
					filterPosition = iRemoteFLR.FilterPositionText;
			}
			catch (Exception ex)
			{
				TraceLog.WriteException(ex);
			}
			filterPositionLabel.Text = Resources.GetString("Schematic_FilterPosition") + " " + filterPosition;
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			RefreshFilterPosition();
		}

		private void FLRSchematicForm_VisibleChanged(object sender, System.EventArgs e)
		{
			// Polls only while the page is shown.
			timer1.Enabled = Visible;
			if (Visible)
				RefreshFilterPosition();
		}

		private void filterPositionLabel_Click(object sender, System.EventArgs e)
		{
			if (iRemoteFLR != null && topForm != null)
			{
				topForm.ShowFilterPositionDialog();
				RefreshFilterPosition();
			}
		}
	}
}

using System;
using System.Drawing;
using System.Windows.Forms;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
	/// <summary>
	/// The detector's interactive display page: its live state, read from the remote interface
	/// once a second while shown. A click on the filter position opens the top page's filter
	/// position dialog.
	/// </summary>
	public class FLRSchematicForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Page toolbar; the form manager hooks its ToolButtonClick to the console's show-system handler.
		/// </summary>
		public Talrelor.ACQUITY.ConsoleToolBar toolbar;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Label stateLabel;
		private System.Windows.Forms.Label lampLabel;
		private System.Windows.Forms.Label excitationLabel;
		private System.Windows.Forms.Label emissionLabel;
		private System.Windows.Forms.Label gainLabel;
		private System.Windows.Forms.Label filterPositionLabel;

		private IRemoteFLR iRemoteFLR = null;
		private W2475TopForm topForm = null;

		public FLRSchematicForm(IRemoteFLR iRemote, W2475TopForm topForm)
		{
			InitializeComponent();
			iRemoteFLR = iRemote;
			this.topForm = topForm;
			RefreshStatus();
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
			this.stateLabel = new System.Windows.Forms.Label();
			this.lampLabel = new System.Windows.Forms.Label();
			this.excitationLabel = new System.Windows.Forms.Label();
			this.emissionLabel = new System.Windows.Forms.Label();
			this.gainLabel = new System.Windows.Forms.Label();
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
			// stateLabel
			// 
			this.stateLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.stateLabel.Location = new System.Drawing.Point(16, 56);
			this.stateLabel.Name = "stateLabel";
			this.stateLabel.Size = new System.Drawing.Size(400, 24);
			// 
			// lampLabel
			// 
			this.lampLabel.Location = new System.Drawing.Point(16, 88);
			this.lampLabel.Name = "lampLabel";
			this.lampLabel.Size = new System.Drawing.Size(400, 20);
			// 
			// excitationLabel
			// 
			this.excitationLabel.Location = new System.Drawing.Point(16, 112);
			this.excitationLabel.Name = "excitationLabel";
			this.excitationLabel.Size = new System.Drawing.Size(400, 20);
			// 
			// emissionLabel
			// 
			this.emissionLabel.Location = new System.Drawing.Point(16, 136);
			this.emissionLabel.Name = "emissionLabel";
			this.emissionLabel.Size = new System.Drawing.Size(400, 20);
			// 
			// gainLabel
			// 
			this.gainLabel.Location = new System.Drawing.Point(16, 160);
			this.gainLabel.Name = "gainLabel";
			this.gainLabel.Size = new System.Drawing.Size(400, 20);
			// 
			// filterPositionLabel
			// 
			this.filterPositionLabel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.filterPositionLabel.Location = new System.Drawing.Point(16, 184);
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
			this.Controls.Add(this.gainLabel);
			this.Controls.Add(this.emissionLabel);
			this.Controls.Add(this.excitationLabel);
			this.Controls.Add(this.lampLabel);
			this.Controls.Add(this.stateLabel);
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

		/// <summary>
		/// Reads the displayed values from the remote interface; without one only the labels are shown.
		/// </summary>
		private void RefreshStatus()
		{
			string state = "", lamp = "", excitation = "", emission = "", gain = "", filterPosition = "";
			try
			{
				if (iRemoteFLR != null)
				{
					state = iRemoteFLR.IsOnLine ? iRemoteFLR.StatusState : Resources.GetString("TUVControlPanel_NotConnected");
					lamp = iRemoteFLR.LampState;
					Channel channelA = iRemoteFLR.ChannelA;
					excitation = channelA.excitationWavelength;
					emission = channelA.emissionWavelength;
					gain = iRemoteFLR.Gain;
					filterPosition = iRemoteFLR.FilterPositionText;
				}
			}
			catch (Exception ex)
			{
				TraceLog.WriteException(ex);
			}
			stateLabel.Text = Resources.GetString("Status_State") + " " + state;
			lampLabel.Text = Resources.GetString("Status_Lamp") + " " + lamp;
			excitationLabel.Text = String.Format(Resources.GetString("Schematic_Excitation"), excitation);
			emissionLabel.Text = String.Format(Resources.GetString("Schematic_Emission"), emission);
			gainLabel.Text = Resources.GetString("Status_Gain") + " " + gain;
			filterPositionLabel.Text = Resources.GetString("Schematic_FilterPosition") + " " + filterPosition;
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			RefreshStatus();
		}

		private void FLRSchematicForm_VisibleChanged(object sender, System.EventArgs e)
		{
			// Polls only while the page is shown.
			timer1.Enabled = Visible;
			if (Visible)
				RefreshStatus();
		}

		private void filterPositionLabel_Click(object sender, System.EventArgs e)
		{
			if (iRemoteFLR != null && topForm != null)
			{
				topForm.ShowFilterPositionDialog();
				RefreshStatus();
			}
		}
	}
}

/*
 * Shows a detector's name, state, lamp, channel A excitation and emission wavelengths and gain as
 * labelled text, all read from an IRemoteFLR. The constructor fills the labels once; after that a
 * one-second timer refills them, and the timer runs only while the control is visible. Each
 * refresh reads the values in one try block, so a failing read is logged and the labels show what
 * was read before it, with blanks for the rest.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
	/// <summary>
	/// Status control the console shows for the detector: name, state, lamp, channel A
	/// wavelengths and gain, read from the remote interface once a second while shown.
	/// </summary>
	public class FLRStatusControl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.Label stateLabel;
		private System.Windows.Forms.Label lampLabel;
		private System.Windows.Forms.Label wavelengthLabel;
		private System.Windows.Forms.Label gainLabel;

		/// <summary>
		/// When null, every value stays blank and only the captions are shown.
		/// </summary>
		private IRemoteFLR iRemoteFLR = null;
		/// <summary>
		/// True shows the remote's Name and false its ProductName.
		/// </summary>
		private bool useLongName = false;

		public FLRStatusControl(IRemoteFLR iRemote, bool useLongName)
		{
			InitializeComponent();
			iRemoteFLR = iRemote;
			this.useLongName = useLongName;
			// InitializeComponent must run first, since it creates the labels this writes to.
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.nameLabel = new System.Windows.Forms.Label();
			this.stateLabel = new System.Windows.Forms.Label();
			this.lampLabel = new System.Windows.Forms.Label();
			this.wavelengthLabel = new System.Windows.Forms.Label();
			this.gainLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// timer1
			// 
			this.timer1.Interval = 1000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// nameLabel
			// 
			this.nameLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.nameLabel.Location = new System.Drawing.Point(4, 4);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(232, 18);
			// 
			// stateLabel
			// 
			this.stateLabel.Location = new System.Drawing.Point(4, 24);
			this.stateLabel.Name = "stateLabel";
			this.stateLabel.Size = new System.Drawing.Size(232, 16);
			// 
			// lampLabel
			// 
			this.lampLabel.Location = new System.Drawing.Point(4, 42);
			this.lampLabel.Name = "lampLabel";
			this.lampLabel.Size = new System.Drawing.Size(232, 16);
			// 
			// wavelengthLabel
			// 
			this.wavelengthLabel.Location = new System.Drawing.Point(4, 60);
			this.wavelengthLabel.Name = "wavelengthLabel";
			this.wavelengthLabel.Size = new System.Drawing.Size(232, 16);
			// 
			// gainLabel
			// 
			this.gainLabel.Location = new System.Drawing.Point(4, 78);
			this.gainLabel.Name = "gainLabel";
			this.gainLabel.Size = new System.Drawing.Size(232, 16);
			// 
			// FLRStatusControl
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.stateLabel);
			this.Controls.Add(this.lampLabel);
			this.Controls.Add(this.wavelengthLabel);
			this.Controls.Add(this.gainLabel);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.ForeColor = System.Drawing.Color.Navy;
			this.Name = "FLRStatusControl";
			this.Size = new System.Drawing.Size(240, 98);
			this.VisibleChanged += new System.EventHandler(this.FLRStatusControl_VisibleChanged);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Reads the displayed values from the remote interface; without one only the labels are shown.
		/// </summary>
		private void RefreshStatus()
		{
			// These start empty on each call, so a missing remote or a failed read overwrites the
			// old text with blanks.
			string name = "", state = "", lamp = "", excitation = "", emission = "", gain = "";
			try
			{
				if (iRemoteFLR != null)
				{
					name = useLongName ? iRemoteFLR.Name : iRemoteFLR.ProductName;
					// When the detector is offline, its not-connected text is shown instead of
					// StatusState.
					state = iRemoteFLR.IsOnLine ? iRemoteFLR.StatusState : Resources.GetString("TUVControlPanel_NotConnected");
					lamp = iRemoteFLR.LampState;
					Channel channelA = iRemoteFLR.ChannelA;
					excitation = channelA.excitationWavelength;
					emission = channelA.emissionWavelength;
					gain = iRemoteFLR.Gain;
				}
			}
			catch (Exception ex)
			{
				// The exception is not rethrown, so the labels below are still written.
				TraceLog.WriteException(ex);
			}
			nameLabel.Text = name;
			stateLabel.Text = Resources.GetString("Status_State") + " " + state;
			lampLabel.Text = Resources.GetString("Status_Lamp") + " " + lamp;
			// Excitation and emission are passed as the format's first and second arguments.
			wavelengthLabel.Text = String.Format(Resources.GetString("Status_Wavelengths"), excitation, emission);
			gainLabel.Text = Resources.GetString("Status_Gain") + " " + gain;
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			RefreshStatus();
		}

		private void FLRStatusControl_VisibleChanged(object sender, System.EventArgs e)
		{
			// Polls only while the control is shown.
			timer1.Enabled = Visible;
			// Refreshes at once on being shown, so values are not up to a second old.
			if (Visible)
				RefreshStatus();
		}
	}
}

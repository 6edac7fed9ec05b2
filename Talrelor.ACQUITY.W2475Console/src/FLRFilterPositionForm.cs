/*
 * Shows a dialog where the user picks one of four filter positions with radio buttons, and hands
 * the choice back through FilterPosition. The caller sets FilterPosition before showing the form,
 * which checks the matching radio button. On OK, from either the button or the toolbar,
 * okButton_Click copies the checked button into filterPosition, sets DialogResult and closes;
 * Cancel closes without touching filterPosition. Activated and Deactivate swap the F1 help
 * context: activation saves the help file and keyword already in effect and installs this form's,
 * and deactivation puts the saved pair back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
	/// <summary>	
	/// This is the FLR filter position parameter form.
	/// note that the parapmeters are set just before okbutton is closed.
	/// </summary>
	public class FLRFilterPositionForm : System.Windows.Forms.Form
	{
		private Talrelor.ACQUITY.ConsoleLabel filterPositionLabel;
		private System.Windows.Forms.ImageList imageList1;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Together with keyword, holds the help context that was in effect when this form was
		/// activated, so Deactivate can restore it.
		/// </summary>
		private string filename;
		private string keyword;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private Talrelor.ACQUITY.ParameterToolbar toolBar1;
		private Talrelor.ACQUITY.ConsoleRadioButton filterPositionNone;
		private Talrelor.ACQUITY.ConsoleRadioButton filterPositionOrder;
		private Talrelor.ACQUITY.ConsoleRadioButton filterPositionErbium;
		private Talrelor.ACQUITY.ConsoleRadioButton filterPositionShutter;
		/// <summary>
		/// The value the caller reads after the dialog returns; only the FilterPosition setter and
		/// okButton_Click change it, and it starts as None.
		/// </summary>
		private Talrelor.ACQUITY.Remote.FLRFilterPosition filterPosition = Talrelor.ACQUITY.Remote.FLRFilterPosition.None;
		public Talrelor.ACQUITY.Remote.FLRFilterPosition FilterPosition
		{
			// Stores the value and checks the matching radio button; a value outside the four
			// cases is stored but no radio button is checked.
			set
			{
				filterPosition = value;
				switch (filterPosition)
				{
				case Talrelor.ACQUITY.Remote.FLRFilterPosition.None:
					filterPositionNone.Checked = true;
					break;
				case Talrelor.ACQUITY.Remote.FLRFilterPosition.Order:
					filterPositionOrder.Checked = true;
					break;
				case Talrelor.ACQUITY.Remote.FLRFilterPosition.Erbium:
					filterPositionErbium.Checked = true;
					break;
				case Talrelor.ACQUITY.Remote.FLRFilterPosition.Shutter:
					filterPositionShutter.Checked = true;
					break;
				}
			}
			get
			{
				return( filterPosition );
			}
		}
		/// <summary>
		/// These three are filled in the constructor from Identity and stay null if that lookup
		/// throws.
		/// </summary>
		private string parentHelpFile = null;
		private string helpFile = null;
		private string helpKeyword = null;
		/// <summary>
		/// Constructor.
		/// </summary>
		public FLRFilterPositionForm()
		{
			try
			{
				InitializeComponent();
				// Help support.
				Talrelor.ACQUITY.IdentityInfo identity = Talrelor.ACQUITY.Identity.Info();
				parentHelpFile = identity.HelpFile + ".chm";
				// The sub-file name gets a ".chm::" suffix, while the parent file only gets
				// ".chm".
				helpFile = identity.HelpSubFile + ".chm::";
				helpKeyword = identity.HelpKeyword("console_scan_wavelengths");
			}
			catch (Exception)
			{
			}
		}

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FLRFilterPositionForm));
			this.filterPositionLabel = new Talrelor.ACQUITY.ConsoleLabel();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.toolBar1 = new Talrelor.ACQUITY.ParameterToolbar();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.filterPositionNone = new Talrelor.ACQUITY.ConsoleRadioButton();
			this.filterPositionOrder = new Talrelor.ACQUITY.ConsoleRadioButton();
			this.filterPositionErbium = new Talrelor.ACQUITY.ConsoleRadioButton();
			this.filterPositionShutter = new Talrelor.ACQUITY.ConsoleRadioButton();
			((System.ComponentModel.ISupportInitialize)(this.filterPositionLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.toolBar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.filterPositionNone)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.filterPositionOrder)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.filterPositionErbium)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.filterPositionShutter)).BeginInit();
			this.SuspendLayout();
			// 
			// filterPositionLabel
			// 
			this.filterPositionLabel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(223)), ((System.Byte)(238)));
			this.filterPositionLabel.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Gradient;
			this.filterPositionLabel.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.BoldBanner;
			this.filterPositionLabel.DecimalPlaces = -1;
			this.filterPositionLabel.Exclusive = false;
			resources.ApplyResources(this.filterPositionLabel, "filterPositionLabel");
			this.filterPositionLabel.ForeColor = System.Drawing.Color.Navy;
			this.filterPositionLabel.Name = "filterPositionLabel";
			this.filterPositionLabel.NumericFormat = Talrelor.ACQUITY.ConsoleLabel.NumericFormatEnum.Exponential;
			this.filterPositionLabel.Offline = false;
			this.filterPositionLabel.WordWrap = false;
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			this.imageList1.Images.SetKeyName(2, "");
			// 
			// toolBar1
			// 
			this.toolBar1.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
			this.toolBar1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(223)), ((System.Byte)(238)));
			resources.ApplyResources(this.toolBar1, "toolBar1");
			this.toolBar1.CausesValidation = false;
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.Click += new System.EventHandler(this.toolBar1_Click);
			// 
			// okButton
			// 
			this.okButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.okButton, "okButton");
			this.okButton.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(239)), ((System.Byte)(239)), ((System.Byte)(222)));
			this.okButton.Name = "okButton";
			this.okButton.TabStop = false;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.CausesValidation = false;
			this.cancelButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(239)), ((System.Byte)(239)), ((System.Byte)(222)));
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabStop = false;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// filterPositionNone
			// 
			resources.ApplyResources(this.filterPositionNone, "filterPositionNone");
			this.filterPositionNone.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(223)), ((System.Byte)(238)));
			this.filterPositionNone.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Gradient;
			this.filterPositionNone.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.BoldBigLabel;
			this.filterPositionNone.Exclusive = false;
			this.filterPositionNone.ForeColor = System.Drawing.Color.Navy;
			this.filterPositionNone.HasError = false;
			this.filterPositionNone.Name = "filterPositionNone";
			this.filterPositionNone.Offline = false;
			this.filterPositionNone.TabStop = true;
			this.filterPositionNone.ToolTip = "";
			this.filterPositionNone.UseVisualStyleBackColor = false;
			// 
			// filterPositionOrder
			// 
			resources.ApplyResources(this.filterPositionOrder, "filterPositionOrder");
			this.filterPositionOrder.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(223)), ((System.Byte)(238)));
			this.filterPositionOrder.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Gradient;
			this.filterPositionOrder.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.BoldBigLabel;
			this.filterPositionOrder.Exclusive = false;
			this.filterPositionOrder.ForeColor = System.Drawing.Color.Navy;
			this.filterPositionOrder.HasError = false;
			this.filterPositionOrder.Name = "filterPositionOrder";
			this.filterPositionOrder.Offline = false;
			this.filterPositionOrder.TabStop = true;
			this.filterPositionOrder.ToolTip = "";
			this.filterPositionOrder.UseVisualStyleBackColor = false;
			// 
			// filterPositionErbium
			// 
			resources.ApplyResources(this.filterPositionErbium, "filterPositionErbium");
			this.filterPositionErbium.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(223)), ((System.Byte)(238)));
			this.filterPositionErbium.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Gradient;
			this.filterPositionErbium.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.BoldBigLabel;
			this.filterPositionErbium.Exclusive = false;
			this.filterPositionErbium.ForeColor = System.Drawing.Color.Navy;
			this.filterPositionErbium.HasError = false;
			this.filterPositionErbium.Name = "filterPositionErbium";
			this.filterPositionErbium.Offline = false;
			this.filterPositionErbium.TabStop = true;
			this.filterPositionErbium.ToolTip = "";
			this.filterPositionErbium.UseVisualStyleBackColor = false;
			// 
			// filterPositionShutter
			// 
			resources.ApplyResources(this.filterPositionShutter, "filterPositionShutter");
			this.filterPositionShutter.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(223)), ((System.Byte)(238)));
			this.filterPositionShutter.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Gradient;
			this.filterPositionShutter.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.BoldBigLabel;
			this.filterPositionShutter.Exclusive = false;
			this.filterPositionShutter.ForeColor = System.Drawing.Color.Navy;
			this.filterPositionShutter.HasError = false;
			this.filterPositionShutter.Name = "filterPositionShutter";
			this.filterPositionShutter.Offline = false;
			this.filterPositionShutter.TabStop = true;
			this.filterPositionShutter.ToolTip = "";
			this.filterPositionShutter.UseVisualStyleBackColor = false;
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(223)), ((System.Byte)(238)));
			this.ControlBox = false;
			this.Controls.Add(this.filterPositionShutter);
			this.Controls.Add(this.filterPositionErbium);
			this.Controls.Add(this.filterPositionOrder);
			this.Controls.Add(this.filterPositionNone);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.toolBar1);
			this.Controls.Add(this.filterPositionLabel);
			this.Cursor = System.Windows.Forms.Cursors.Hand;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FLRFilterPositionForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Deactivate += new System.EventHandler(this.FLRFilterPositionForm_Deactivate);
			this.Activated += new System.EventHandler(this.FLRFilterPositionForm_Activated);
			((System.ComponentModel.ISupportInitialize)(this.filterPositionLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.toolBar1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.filterPositionNone)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.filterPositionOrder)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.filterPositionErbium)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.filterPositionShutter)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Button click event handler for toolbar enable button.
		/// </summary>
		private void toolBar1_Click(object sender, System.EventArgs e)
		{
			ParameterToolbar toolBar = sender as ParameterToolbar;
			if (toolBar != null)
			{
				// The toolbar's Tag names the button pressed; a tag other than "ok", "cancel" or
				// "help" does nothing.
				switch ((string)toolBar.Tag)
				{
				case "ok":
					//Set to Focus on Ok button so that all default entries get entered into the form
					okButton.Focus();
					// Runs the same handler as the OK button, so toolbar and button share one path
					// for copying the selection.
					okButton_Click(sender, e);
					break;
				case "cancel":
					cancelButton_Click( sender, e );
					break;
				case "help":
					// Invoke the context sensitive help manager.
					F1HelpFilter.ShowContextHelp();
					break;
				}
			}
		}

		private void okButton_Click(object sender, System.EventArgs e)
		{
			// The checks run in order, so if several buttons were checked the last one wins
			// (Shutter over Erbium, and so on); if none is checked, filterPosition keeps its
			// previous value.
			if( filterPositionNone.Checked  ) filterPosition = Talrelor.ACQUITY.Remote.FLRFilterPosition.None;
			if( filterPositionOrder.Checked ) filterPosition = Talrelor.ACQUITY.Remote.FLRFilterPosition.Order;
			if( filterPositionErbium.Checked) filterPosition = Talrelor.ACQUITY.Remote.FLRFilterPosition.Erbium;
			if( filterPositionShutter.Checked)filterPosition = Talrelor.ACQUITY.Remote.FLRFilterPosition.Shutter;

			this.DialogResult = DialogResult.OK;
            Close();
		}

		//Revert back to original values.
		private void cancelButton_Click(object sender, System.EventArgs e)
		{
            // filterPosition is left alone, so FilterPosition still returns what the caller set,
            // or None if it set nothing.
            this.DialogResult = DialogResult.Cancel;
            Close();
		}

	
		/// <summary>
		/// Sets the Help keyword and Help file.
		/// </summary>
		private void FLRFilterPositionForm_Activated(object sender, System.EventArgs e)
		{
			// get the previous help id...
			F1HelpFilter.GetHelpID( ref filename, ref keyword );
	
			// sets the help id for this form...
			F1HelpFilter.SetHelpID( this, helpFile, helpKeyword, parentHelpFile );
		}

		/// <summary>
		/// Resets the Help keyword and Help file.
		/// </summary>
		private void FLRFilterPositionForm_Deactivate(object sender, System.EventArgs e)
		{
			// reset the previous help id...
			F1HelpFilter.SetPreviousHelpID( filename, keyword );		
		}
	}
}

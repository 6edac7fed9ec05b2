/*
 * Shows one check box that mirrors the lampOn flag of an FLRStartupParameters object. Apply copies
 * the flag from the settings into the check box, and Retrieve writes the check box state back, so
 * a caller fills the control with Apply and reads the user's choice with Retrieve.
 */
using System.Windows.Forms;
using Talrelor.Controls;
using System.Drawing;



namespace Talrelor.ACQUITY
{
	/// <summary>
	/// Control for the lamp startup setting.
	/// </summary>
	public class FLREquilControl : System.Windows.Forms.UserControl
	{
        private ConsoleCheckBox lampOn;
        private System.ComponentModel.IContainer components = null;
		
		public FLREquilControl()
		{
			InitializeComponent();
		}

		public void Apply(FLRStartupParameters settings)
		{
			// The settings object is not kept; later changes to the check box reach it only
			// through Retrieve.
			lampOn.Checked = settings.lampOn;
		}

		public void Retrieve(FLRStartupParameters settings)
		{
			settings.lampOn = lampOn.Checked;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FLREquilControl));
            this.lampOn = new Talrelor.ACQUITY.ConsoleCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.lampOn)).BeginInit();
            this.SuspendLayout();
            // 
            // lampOn
            // 
            this.lampOn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(238)))));
            this.lampOn.ConsoleBackStyle = Talrelor.ACQUITY.BackgroundStyleType.Technical;
            this.lampOn.ConsoleFontStyle = Talrelor.ACQUITY.FontStyleType.TechnicalStandard;
            this.lampOn.Exclusive = false;
            resources.ApplyResources(this.lampOn, "lampOn");
            this.lampOn.ForeColor = System.Drawing.Color.Navy;
            this.lampOn.HasError = false;
            this.lampOn.Name = "lampOn";
            this.lampOn.Offline = false;
            this.lampOn.ToolTip = "";
            this.lampOn.UseVisualStyleBackColor = false;
            // 
            // FLREquilControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lampOn);
            this.Name = "FLREquilControl";
            ((System.ComponentModel.ISupportInitialize)(this.lampOn)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
	}
	
}

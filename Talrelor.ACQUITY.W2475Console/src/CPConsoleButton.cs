using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;

namespace Talrelor.ACQUITY
{
	/// <summary>
	/// Button used to launch the console client and to show warnings.
	/// </summary>
	[ToolboxItem(false)]
	public class CPConsoleButton : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Images are picked by index: 0 is the launch icon, 1 the warning and 2 the standalone
		/// warning, as keyed in InitializeComponent.
		/// </summary>
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.PictureBox button;
		private System.Windows.Forms.ToolTip toolTip1;

		// Field to contain parameters to pass to console client on launch
		private  string				theConsoleArgs = null;
		/// <summary>
		/// When false the button starts hidden and a click does nothing, though SetState still
		/// shows it for a warning.
		/// </summary>
		private  bool				allowLaunch = true;
		private	 string				defaultTooltip = string.Empty;
		/// <summary>
		/// Starts empty, so a first SetState("") returns at once and the constructor's image and
		/// visibility stand.
		/// </summary>
		private	 string				previousState = string.Empty;

		#region Designer generated code

		//------------------------------------------------------------
		// Required designer variable.
		//------------------------------------------------------------
		private System.ComponentModel.IContainer components = null;

		//------------------------------------------------------------
		// Constructor for use when a detector is dragged to pane
		//------------------------------------------------------------
		public CPConsoleButton()
		{
			InitializeComponent();
		}

		//------------------------------------------------------------
		// Constructor for general use
		//------------------------------------------------------------
		public CPConsoleButton(UserControl parent, bool _allowLaunch)
		{
			InitializeComponent();
			this.Location = new System.Drawing.Point(207, 31);
			this.allowLaunch = _allowLaunch;
			this.button.Visible = this.allowLaunch;
			this.button.Image = this.imageList1.Images[0];
			// The control adds itself to the parent, so the caller must not add it again.
			parent.Controls.Add(this);
		}

		/// <summary>Determines whether console launching is allowed.</summary>
		public bool AllowLaunch
		{
			get { return allowLaunch; }
			set { allowLaunch = value; }
		}

		/// <summary>Command-line arguments used to launch the console client.</summary>
		public string ConsoleArgs
		{
			get{return theConsoleArgs;}
			set{theConsoleArgs = value;}
		}

		/// <summary>
		/// The standard tooltip used to explain how to launch the console
		/// </summary>
		/// <remarks>The tooltip is used in conjunction with a warning to provide more information to the end user
		/// the warning says what's wrong and how to solve it plus this says perhaps there's more info on the console</remarks>
		[
		Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public string DefaultTooltip
		{
			get {return defaultTooltip;}
			set {defaultTooltip = value;}
		}

		/// <summary>
		/// Determines whether the process is a standalone console
		/// </summary>
		/// <remarks>If not, it's a detector and the state machine manages this objects state</remarks>
		static public bool IsStandaloneConsole
		{
			get 
			{
				// A case-insensitive prefix match, so any process name beginning "ACQUITYConsole"
				// counts. It is read again on every call.
				return Process.GetCurrentProcess().ProcessName.StartsWith("ACQUITYConsole", StringComparison.InvariantCultureIgnoreCase);
			}
		}

		/// <summary>
		/// Used to set the state of the launch button
		/// </summary>
		/// <param name="warningString">The warning text, or an empty string when there is no warning.</param>
		/// <remarks>
		/// The console client is available but this button is only visible when the standalone console is not the current 
		/// launch process - i.e.  it's hidden in the client and visible in the standalone client.  The icon changes
		/// to a warning if a warning string is provided.
		/// 
		/// When the state is not a warning, the visible state may show the tooltip if the standalone console is 
		/// currently not showing.
		/// </remarks>
		public void SetState(string warningString)
		{
			// Previous state same as current, so don't bother redisplaying
			if(warningString == previousState)
				return;

			// Store the new state string
			previousState = warningString;

			// warningString must not be null. A null passes the equality check, is stored, and
			// then throws on Length.
			string actualTooltip = warningString;

			// Determine whether a warning is required
			bool warning = (warningString.Length > 0);
			bool isStandalone = CPConsoleButton.IsStandaloneConsole;
			// Same test as button_Click, so the icon only offers launching when a click would
			// really launch.
			bool canLaunch = allowLaunch && !string.IsNullOrEmpty(theConsoleArgs);

			if(canLaunch)
			{
				// The string has a fullstop at the end
				if(warning)
					actualTooltip += "\n";

				// For example "Lamp off." becomes "Lamp off.\n" followed by the default tooltip.
				// With no warning the default stands alone, and when launching is not possible
				// only the warning shows.
				actualTooltip += defaultTooltip;
			}

			if(warning)
			{
				// Select the warning image as appropriate (standalone or otherwise) - button image will always
				// be made visible
				button.Visible = true;
				// Index 2 when the console cannot be launched from here or this process is already
				// the console, otherwise 1, the clickable warning.
				button.Image = imageList1.Images[(!canLaunch || isStandalone) ? 2 : 1];
			}
			else
			{
				// The button image is always the standard icon
				button.Image = imageList1.Images[0];
				// Show the button when there is no warning but the console is available
				button.Visible = (!isStandalone && canLaunch);
			}
				
			// Update the tooltip immediately
			toolTip1.SetToolTip(button, actualTooltip);
		}
		#endregion

	
		/// <summary>
		/// Callback method used when the button is clicked
		/// </summary>
		/// <param name="sender">The event sender</param>
		/// <param name="e">The arguments</param>
		/// <remarks>Launches the console client using the supplied arguments</remarks>
		private void button_Click(object sender, System.EventArgs e)
		{
			if(this.allowLaunch && !string.IsNullOrEmpty(theConsoleArgs))
				Connection.LaunchConsoleClient(theConsoleArgs);
		}

		/// <summary>
		/// Callback method to delegate to from the client menu
		/// </summary>
		/// <param name="sender">The event sender</param>
		/// <param name="e">The arguments</param>
		/// <remarks>Launches the console client using the supplied arguments</remarks>
		private void launchConsoleMenu_Click(object sender, System.EventArgs e)
		{
			// Unlike the button, the menu path checks only the arguments and ignores AllowLaunch.
			if(!string.IsNullOrEmpty(theConsoleArgs))
				Connection.LaunchConsoleClient(theConsoleArgs);
		}

		/// <summary>
		/// Returns the event handler for the launch console button.
		/// </summary>
		public EventHandler LaunchConsole
		{
			// Each get makes a new delegate, but delegates with the same target and method are
			// equal, so removing with another get works.
			get{return new EventHandler(button_Click);}
		}

		/// <summary>
		/// Returns the event handler for the launch console menu option.
		/// </summary>
		public EventHandler LaunchConsoleMenuEvent
		{
			get{return new System.EventHandler(launchConsoleMenu_Click);}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (this.components != null)
				{
					this.components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CPConsoleButton));
            this.button = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.button)).BeginInit();
            this.SuspendLayout();
            // 
            // button
            // 
            this.button.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.button, "button");
            this.button.Name = "button";
            this.button.TabStop = false;
            this.button.Click += new System.EventHandler(this.button_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "ConsoleLaunch.png");
            this.imageList1.Images.SetKeyName(1, "Warning.png");
            this.imageList1.Images.SetKeyName(2, "WarningStandalone.png");
            // 
            // CPConsoleButton
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.button);
            this.Name = "CPConsoleButton";
            ((System.ComponentModel.ISupportInitialize)(this.button)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}

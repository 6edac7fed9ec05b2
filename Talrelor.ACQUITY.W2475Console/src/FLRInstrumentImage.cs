/*
 * Draws the FLR instrument as a picture with two small LED picture boxes and feeds these pieces to
 * the InstrumentImage base class. The constructor must run InitializeComponent first, because it
 * then assigns the designer-created controls to the base fields pictureBox, leds and ledLocations.
 * It loads the normal and highlighted bitmaps from embedded resources whose names come from
 * Identity, falling back to built-in names when Identity gives none. InitializeBase runs last,
 * with the LED count of two.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;


namespace Talrelor.ACQUITY
{
	public class FLRInstrumentImage : Talrelor.ACQUITY.InstrumentImage
	{
        private System.Windows.Forms.PictureBox FLRPictureBox;
        private System.ComponentModel.IContainer components = null;
		//LED's: Alert, Power
		private System.Windows.Forms.PictureBox ledPictureBox2;
		/// <summary>
		/// Order matters: ledPictureBox1 comes first in both leds and ledLocations.
		/// </summary>
		private System.Windows.Forms.PictureBox ledPictureBox1;

		public FLRInstrumentImage(string moduleName) : base(moduleName)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Plug everything in to the base.
			pictureBox            = FLRPictureBox;

			this.ToolTipText	  = Resources.GetString("ProductName");
			// An empty or missing identity string selects the default resource name below; the
			// glow image follows the same rule.
			string imageResourceID = Identity.Info().GetIdentityString("InstrumentImage");
			if (String.IsNullOrEmpty(imageResourceID))
				imageResourceID = "Talrelor.ACQUITY.Images.FLR.gif";
			string imageGlowResourceID = Identity.Info().GetIdentityString("InstrumentImageGlow");
			if (String.IsNullOrEmpty(imageGlowResourceID))
				imageGlowResourceID = "Talrelor.ACQUITY.Images.FLRGlow.gif";
			System.Reflection.Assembly assembly = GetType().Assembly;
			System.IO.Stream imageStream = assembly.GetManifestResourceStream(imageResourceID);
			// The named resource must exist in this assembly; otherwise GetManifestResourceStream
			// returns null and the Bitmap constructor throws.
			bitmap          = new Bitmap(imageStream);
			imageStream     = assembly.GetManifestResourceStream(imageGlowResourceID);
			bitmapHighLighted = new Bitmap(imageStream);

			// Set up the leds
			leds = new PictureBox[]{ledPictureBox1,ledPictureBox2};
			// Records the designer positions, (21,6) for the first LED and (29,6) for the second,
			// index-aligned with the leds array.
			ledLocations = new Point[]{ledPictureBox1.Location,ledPictureBox2.Location};

			// Finish the base class initialization
			base.InitializeBase(leds.Length);

		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FLRInstrumentImage));
            this.FLRPictureBox = new System.Windows.Forms.PictureBox();
            this.ledPictureBox2 = new System.Windows.Forms.PictureBox();
            this.ledPictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.FLRPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledPictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledPictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // FLRPictureBox
            // 
            this.FLRPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FLRPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("FLRPictureBox.Image")));
            this.FLRPictureBox.Location = new System.Drawing.Point(0, 0);
            this.FLRPictureBox.Name = "FLRPictureBox";
            this.FLRPictureBox.Size = new System.Drawing.Size(144, 81);
            this.FLRPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.FLRPictureBox.TabIndex = 0;
            this.FLRPictureBox.TabStop = false;
            // 
            // ledPictureBox2
            // 
            this.ledPictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("ledPictureBox2.Image")));
            this.ledPictureBox2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ledPictureBox2.Location = new System.Drawing.Point(29, 6);
            this.ledPictureBox2.Name = "ledPictureBox2";
            this.ledPictureBox2.Size = new System.Drawing.Size(6, 6);
            this.ledPictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ledPictureBox2.TabIndex = 2;
            this.ledPictureBox2.TabStop = false;
            // 
            // ledPictureBox1
            // 
            this.ledPictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("ledPictureBox1.Image")));
            this.ledPictureBox1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ledPictureBox1.Location = new System.Drawing.Point(21, 6);
            this.ledPictureBox1.Name = "ledPictureBox1";
            this.ledPictureBox1.Size = new System.Drawing.Size(6, 6);
            this.ledPictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ledPictureBox1.TabIndex = 3;
            this.ledPictureBox1.TabStop = false;
            // 
            // FLRInstrumentImage
            // 
            this.Controls.Add(this.ledPictureBox1);
            this.Controls.Add(this.ledPictureBox2);
            this.Controls.Add(this.FLRPictureBox);
            this.Name = "FLRInstrumentImage";
            this.Size = new System.Drawing.Size(144, 81);
            ((System.ComponentModel.ISupportInitialize)(this.FLRPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledPictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ledPictureBox1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}

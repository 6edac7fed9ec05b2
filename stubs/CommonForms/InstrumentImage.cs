// Stand-in for the console framework's InstrumentImage: the instrument's picture in the system view,
// with status LEDs drawn over it and a highlighted picture while the mouse is over it.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    public class InstrumentImage : UserControl
    {
        // Filled in by the derived image before it calls InitializeBase.
        protected PictureBox pictureBox;
        protected Bitmap bitmap;
        protected Bitmap bitmapHighLighted;
        protected PictureBox[] leds;
        protected Point[] ledLocations;

        private readonly string moduleName;
        private string toolTipText = "";
        private string[] ledStates = new string[0];

        public InstrumentImage()
            : this("")
        {
        }

        public InstrumentImage(string moduleName)
        {
            this.moduleName = moduleName;
        }

        /// <summary>The name of the module the image shows (the navigator's node name).</summary>
        public string ModuleName
        {
            get { return moduleName; }
        }

        public string ToolTipText
        {
            get { return toolTipText; }
            set
            {
                toolTipText = value ?? "";
                ConsoleStyles.SetToolTip(this, toolTipText);
                if (pictureBox != null)
                    ConsoleStyles.SetToolTip(pictureBox, toolTipText);
            }
        }

        /// <summary>The LED states last shown, one text per LED.</summary>
        public string[] LedStates
        {
            get { return (string[])ledStates.Clone(); }
        }

        /// <summary>
        /// Shows the picture, puts the LEDs in place (all Off) and hooks the highlight.
        /// </summary>
        protected void InitializeBase(int ledCount)
        {
            pictureBox.Image = bitmap;
            ConsoleStyles.SetToolTip(pictureBox, toolTipText);
            ledStates = new string[ledCount];
            for (int i = 0; i < ledCount; i++)
            {
                leds[i].Location = ledLocations[i];
                leds[i].BringToFront();
                SetLed(i, "Off");
            }

            pictureBox.MouseEnter += delegate { pictureBox.Image = bitmapHighLighted ?? bitmap; };
            pictureBox.MouseLeave += delegate
            {
                if (!ClientRectangle.Contains(PointToClient(Cursor.Position)))
                    pictureBox.Image = bitmap;
            };
            MouseLeave += delegate { pictureBox.Image = bitmap; };
            pictureBox.Click += delegate(object sender, EventArgs e) { OnClick(e); };
            pictureBox.DoubleClick += delegate(object sender, EventArgs e) { OnDoubleClick(e); };
        }

        /// <summary>Sets each LED from its state text (Off, Green, Yellow, Red, Gray).</summary>
        public void UpdateLedStates(string[] states)
        {
            for (int i = 0; i < states.Length && i < ledStates.Length; i++)
            {
                if (states[i] != ledStates[i])
                    SetLed(i, states[i]);
            }
        }

        private void SetLed(int index, string state)
        {
            ledStates[index] = state;
            Image old = leds[index].Image;
            leds[index].Image = LED.Draw(LED.FromText(state), leds[index].Size);
            if (old != null)
                old.Dispose();
        }
    }
}

// Stand-in for the console framework's LeakDetectorUserControl: one leak detector's name, LED and
// state text in the console's leak detector view.
using System.Drawing;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    public class LeakDetectorUserControl : UserControl
    {
        private readonly ConsoleStatusLED led = new ConsoleStatusLED();
        private readonly ConsoleLabel label = new ConsoleLabel();

        public LeakDetectorUserControl()
        {
            Size = new Size(200, 20);
            led.Location = new Point(2, 3);
            label.Location = new Point(20, 0);
            label.Size = new Size(180, 20);
            label.WordWrap = false;
            label.TextAlign = ContentAlignment.MiddleLeft;
            label.ConsoleFontStyle = FontStyleType.Label;
            Controls.Add(led);
            Controls.Add(label);
        }

        /// <summary>Shows the detector's state: its LED state text (Off, Green, Yellow, Red) and a text.</summary>
        public void SetState(string ledState, string text)
        {
            led.Mode = LED.FromText(ledState);
            label.TruncatedText = text;
        }
    }
}

// Stand-in for the console framework's ConsolePanel: a panel with console styles, rounded corners
// and the Offline/Exclusive marks.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    public class ConsolePanel : Panel, IConsoleControl, ISupportInitialize
    {
        private readonly ConsoleLook look;
        private bool roundedCorners;

        public ConsolePanel()
        {
            look = new ConsoleLook(this);
        }

        public BackgroundStyleType ConsoleBackStyle
        {
            get { return look.BackStyle; }
            set { look.SetBackStyle(value); }
        }

        public FontStyleType ConsoleFontStyle
        {
            get { return look.FontStyle; }
            set { look.SetFontStyle(value); }
        }

        public bool Offline
        {
            get { return look.Offline; }
            set { look.Offline = value; }
        }

        public bool Exclusive
        {
            get { return look.Exclusive; }
            set { look.Exclusive = value; }
        }

        public bool RoundedCorners
        {
            get { return roundedCorners; }
            set
            {
                roundedCorners = value;
                if (roundedCorners)
                    ConsoleStyles.MakeRoundedCorners(this);
                else
                    Region = null;
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (roundedCorners)
                ConsoleStyles.MakeRoundedCorners(this);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

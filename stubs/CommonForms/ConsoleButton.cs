// Stand-in for the console framework's ConsoleButton: a Button with console styles, tool tip and the
// Offline/Exclusive and HasError marks.
using System.ComponentModel;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    public class ConsoleButton : Button, IConsoleControl, ISupportInitialize
    {
        private readonly ConsoleLook look;

        public ConsoleButton()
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

        public bool HasError
        {
            get { return look.HasError; }
            set { look.HasError = value; }
        }

        public string ToolTip
        {
            get { return look.ToolTip; }
            set { look.ToolTip = value; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

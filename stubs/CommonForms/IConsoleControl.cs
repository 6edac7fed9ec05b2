// Stand-in for the console framework's IConsoleControl and the look all console controls share:
// style colours and fonts, and the Offline (grey text), Exclusive and HasError (back colour) marks.
using System.Drawing;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    public interface IConsoleControl
    {
        bool Offline { get; set; }
        bool Exclusive { get; set; }
        BackgroundStyleType ConsoleBackStyle { get; set; }
        FontStyleType ConsoleFontStyle { get; set; }
    }

    internal class ConsoleLook
    {
        private readonly Control control;
        private bool offline, exclusive, hasError, marked;
        private Color normalBack, normalFore;
        private string toolTip = "";

        public BackgroundStyleType BackStyle = BackgroundStyleType.Default;
        public FontStyleType FontStyle = FontStyleType.Default;

        public ConsoleLook(Control control)
        {
            this.control = control;
        }

        public bool Offline
        {
            get { return offline; }
            set { Remember(); offline = value; Apply(); }
        }

        public bool Exclusive
        {
            get { return exclusive; }
            set { Remember(); exclusive = value; Apply(); }
        }

        public bool HasError
        {
            get { return hasError; }
            set { Remember(); hasError = value; Apply(); }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set
            {
                toolTip = value ?? "";
                ConsoleStyles.SetToolTip(control, toolTip);
            }
        }

        public void SetBackStyle(BackgroundStyleType style)
        {
            Remember();
            BackStyle = style;
            normalBack = ConsoleStyles.GetColor(style);
            Apply();
        }

        public void SetFontStyle(FontStyleType style)
        {
            Remember();
            FontStyle = style;
            control.Font = ConsoleStyles.GetFont(style);
            normalFore = ConsoleStyles.GetFontColor(style);
            Apply();
        }

        // While no mark shows, the control's own colours are the normal ones.
        private void Remember()
        {
            if (!marked)
            {
                normalBack = control.BackColor;
                normalFore = control.ForeColor;
            }
        }

        private void Apply()
        {
            marked = offline || exclusive || hasError;
            control.BackColor = hasError ? ConsoleStyles.ErrorColor : exclusive ? ConsoleStyles.ExclusiveColor : normalBack;
            control.ForeColor = offline ? ConsoleStyles.OfflineColor : normalFore;
        }
    }
}

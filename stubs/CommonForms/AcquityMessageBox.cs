// Stand-in for the console framework's AcquityMessageBox: the console's message box, with an icon
// by message type and, when a help keyword is given, a Help button for that page.
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    public static class AcquityMessageBox
    {
        public enum MessageType
        {
            Default,
            Information,
            Question,
            Warning,
            Error
        }

        private static MessageBoxIcon IconOf(MessageType type)
        {
            switch (type)
            {
                case MessageType.Information: return MessageBoxIcon.Information;
                case MessageType.Question: return MessageBoxIcon.Question;
                case MessageType.Warning: return MessageBoxIcon.Warning;
                case MessageType.Error: return MessageBoxIcon.Error;
                default: return MessageBoxIcon.None;
            }
        }

        /// <summary>
        /// Shows the message; with a help keyword the box has a Help button that opens that page
        /// of helpFile (null: the help file of the current F1 help).
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageType type, string helpFile, string helpKeyword)
        {
            if (string.IsNullOrEmpty(helpKeyword))
                return MessageBox.Show(text, caption, buttons, IconOf(type));
            if (string.IsNullOrEmpty(helpFile))
                helpFile = F1HelpFilter.CurrentHelpFile;
            return MessageBox.Show(text, caption, buttons, IconOf(type), MessageBoxDefaultButton.Button1, 0, helpFile ?? "", helpKeyword);
        }

        /// <summary>Shows the message with the focus on button defaultButton (1 to 3).</summary>
        public static DialogResult Show(int defaultButton, string text, string caption, MessageBoxButtons buttons, MessageType type)
        {
            MessageBoxDefaultButton button = defaultButton == 3 ? MessageBoxDefaultButton.Button3
                : defaultButton == 2 ? MessageBoxDefaultButton.Button2 : MessageBoxDefaultButton.Button1;
            return MessageBox.Show(text, caption, buttons, IconOf(type), button);
        }
    }
}

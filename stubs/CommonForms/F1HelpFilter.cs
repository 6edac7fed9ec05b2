// Stand-in for the console framework's F1HelpFilter: keeps the current help file and page (set by
// the form or control that has the user's attention) and shows the help asked for (file and page).
using System.Drawing;
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    public static class F1HelpFilter
    {
        private static string file = "", keyword = "", parentFile = "";
        private static Control owner;
        private static Form helpForm;
        private static Label helpLabel;

        /// <summary>The help shown last: file and page.</summary>
        public static string LastShownHelp { get; private set; }

        /// <summary>The help file of the current help (the sub file, or else the parent file).</summary>
        public static string CurrentHelpFile
        {
            get { return string.IsNullOrEmpty(file) ? parentFile : file; }
        }

        /// <summary>
        /// Makes the control's help current. helpFile is a sub file ("x.chm::") or empty for the
        /// parent file itself; helpKeyword is the page.
        /// </summary>
        public static void SetHelpID(Control control, string helpFile, string helpKeyword, string parentHelpFile)
        {
            owner = control;
            file = helpFile ?? "";
            keyword = helpKeyword ?? "";
            parentFile = parentHelpFile ?? "";
        }

        /// <summary>The current help file and page, so that they can be restored later.</summary>
        public static void GetHelpID(ref string helpFile, ref string helpKeyword)
        {
            helpFile = file;
            helpKeyword = keyword;
        }

        /// <summary>Makes the help file and page read by GetHelpID current again.</summary>
        public static void SetPreviousHelpID(string helpFile, string helpKeyword)
        {
            owner = null;
            file = helpFile ?? "";
            keyword = helpKeyword ?? "";
        }

        /// <summary>Shows which help file and page are asked for, in a small help window.</summary>
        public static void ShowContextHelp()
        {
            string shownFile = string.IsNullOrEmpty(file) ? parentFile : parentFile + " > " + file;
            LastShownHelp = "Help file: " + shownFile + "\r\nPage: " + keyword;
            if (owner != null && !string.IsNullOrEmpty(owner.Name))
                LastShownHelp += "\r\nFor: " + owner.Name;

            if (helpForm == null || helpForm.IsDisposed)
            {
                helpForm = new Form();
                helpForm.Text = "Help";
                helpForm.Size = new Size(420, 130);
                helpForm.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                helpForm.StartPosition = FormStartPosition.CenterScreen;
                helpForm.ShowInTaskbar = false;
                helpLabel = new Label();
                helpLabel.Dock = DockStyle.Fill;
                helpLabel.Padding = new Padding(8);
                helpForm.Controls.Add(helpLabel);
            }
            helpLabel.Text = LastShownHelp;
            helpForm.Show();
            helpForm.BringToFront();
        }
    }
}

/*
 * Drives FLRFilterPositionForm as a modal dialog. Run sets the position the dialog opens on,
 * registers a callback with TestHost.WhenDialogOpens that acts on the open form, then blocks in
 * ShowDialog until that callback closes it with OK or Cancel. Radio buttons are found by name
 * through the parallel Radios and Positions arrays. The tests check that OK returns the chosen
 * position and Cancel keeps the old one. They also check that the toolbar's OK, Cancel and help
 * buttons act like the form's, with help leaving the dialog open.
 */
using System;
using System.Windows.Forms;
using Talrelor.ACQUITY;
using Talrelor.ACQUITY.Remote;
using Xunit;

namespace W2475.Tests
{
    // FLRFilterPositionForm shown modally, as the detector's top page opens it.
    public class FilterPositionFormTests
    {
        /// <summary>
        /// Radios[i] is the button for Positions[i], so both arrays must keep the same order and
        /// length.
        /// </summary>
        private static readonly string[] Radios = { "filterPositionNone", "filterPositionOrder", "filterPositionErbium", "filterPositionShutter" };
        private static readonly FLRFilterPosition[] Positions = { FLRFilterPosition.None, FLRFilterPosition.Order, FLRFilterPosition.Erbium, FLRFilterPosition.Shutter };

        private static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all nested controls and takes the first match. With no match the index
            // throws IndexOutOfRangeException, and with repeated names the first one found wins.
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>Opens the dialog on a position, lets the user act in it; returns how it closed.</summary>
        private static DialogResult Run(FLRFilterPositionForm form, FLRFilterPosition current, Action<Form> act)
        {
            form.FilterPosition = current;
            // The callback is registered before ShowDialog because that call does not return until
            // the dialog is closed.
            TestHost.WhenDialogOpens(act);
            return form.ShowDialog();
        }

        private static void Choose(Form form, FLRFilterPosition position)
        {
            // The position's index picks its radio button; for example, Erbium is index 2 and so
            // selects filterPositionErbium.
            Find<RadioButton>(form, Radios[Array.IndexOf(Positions, position)]).PerformClick();
        }

        [Fact]
        public void EachPositionChosenWithOkIsTheResult()
        {
            TestHost.WaitFor(() => true); // the plug-in's resources
            for (int i = 0; i < Positions.Length; i++)
            {
                // The old position is the next one round, so it always differs from the chosen
                // one; for i = 3, Shutter is chosen over None.
                FLRFilterPosition old = Positions[(i + 1) % Positions.Length];
                using (FLRFilterPositionForm form = new FLRFilterPositionForm())
                {
                    bool openedOnOld = false;
                    DialogResult result = Run(form, old, f =>
                    {
                        // This is read before any click, so it records which radio button the
                        // dialog opened on.
                        openedOnOld = Find<RadioButton>(f, Radios[(i + 1) % Positions.Length]).Checked;
                        Choose(f, Positions[i]);
                        Find<Button>(f, "okButton").PerformClick();
                    });
                    Assert.True(openedOnOld);
                    Assert.Equal(DialogResult.OK, result);
                    Assert.Equal(Positions[i], form.FilterPosition);
                }
            }
        }

        [Fact]
        public void CancelKeepsTheOldPosition()
        {
            TestHost.WaitFor(() => true);
            using (FLRFilterPositionForm form = new FLRFilterPositionForm())
            {
                DialogResult result = Run(form, FLRFilterPosition.Erbium, f =>
                {
                    Choose(f, FLRFilterPosition.Shutter);
                    Find<Button>(f, "cancelButton").PerformClick();
                });
                Assert.Equal(DialogResult.Cancel, result);
                Assert.Equal(FLRFilterPosition.Erbium, form.FilterPosition);
            }
        }

        [Fact]
        public void ToolbarOkCancelAndHelp()
        {
            TestHost.WaitFor(() => true);
            using (FLRFilterPositionForm form = new FLRFilterPositionForm())
            {
                // The toolbar's buttons carry the same names as the form's: look inside the toolbar.
                Func<Form, string, Button> tool = (f, name) => Find<Button>(Find<ParameterToolbar>(f, "toolBar1"), name);

                // The same form instance is shown again after the first dialog has closed.
                DialogResult result = Run(form, FLRFilterPosition.None, f =>
                {
                    Choose(f, FLRFilterPosition.Order);
                    tool(f, "okButton").PerformClick();
                });
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal(FLRFilterPosition.Order, form.FilterPosition);

                string help = null;
                bool openAfterHelp = false;
                result = Run(form, FLRFilterPosition.Order, f =>
                {
                    // Help is clicked while the dialog is open, and its text and the form's
                    // visibility are captured before Cancel closes it.
                    tool(f, "helpButton").PerformClick();
                    help = F1HelpFilter.LastShownHelp;
                    openAfterHelp = f.Visible;
                    Choose(f, FLRFilterPosition.Shutter);
                    tool(f, "cancelButton").PerformClick();
                });
                Assert.Equal(DialogResult.Cancel, result);
                Assert.Equal(FLRFilterPosition.Order, form.FilterPosition);

                // Help shows this dialog's page of the console's help file.
                IdentityInfo identity = Identity.Info();
                Assert.True(openAfterHelp);
                Assert.Contains(identity.HelpSubFile + ".chm::", help);
                Assert.Contains(identity.HelpKeyword("console_scan_wavelengths"), help);
                Assert.Contains("FLRFilterPositionForm", help);
                // Closes the help window that was left open. The loop breaks right after Close
                // because closing a form changes Application.OpenForms during the enumeration.
                foreach (Form open in Application.OpenForms)
                {
                    if (open.Text == "Help")
                    {
                        open.Close();
                        break;
                    }
                }
            }
        }
    }
}

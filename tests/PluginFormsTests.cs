/*
 * Exercises the plug-in's pages through PluginParentForm, which supplies a form manager (Manager),
 * the detector behind it (Remote), resource texts (S) and expected state texts (Ics). Pages are
 * opened with Manager.ShowForm by node name and fetched with Page<T>, and controls are located by
 * their resource texts instead of fixed strings. Dialogs that buttons open modally are handled by
 * callbacks registered with TestHost.WhenDialogOpens before the click. Labels that update later
 * are read through LabelText closures and polled with TestHost.WaitFor. The console button's
 * private image list and tool tip are read by reflection and compared pixel by pixel.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Talrelor.ACQUITY;
using Talrelor.ACQUITY.Remote;
using Xunit;

namespace W2475.Tests
{
    /// <summary>The plug-in's pages and controls as the form manager shows them: top page, schematic, status control, console button.</summary>
    public class PluginFormsTests
    {
        private static string S(string name)
        {
            // Forwards to PluginParentForm.S, so control texts are matched by resource name.
            return PluginParentForm.S(name);
        }

        /// <summary>In the filter position dialog: the position checked, then picks one and clicks OK.</summary>
        private static FLRFilterPosition Choose(Form dialog, FLRFilterPosition position)
        {
            // Only the dialog's direct children are searched. The checked radio's name, minus the
            // filterPosition prefix, parses to the enum; for example, filterPositionOrder gives
            // Order. Single throws unless exactly one radio is checked.
            RadioButton[] radios = dialog.Controls.OfType<RadioButton>().ToArray();
            FLRFilterPosition shown = (FLRFilterPosition)Enum.Parse(typeof(FLRFilterPosition), radios.Single(r => r.Checked).Name.Substring("filterPosition".Length));
            ((RadioButton)dialog.Controls["filterPosition" + position]).PerformClick();
            // OK is found by its DialogResult, not its name, and exactly one button may carry that
            // result.
            dialog.Controls.OfType<Button>().Single(b => b.DialogResult == DialogResult.OK).PerformClick();
            return shown;
        }

        private static Func<string> LabelText(Control page, string prefix)
        {
            // A closure is returned instead of a string, so each call reads the label's current
            // text; exactly one label may start with the prefix.
            return () => page.Controls.OfType<Label>().Single(l => l.Text.StartsWith(prefix)).Text;
        }

        [Fact]
        public void TopPageFilterPositionOpensOnTheDetectorsPositionAndOkSendsTheChosenOne()
        {
            using (PluginParentForm parent = new PluginParentForm())
            {
                parent.Manager.ShowForm(parent.Manager.TopFormNodeName);
                W2475TopForm top = parent.Page<W2475TopForm>();
                // Its title: the product name Initialize gave the detector, the long name with the serial.
                Assert.Contains(top.Controls.Cast<Control>(), c => c.Text == parent.Manager.TopFormNodeName);
                Button button = top.Controls.OfType<Button>().Single(b => b.Text == S("TopForm_FilterPosition"));

                // Not Shutter: the dialog's first radio button, which takes the focus and so the check.
                parent.Remote.FilterPosition = FLRFilterPosition.Order;
                FLRFilterPosition shown = FLRFilterPosition.None;
                // The callback overwrites shown with the position the dialog opened on, then
                // clicks OK on Erbium.
                TestHost.WhenDialogOpens(dialog => shown = Choose(dialog, FLRFilterPosition.Erbium));
                button.PerformClick();
                Assert.Equal(FLRFilterPosition.Order, shown);
                // OK sends the chosen position to the detector, and its position text follows.
                Assert.Equal(FLRFilterPosition.Erbium, parent.Remote.FilterPosition);
                Assert.Equal(PluginParentForm.Ics("tFilterPosition", "FilterPositionErbium_2"), parent.Remote.FilterPositionText);
            }

            // Without a detector the dialogs stay closed.
            using (W2475TopForm bare = new W2475TopForm(null))
                Assert.All(bare.Controls.OfType<Button>(), b => Assert.False(b.Enabled));
        }

        [Fact]
        public void TopPageScanWavelengthsRunsAScanOnTheDetector()
        {
            using (PluginParentForm parent = new PluginParentForm())
            {
                parent.WaitIdle();
                // The lamp is switched on first, because ScanWithTheLampOffEndsInErrorUntilReset
                // shows that a scan without it ends in error.
                parent.Remote.SetLamp(true);
                parent.Manager.ShowForm(parent.Manager.TopFormNodeName);
                Button button = parent.Page<W2475TopForm>().Controls.OfType<Button>().Single(b => b.Text == S("TopForm_ScanWavelengths"));

                string function = null;
                TestHost.WhenDialogOpens(dialog =>
                {
                    Button start = (Button)dialog.Controls.Find("startScanButton", true).Single();
                    // The start button becomes enabled some time after the dialog opens, so the
                    // test waits for it.
                    TestHost.WaitFor(() => start.Enabled);
                    start.PerformClick();
                    // Function is read right after the start, while the scan runs; the dialog is
                    // then closed, which ends ShowDialog.
                    function = parent.Remote.Function;
                    dialog.Close();
                });
                button.PerformClick();
                Assert.Equal(PluginParentForm.Ics("tFunction", "Fid_LcSampleScan_1006"), function);
            }
        }

        [Fact]
        public void PageToolbarsReachTheShowSystemHandler()
        {
            using (PluginParentForm parent = new PluginParentForm())
            {
                parent.Manager.ShowForm(parent.Manager.TopFormNodeName);
                // Both pages are shown so that both toolbars exist before their buttons are
                // clicked.
                parent.Manager.ShowForm(S("InteractiveDisplayName"));
                parent.Page<W2475TopForm>().toolBar.PerformClick("FLR_System");
                // SystemShown counts calls of the show-system handler, and each toolbar's click
                // adds one.
                Assert.Equal(1, parent.SystemShown);
                parent.Page<FLRSchematicForm>().toolbar.PerformClick("FLR_System");
                Assert.Equal(2, parent.SystemShown);
            }
        }

        [Fact]
        public void SchematicShowsTheDetectorsStatusAndFollowsItsFilterPosition()
        {
            using (PluginParentForm parent = new PluginParentForm())
            {
                parent.WaitIdle();
                parent.Manager.ShowForm(S("InteractiveDisplayName"));
                FLRSchematicForm page = parent.Page<FLRSchematicForm>();
                Control status = page.Controls.OfType<FLRStatusControl>().Single();
                // The closure is called at once; the label reads the resource text, a space, then
                // the state text.
                Assert.Equal(S("Status_State") + " " + PluginParentForm.Ics("tSystemState", "SystemStateIdle_1"), LabelText(status, S("Status_State"))());

                Func<string> filter = LabelText(page, S("Schematic_FilterPosition"));
                parent.Remote.FilterPosition = FLRFilterPosition.Erbium;
                string erbium = S("Schematic_FilterPosition") + " " + PluginParentForm.Ics("tFilterPosition", "FilterPositionErbium_2");
                // The schematic refreshes on its own, so the new text is polled for instead of
                // read at once.
                TestHost.WaitFor(() => filter() == erbium, 3000);
            }
        }

        [Fact]
        public void StatusControlFollowsTheDetectorOnItsTimer()
        {
            using (PluginParentForm parent = new PluginParentForm())
            using (Form host = new Form())
            {
                parent.WaitIdle();
                parent.Remote.SetLamp(true);
                // The status control is placed in a shown form so that it runs as it would on a
                // page.
                host.Controls.Add(parent.Manager.StatusControl);
                host.Show();
                // The status control is the host's only child, added just above.
                Control status = host.Controls[0];
                Func<string> lamp = LabelText(status, S("Status_Lamp"));
                // The lamp text is correct on the first read. After the lamp is switched off, the
                // label is polled until the control updates it.
                Assert.Equal(S("Status_Lamp") + " " + PluginParentForm.Ics("tLampState", "LampOn_3"), lamp());

                parent.Remote.SetLamp(false);
                TestHost.WaitFor(() => lamp() == S("Status_Lamp") + " " + PluginParentForm.Ics("tLampState", "LampOff_0"), 3000);
                // Channel A's wavelengths, 350 and 450, fill the resource's format.
                Assert.Contains(status.Controls.Cast<Control>(), c => c.Text == string.Format(S("Status_Wavelengths"), "350", "450"));
            }
        }

        [Fact]
        public void ConsoleButtonShowsWarningsAndOffersLaunchingOnlyWhenAllowed()
        {
            using (Form form = new Form())
            {
                UserControl parent = new UserControl();
                form.Controls.Add(parent);
                form.Show();
                // The second argument says whether launching is allowed. Only the allowed button
                // gets ConsoleArgs, and noArgs is allowed but has none.
                CPConsoleButton allowed = new CPConsoleButton(parent, true);
                allowed.ConsoleArgs = "W2475#A01234";
                allowed.DefaultTooltip = "Open the console.";
                CPConsoleButton denied = new CPConsoleButton(parent, false);
                denied.DefaultTooltip = "Open the console.";
                CPConsoleButton noArgs = new CPConsoleButton(parent, true);
                noArgs.DefaultTooltip = "Open the console.";

                allowed.SetState("Lamp off.");
                // With launching offered, a warning selects image 1 and comes before the default
                // tooltip on a new line; with no warning, image 0 shows the default tooltip alone.
                Assert.Equal(new object[] { true, 1, "Lamp off.\nOpen the console." }, Look(allowed));
                allowed.SetState("");
                Assert.Equal(new object[] { true, 0, "Open the console." }, Look(allowed));

                // Launching not allowed, or nothing to launch with: the warning alone, hidden without one.
                denied.SetState("Lamp off.");
                Assert.Equal(new object[] { true, 2, "Lamp off." }, Look(denied));
                denied.SetState("");
                Assert.Equal(new object[] { false, 0, "" }, Look(denied));
                noArgs.SetState("Lamp off.");
                Assert.Equal(new object[] { true, 2, "Lamp off." }, Look(noArgs));
                noArgs.SetState("");
                Assert.Equal(new object[] { false, 0, "" }, Look(noArgs));
            }
        }

        /// <summary>
        /// The console button's picture: visible, index of its image, tool tip. Its image list and tool
        /// tip are private and no public path shows them, so they are read by reflection.
        /// </summary>
        private static object[] Look(CPConsoleButton control)
        {
            PictureBox picture = control.Controls.OfType<PictureBox>().Single();
            // The fields are found by name, so a renamed field gives a null FieldInfo and a
            // NullReferenceException.
            ImageList images = (ImageList)typeof(CPConsoleButton).GetField("imageList1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
            ToolTip tip = (ToolTip)typeof(CPConsoleButton).GetField("toolTip1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
            // The shown image is matched against the list by its pixels, not by reference; Single
            // requires exactly one list image to match.
            int index = Enumerable.Range(0, images.Images.Count).Single(i => SamePixels((Bitmap)images.Images[i], (Bitmap)picture.Image));
            // A picture without a tooltip reads as the empty string.
            return new object[] { picture.Visible, index, tip.GetToolTip(picture) ?? "" };
        }

        private static bool SamePixels(Bitmap a, Bitmap b)
        {
            // Bitmaps of different sizes never match; otherwise the first differing pixel ends the
            // search.
            if (a.Size != b.Size)
                return false;
            for (int x = 0; x < a.Width; x++)
            {
                for (int y = 0; y < a.Height; y++)
                {
                    if (a.GetPixel(x, y) != b.GetPixel(x, y))
                        return false;
                }
            }
            return true;
        }
    }
}

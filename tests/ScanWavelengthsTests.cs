/*
 * Drives the fluorescence scan-wavelengths dialog as a user would, over a detector that TestHost
 * publishes for each test. Open builds and shows the dialog, then waits for Start to become
 * enabled; the tests fill text fields, click buttons and wait on control state, because a scan
 * runs and ends asynchronously. Expected texts come from Str and Ics rather than literals, so the
 * assertions follow the resource and enumeration tables. A scan is checked in three ways: by
 * counting red pixels in the plot image, by comparing the peak list with the detector's own result
 * XML, and by reading the diagnostic log filtered by instrument name. Printing is checked by
 * reading the resulting PDF with external command-line tools.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using Talrelor.ACQUITY;
using Xunit;

namespace W2475.Tests
{
    // FLRScanWavelengths over FlrDiagDialogBaseClass, shown over a RemoteW2475 and driven as a user would.
    public class ScanWavelengthsTests
    {
        /// <summary>
        /// Handed by reference to every Str lookup; because it is static, all tests of the class
        /// share the same field.
        /// </summary>
        private static ResourceManager rm;

        /// <summary>
        /// Looks up a string with the program's own base name and assembly, so each assertion
        /// compares against the text the dialog itself uses.
        /// </summary>
        private static string Str(string name)
        {
            return AcquityResources.GetString(name, "Talrelor.ACQUITY.W2475Console", typeof(W2475FormManager).Assembly, ref rm);
        }

        /// <summary>
        /// Gives the display text of an enumeration id in the W2475 table; the tests use it for
        /// function names and system states.
        /// </summary>
        private static string Ics(string type, string id)
        {
            return AcquityResources.GetICSEnumeration("W2475", type, id);
        }

        /// <summary>
        /// Searches every nested child and takes the first match. A renamed control throws
        /// IndexOutOfRangeException here, and a control of another type throws
        /// InvalidCastException, so designer changes fail at the lookup rather than later.
        /// </summary>
        private static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>The dialog shown over a new detector, once its first idle status enabled Start.</summary>
        private static FLRScanWavelengths Open(out RemoteW2475 remote, bool lampOn)
        {
            remote = TestHost.Publish();
            if (lampOn)
                remote.SetLamp(true);
            FLRScanWavelengths dialog = new FLRScanWavelengths(remote);
            dialog.Show();
            TestHost.RaiseActivated(dialog);
            // The line pen is set to red because PlottedPixels counts red pixels; with any other
            // colour the count would not pick out the scan line.
            Find<ScanPlot>(dialog, "scanWavelengthsPlot").PenDataLine1 = Color.Red;
            TestHost.WaitFor(() => Find<Button>(dialog, "startScanButton").Enabled);
            return dialog;
        }

        /// <summary>Clicks Start and waits until the scan ends (the fields are enabled again).</summary>
        private static void RunScan(FLRScanWavelengths dialog)
        {
            Find<Button>(dialog, "startScanButton").PerformClick();
            // The label reads Stop straight after PerformClick returns, so the switch happens
            // within the click handler, before any status arrives.
            Assert.Equal(Str("DiagBase_Stop"), Find<Button>(dialog, "startScanButton").Text);
            Assert.False(Find<TextBox>(dialog, "startWavelen").Enabled);
            // The fields are disabled while the scan runs, so their re-enabling is the signal that
            // the scan has ended.
            TestHost.WaitFor(() => Find<TextBox>(dialog, "startWavelen").Enabled);
        }

        /// <summary>Pixels of the scan's line (drawn in red) in the plot's image.</summary>
        private static int PlottedPixels(FLRScanWavelengths dialog)
        {
            int count = 0;
            using (Bitmap image = Find<ScanPlot>(dialog, "scanWavelengthsPlot").GetImage())
            {
                for (int x = 0; x < image.Width; x++)
                {
                    for (int y = 0; y < image.Height; y++)
                    {
                        Color c = image.GetPixel(x, y);
                        // A pixel counts when red is above 180 and green and blue are below 100,
                        // which also takes in the lighter, smoothed shades at the line's edges.
                        // For example, (255,0,0) and (200,60,60) count, but grey (128,128,128)
                        // does not.
                        if (c.R > 180 && c.G < 100 && c.B < 100)
                            count++;
                    }
                }
            }
            return count;
        }

        private static string TraceText()
        {
            // A missing trace file reads as empty, so the DoesNotContain checks still pass and the
            // Substring offsets start at zero.
            return System.IO.File.Exists(TraceLog.FilePath) ? System.IO.File.ReadAllText(TraceLog.FilePath) : "";
        }

        private static XmlElement[] LogEntries(string instrument)
        {
            XmlDocument log = new XmlDocument();
            // Without a log file the method returns no entries instead of calling Load on a
            // missing path, which would throw.
            if (System.IO.File.Exists(LogWriter.DiagnosticLogPath))
                log.Load(LogWriter.DiagnosticLogPath);
            else
                return new XmlElement[0];
            // Filtering on the Instrument attribute leaves out entries written for other
            // detectors, so a count or a Single applies to this test's detector only.
            return log.SelectNodes("//Entry").Cast<XmlElement>().Where(e => e.GetAttribute("Instrument") == instrument).ToArray();
        }

        [Fact]
        public void SampleScanPlotsListsPeaksLogsAndShowsResults()
        {
            RemoteW2475 remote;
            using (FLRScanWavelengths dialog = Open(out remote, true))
            {
                Find<RadioButton>(dialog, "sampleScanRadio").Checked = true;
                Find<TextBox>(dialog, "startWavelen").Text = "380";
                Find<TextBox>(dialog, "endWavelen").Text = "460";
                Find<TextBox>(dialog, "scanRate").Text = "80";
                // The size is taken before the run because results arriving resize the dialog; the
                // expanded height below is checked against it.
                Size collapsed = dialog.Size;
                TestHost.WindowManagerAnswersAfter(() => RunScan(dialog));

                Assert.Equal(Str("DiagBase_Start"), Find<Button>(dialog, "startScanButton").Text);
                // More than 50 red pixels means a drawn line rather than a few stray pixels.
                Assert.True(PlottedPixels(dialog) > 50);

                // The peaks listed are the detector's results of this scan; they are logged as they came.
                string results;
                // The results are read from the detector, not from the dialog, so the peak list is
                // checked against a separate source.
                remote.GetSampleScanResults(out results);
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(results);
                int peaks = int.Parse(doc.DocumentElement["NumberOfPeaks"].InnerText);
                ListView peakList = Find<ListView>(dialog, "peakList");
                // One peak a band: the water Raman line near 417 nm and the sample's band near 450 nm.
                Assert.Equal(2, peaks);
                // Only the first peak's two cells are compared value by value; the second peak is
                // covered by the item count.
                Assert.Equal(peaks, peakList.Items.Count);
                Assert.Equal(doc.DocumentElement["Peak1Wavelen"].InnerText, peakList.Items[0].SubItems[0].Text);
                Assert.Equal(doc.DocumentElement["Peak1Absorb"].InnerText, peakList.Items[0].SubItems[1].Text);
                Assert.Equal(Str("ScanWavelengths_Absorbance"), peakList.Columns[1].Text);

                // Single requires exactly one entry for this instrument, so a missing log entry or
                // a duplicated one both fail.
                XmlElement entry = LogEntries(remote.Name).Single();
                Assert.Equal(Ics("tFunction", "Fid_LcSampleScan_1006"), entry.GetAttribute("Function"));
                Assert.Equal(results, entry.InnerText);

                // Results arriving expand the dialog (as large as the window manager let it be) and enable printing.
                Assert.Equal(Str("CollapseResults"), Find<Button>(dialog, "resultsButton").Text);
                // The cast truncates the product. A collapsed height of 300 gives 630, and 301
                // gives 632.1, which truncates to 632.
                Assert.Equal((int)(collapsed.Height * 2.1), dialog.Height);
                Assert.True(Find<Button>(dialog, "printButton").Enabled);
            }
        }

        [Fact]
        public void ZeroScanShowsItsProgressAndPlotsWithoutPeaks()
        {
            RemoteW2475 remote;
            using (FLRScanWavelengths dialog = Open(out remote, true))
            {
                Find<RadioButton>(dialog, "zeroScanRadio").Checked = true;
                Find<TextBox>(dialog, "startWavelen").Text = "380";
                Find<TextBox>(dialog, "endWavelen").Text = "500";
                Find<TextBox>(dialog, "scanRate").Text = "60";
                Find<Button>(dialog, "startScanButton").PerformClick();

                // While the detector runs this dialog's function, its step shows (the wavelength reached).
                Label state = Find<Label>(dialog, "functionState");
                // Waiting for a step that ends in " nm" proves the in-progress text was shown
                // before the scan ends and clears it.
                TestHost.WaitFor(() => state.Text.EndsWith(" nm"));
                TestHost.WaitFor(() => Find<TextBox>(dialog, "startWavelen").Enabled);

                Assert.Equal(Str("DiagBase_Start"), Find<Button>(dialog, "startScanButton").Text);
                // Once the scan is over, the state label is emptied.
                Assert.Equal("", state.Text);
                Assert.True(PlottedPixels(dialog) > 50);
                // A zero scan has no results to show or log.
                Assert.Empty(Find<ListView>(dialog, "peakList").Items);
                Assert.Equal(Str("ExpandResults"), Find<Button>(dialog, "resultsButton").Text);
                Assert.Empty(LogEntries(remote.Name));
                // Its empty results are not parsed as XML (which throws and is trace-logged).
                Assert.DoesNotContain("Root element is missing", TraceText());
            }
        }

        [Fact]
        public void ADialogWithoutStateLabelOrCounterStillStartsAndEndsItsScan()
        {
            RemoteW2475 remote;
            using (FLRScanWavelengths dialog = Open(out remote, true))
            {
                dialog.FunctionStateLabel = null;
                dialog.RuntimeCounter = null;
                // The trace length is recorded here so that only text written after this point is
                // searched for exceptions.
                int traced = TraceText().Length;
                Find<RadioButton>(dialog, "zeroScanRadio").Checked = true;
                Find<TextBox>(dialog, "startWavelen").Text = "380";
                Find<TextBox>(dialog, "endWavelen").Text = "430";
                Find<TextBox>(dialog, "scanRate").Text = "80";
                RunScan(dialog);

                Assert.Equal(Str("DiagBase_Start"), Find<Button>(dialog, "startScanButton").Text);
                Assert.True(Find<Button>(dialog, "startScanButton").Enabled);
                // The idle statuses that follow are handled without an exception.
                TestHost.Pump(1500);
                Assert.DoesNotContain("NullReferenceException", TraceText().Substring(traced));
            }
        }

        [Fact]
        public void StartIsRefusedForUnreadableFieldsEndNotAboveStartAndABusyDetector()
        {
            RemoteW2475 remote;
            using (FLRScanWavelengths dialog = Open(out remote, true))
            {
                Button start = Find<Button>(dialog, "startScanButton");
                // One answerer for both cases: the first dialog that opens must be the second case's.
                Func<string> shown = TestHost.AnswerNextDialog(DialogResult.OK);

                // A field that does not parse: nothing starts and nothing is said.
                Find<TextBox>(dialog, "gain").Text = "1x";
                start.PerformClick();
                Assert.Null(shown());
                Assert.Equal(Str("DiagBase_Start"), start.Text);
                Assert.True(remote.IsIdle);

                Find<TextBox>(dialog, "gain").Text = "1";
                // The start field cannot go below 375, so an end of 375 is not above the start.
                Find<TextBox>(dialog, "endWavelen").Text = "375";
                start.PerformClick();
                // The refusal shows the error system-state text.
                Assert.Equal(Ics("tSystemState", "SystemStateError_5"), shown());
                Assert.Equal(Str("DiagBase_Start"), start.Text);
                Assert.True(Find<TextBox>(dialog, "startWavelen").Enabled);
                Assert.True(remote.IsIdle);

                // The detector busy with another function: the user is told, the dialog stays as it was.
                Find<TextBox>(dialog, "endWavelen").Text = "475";
                // A long scan is started directly on the detector, bypassing the dialog, so the
                // detector is busy with a function the dialog did not start.
                remote.PerformSampleScan(375, 900, 30, true, 365, 1, true);
                // The pause lets the busy status reach the dialog before Start is clicked.
                TestHost.Pump(1500);
                Func<string> busy = TestHost.AnswerNextDialog(DialogResult.OK);
                start.PerformClick();
                Assert.Equal(Str("ErrorCaption"), busy());
                Assert.Equal(Str("DiagBase_Start"), start.Text);
                // The directly started scan is ended here, before the dialog is disposed.
                remote.ResetInstrument();
            }
        }

        [Fact]
        public void StopAbortsTheScanWithoutResults()
        {
            RemoteW2475 remote;
            using (FLRScanWavelengths dialog = Open(out remote, true))
            {
                Button start = Find<Button>(dialog, "startScanButton");
                // A range up to 900 nm at rate 30 makes the run long enough to stop partway
                // through.
                Find<TextBox>(dialog, "endWavelen").Text = "900";
                Find<TextBox>(dialog, "scanRate").Text = "30";
                start.PerformClick();
                // Stop is enabled after a few seconds of the run.
                Assert.False(start.Enabled);
                TestHost.WaitFor(() => start.Enabled);
                Assert.Equal(Str("DiagBase_Stop"), start.Text);
                Assert.False(remote.IsIdle);

                start.PerformClick();
                // The detector already reads idle when the click returns, so stopping takes effect
                // within the click handler.
                Assert.True(remote.IsIdle);
                Assert.Equal(Str("DiagBase_Start"), start.Text);
                Assert.True(Find<Button>(dialog, "closeButton").Enabled);
                TestHost.WaitFor(() => Find<TextBox>(dialog, "startWavelen").Enabled);

                Assert.Empty(Find<ListView>(dialog, "peakList").Items);
                Assert.Equal(Str("ExpandResults"), Find<Button>(dialog, "resultsButton").Text);
                Assert.Empty(LogEntries(remote.Name));
            }
        }

        [Fact]
        public void GratingsStayOppositeAndTheScanRangeKeepsClearOfTheFixedWavelength()
        {
            RemoteW2475 remote;
            using (FLRScanWavelengths dialog = Open(out remote, false))
            {
                ComboBox scanGrating = Find<ComboBox>(dialog, "scanGratingDropdown");
                ComboBox fixedGrating = Find<ComboBox>(dialog, "stationaryGratingDropdown");
                ComboBox units = Find<ComboBox>(dialog, "dataUnitsDropdown");
                ConsoleTextBox fixedWl = Find<ConsoleTextBox>(dialog, "fixedWavelen");
                ConsoleTextBox startWl = Find<ConsoleTextBox>(dialog, "startWavelen");
                ConsoleTextBox endWl = Find<ConsoleTextBox>(dialog, "endWavelen");
                string caption = Str("ScanWavelenghts_Error_Caption");

                // Emission scanned (index 0): the range starts 10 nm above the fixed 365 nm, up to 900.
                Assert.Equal(1, fixedGrating.SelectedIndex);
                // The fixed wavelength is 365, so the start minimum is 365 + 10 = 375, and the
                // fixed maximum of 890 is 900 − 10.
                Assert.Equal(375f, startWl.Minimum);
                Assert.Equal(900f, startWl.Maximum);
                Assert.Equal(890f, fixedWl.Maximum);

                // A fixed wavelength moved up moves the start limit; a start below it is raised to it.
                fixedWl.Text = "500";
                endWl.Text = "600";
                Func<string> shown = TestHost.AnswerNextDialog(DialogResult.OK);
                // Changing the units makes the dialog re-check the typed values, which opens the
                // error box answered above.
                units.SelectedIndex = 1;
                Assert.Equal(caption, shown());
                // The start was below the new limit of 500 + 10 = 510, so it is raised to 510, and
                // the end minimum follows it to 510.
                Assert.Equal(510f, startWl.Value);
                Assert.Equal(510f, endWl.Minimum);
                Assert.Equal(600f, endWl.Value);

                // Excitation scanned (index 1): the other dropdown flips; the range ends 10 nm below the fixed one.
                endWl.Text = "480";
                shown = TestHost.AnswerNextDialog(DialogResult.OK);
                scanGrating.SelectedIndex = 1;
                Assert.Equal(caption, shown());
                Assert.Equal(0, fixedGrating.SelectedIndex);
                // With excitation scanned, the fixed 500 caps the start at 500 − 10 = 490; the
                // start falls back to its floor of 200, and the fixed minimum becomes 200 + 10 =
                // 210.
                Assert.Equal(200f, startWl.Value);
                Assert.Equal(200f, startWl.Minimum);
                Assert.Equal(490f, startWl.Maximum);
                Assert.Equal(210f, fixedWl.Minimum);
                Assert.Equal(900f, fixedWl.Maximum);

                // An end above the limit is lowered to it.
                endWl.Text = "600";
                shown = TestHost.AnswerNextDialog(DialogResult.OK);
                units.SelectedIndex = 0;
                Assert.Equal(caption, shown());
                // An end of 600 is above the 490 limit, so it is lowered to 490.
                Assert.Equal(490f, endWl.Value);

                // Choosing the fixed grating flips the scanned one back (fixed 300 nm: the range starts at 310).
                fixedWl.Text = "300";
                shown = TestHost.AnswerNextDialog(DialogResult.OK);
                fixedGrating.SelectedIndex = 1;
                Assert.Equal(caption, shown());
                Assert.Equal(0, scanGrating.SelectedIndex);
                // A fixed wavelength of 300 with emission scanned gives a start of 300 + 10 = 310.
                Assert.Equal(310f, startWl.Value);
            }
        }

        private static string Run(string tool, string arguments)
        {
            // The tool runs without a shell and only standard output is captured; ReadToEnd blocks
            // until the tool closes that stream.
            ProcessStartInfo start = new ProcessStartInfo(tool, arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start(start))
                return process.StandardOutput.ReadToEnd();
        }

        [Fact]
        public void PrintAfterASampleScanGivesOneLandscapePageWithRangeRateAndPeaks()
        {
            RemoteW2475 remote;
            using (FLRScanWavelengths dialog = Open(out remote, true))
            {
                Find<TextBox>(dialog, "startWavelen").Text = "380";
                Find<TextBox>(dialog, "endWavelen").Text = "460";
                Find<TextBox>(dialog, "scanRate").Text = "80";
                RunScan(dialog);

                // The printer stand-in (tests/pdf-printer) writes each printout as a PDF into ~/PDF.
                string folder = System.IO.Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
                Func<string[]> printed = () => System.IO.Directory.Exists(folder) ? System.IO.Directory.GetFiles(folder, "*.pdf") : new string[0];
                string[] before = printed();
                // The print dialog is accepted by clicking its own AcceptButton.
                TestHost.WhenDialogOpens(printDialog => ((Button)printDialog.AcceptButton).PerformClick());
                Find<Button>(dialog, "printButton").PerformClick();
                string pdf = null, info = "";
                // The loop waits up to 30000 ms for a PDF that was not there before the click. It
                // also requires pdfinfo to report "Pages:", so a file that is still being written
                // is not read.
                TestHost.WaitFor(() => (pdf = printed().Except(before).FirstOrDefault()) != null
                    && (info = Run("pdfinfo", "\"" + pdf + "\"")).Contains("Pages:"), 30000);

                // The \n anchors the count, so "Pages: 1" passes but "Pages: 12" does not.
                Assert.Matches(@"Pages:\s+1\n", info);
                Match size = Regex.Match(info, @"Page size:\s+([\d.]+) x ([\d.]+)");
                // A width greater than the height means landscape; for example, 842 x 595 passes
                // and 595 x 842 fails.
                Assert.True(double.Parse(size.Groups[1].Value) > double.Parse(size.Groups[2].Value));
                // The whole plot on the page, below the text (the plot is the page's one image).
                Match plot = Regex.Match(Run("pdftocairo", "-svg \"" + pdf + "\" -"),
                    @"<image [^>]*height=""([\d.]+)""[\s\S]*?#image\d+"" transform=""matrix\([\d.]+,0,0,([\d.]+),[\d.]+,([\d.]+)\)");
                // The regex captures the image's height, its vertical scale and its vertical
                // offset. The bottom is the offset plus height times scale, so an offset of 200,
                // height 300 and scale 1.5 give a bottom of 650.
                double top = double.Parse(plot.Groups[3].Value), bottom = top + double.Parse(plot.Groups[1].Value) * double.Parse(plot.Groups[2].Value);
                // The largest yMax over all words is the lowest edge of any text on the page; Max
                // throws if the page has no text.
                double textBottom = Regex.Matches(Run("pdftotext", "-bbox \"" + pdf + "\" -"), @"yMax=""([\d.]+)""").Cast<Match>().Max(m => double.Parse(m.Groups[1].Value));
                // The plot must start at or below all text and end within the page height.
                Assert.True(top >= textBottom && bottom <= double.Parse(size.Groups[2].Value), top + " to " + bottom + " below " + textBottom);
                string text = Run("pdftotext", "\"" + pdf + "\" -");
                Assert.Contains(string.Format(Str("ScanWavelengths_Title"), Ics("tFunction", "Fid_LcSampleScan_1006")).Trim(), text);
                // The range is formatted with float arguments, as the dialog's values are compared
                // as floats elsewhere.
                Assert.Contains(string.Format(Str("ScanWavelengths_Range"), 380f, 460f, 80f).Trim(), text);
                string results;
                remote.GetSampleScanResults(out results);
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(results);
                XmlElement root = doc.DocumentElement;
                // Each peak's label and its wavelength line are expected together in the extracted
                // text.
                for (int p = 1; p <= int.Parse(root["NumberOfPeaks"].InnerText); p++)
                    Assert.Contains(string.Format(Str("ScanWavelengths_Peak"), p) + string.Format(Str("ScanWavelengths_Wavelength"),
                        root["Peak" + p + "Wavelen"].InnerText, root["Peak" + p + "Absorb"].InnerText, root["SignalUnits"].InnerText).Trim(), text);
            }
        }

        [Fact]
        public void ResultsButtonExpandsAndCollapsesTheDialog()
        {
            RemoteW2475 remote;
            using (FLRScanWavelengths dialog = Open(out remote, false))
            {
                Button results = Find<Button>(dialog, "resultsButton");
                Size collapsed = dialog.Size;
                // While collapsed, the maximum size equals the current size, so the dialog cannot
                // be enlarged by dragging.
                Assert.Equal(collapsed, dialog.MaximumSize);

                // Heights as the window manager left them.
                TestHost.WindowManagerAnswersAfter(results.PerformClick);
                Assert.Equal((int)(collapsed.Height * 2.1), dialog.Height);
                Assert.Equal(Str("CollapseResults"), results.Text);
                // Size.Empty lifts the size limit while the results are shown.
                Assert.Equal(Size.Empty, dialog.MaximumSize);

                TestHost.WindowManagerAnswersAfter(results.PerformClick);
                Assert.Equal(collapsed.Height, dialog.Height);
                Assert.Equal(Str("ExpandResults"), results.Text);
                Assert.Equal(collapsed, dialog.MaximumSize);
            }
        }

        [Fact]
        public void XmlToTextListsEachPeakAndFallsBackToTheXml()
        {
            TestHost.WaitFor(() => true); // the plug-in's resources
            // The header ends with CRLF, and each peak line follows it with no separator of its
            // own.
            string header = Str("ProductName2475") + ": " + Str("Scan") + "\r\n";
            Func<int, string, string, string> peak = (n, wl, value) =>
                string.Format(Str("ScanWavelengths_Peak"), n) + string.Format(Str("ScanWavelengths_Wavelength"), wl, value, "EU");

            string one = "<SampleScanResults><NumberOfPeaks>1</NumberOfPeaks><SignalUnits>EU</SignalUnits>"
                + "<Peak1Wavelen>417</Peak1Wavelen><Peak1Absorb>12.50</Peak1Absorb></SampleScanResults>";
            Assert.Equal(header + peak(1, "417", "12.50"), FLRScanWavelengths.XmlToText(one));

            string four = "<SampleScanResults><NumberOfPeaks>4</NumberOfPeaks><SignalUnits>EU</SignalUnits>";
            for (int i = 1; i <= 4; i++)
                four += "<Peak" + i + "Wavelen>" + (400 + i) + "</Peak" + i + "Wavelen><Peak" + i + "Absorb>" + i + ".00</Peak" + i + "Absorb>";
            four += "</SampleScanResults>";
            Assert.Equal(header + peak(1, "401", "1.00") + peak(2, "402", "2.00") + peak(3, "403", "3.00") + peak(4, "404", "4.00"),
                FLRScanWavelengths.XmlToText(four));

            // Results it cannot read come back as they are.
            string broken = "<SampleScanResults><NumberOfPeaks>2</NumberOfPeaks></SampleScanResults>";
            // This input declares 2 peaks but has no peak elements and no SignalUnits, so it comes
            // back unchanged.
            Assert.Equal(broken, FLRScanWavelengths.XmlToText(broken));
        }
    }
}

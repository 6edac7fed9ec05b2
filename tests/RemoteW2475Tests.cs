/*
 * Exercises RemoteW2475 against detectors published by TestHost, and against one built with a null
 * id that has no device behind it. Getters are checked for how they read the detector's periodic
 * status document and its configuration, including off-line and malformed status. Commands are
 * checked by what they change in the status document or in the getters: lamp, wavelengths, gain,
 * filter position, switches, lamp history, serial number, exclusive access, visual identification,
 * DoCommand, scans and diagnostics. Idle publishes a detector and waits until it is idle, Root
 * parses a returned document to its root element, and Ics gives the expected state texts. Waits go
 * through TestHost.WaitFor because status arrives on its own schedule.
 */
using System;
using System.Xml;
using Talrelor.ACQUITY;
using Talrelor.ACQUITY.Remote;
using Xunit;

namespace W2475.Tests
{
    public class RemoteW2475Tests
    {
        /// <summary>
        /// A delegate type is needed because the results getters return through an out parameter,
        /// which Func and Action cannot declare.
        /// </summary>
        private delegate void ResultsReader(RemoteW2475 remote, out string xml);

        private static string Ics(string type, string id)
        {
            return TestHost.ShippedIcs(type, id);
        }

        /// <summary>
        /// Most commands below are issued after this wait, so they reach an idle detector.
        /// </summary>
        private static RemoteW2475 Idle()
        {
            RemoteW2475 remote = TestHost.Publish();
            TestHost.WaitUntilIdle(remote);
            return remote;
        }

        private static XmlElement Root(string xml)
        {
            XmlDocument doc = new XmlDocument();
            // LoadXml throws XmlException on malformed text, so a malformed returned document
            // fails the test here.
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }

        [Fact]
        public void WithoutStatusOrDeviceGettersGiveDefaultsAndCommandsFail()
        {
            // A null id sets nothing up: no device, no status, no configuration.
            RemoteW2475 remote = new RemoteW2475(null, null);
            // Without status each getter falls back to a fixed default: empty texts, Off for the
            // LED, None for the filter position, and true for idle, on-line and available.
            Assert.Equal("", remote.StatusState);
            Assert.Equal("", remote.Alarm);
            Assert.Equal("Off", remote.LedState);
            Assert.Equal("", remote.ChannelA.excitationWavelength);
            Assert.False(remote.Switch1On);
            Assert.False(remote.RemoteInputOn);
            Assert.Equal(FLRFilterPosition.None, remote.FilterPosition);
            Assert.True(remote.IsIdle);
            Assert.False(remote.IsInitializing);
            Assert.True(remote.IsOnLine);
            Assert.True(remote.IsAvailable);
            Assert.False(remote.IsExclusive);
            Assert.Equal("", remote.SerialNumber);
            // These are the version and checksum defaults; a later test checks that the published
            // detector's values differ from them.
            Assert.Equal("0.00.0000", remote.SoftwareVersion);
            Assert.Equal("0.00.0000", remote.IcsSoftwareVersion);
            Assert.Equal("0x1234ABCD", remote.Checksum);
            Assert.Equal("", remote.ConfigurationXml);
            Assert.Null(remote.Name);
            // InstrumentType is the one getter here that throws instead of giving a default.
            Assert.Throws<NullReferenceException>(() => remote.InstrumentType);

            // Commands fail without a device: logged, reported by their result.
            remote.SetLamp(true);
            Assert.False(remote.PerformSampleScan(250, 450, 1000, true, 350, 1, true));
            string xml;
            Assert.False(remote.GetDiagnosticData(out xml));
            // On failure the out values are still set: empty text for the data, and null for the
            // history arrays.
            Assert.Equal("", xml);
            string[] dates, serials, hours;
            Assert.False(remote.GetLampHistory(out dates, out serials, out hours));
            Assert.Null(serials);
            sbyte granted;
            remote.RequestExclusive(out granted);
            // Exclusive access is refused, reported as 0.
            Assert.Equal((sbyte)0, granted);
            Assert.Equal("", remote.GetContext());
            // The one command without a catch passes the failure on.
            Assert.ThrowsAny<Exception>(() => remote.EnableConfig(true, 0));
        }

        [Fact]
        public void GettersReadTheDetectorsStatusAndConfiguration()
        {
            RemoteW2475 remote = TestHost.Publish();
            // The first status arrives while the detector is still initializing, so it is neither
            // idle nor available.
            TestHost.WaitFor(() => remote.StatusState.Length > 0);
            Assert.True(remote.IsInitializing);
            Assert.False(remote.IsIdle);
            Assert.False(remote.IsAvailable);
            TestHost.WaitFor(() => remote.IsIdle);
            Assert.False(remote.IsInitializing);
            Assert.True(remote.IsAvailable);
            Assert.Equal(Ics("tSystemState", "SystemStateIdle_1"), remote.StatusState);
            Assert.Equal(Ics("tFunction", "Fid_None_0"), remote.Function);
            Assert.Equal(Ics("tLampState", "LampOff_0"), remote.LampState);
            Assert.Equal(Ics("tOperatingMode", "DataSingle_3"), remote.DataMode);
            Assert.Equal(Ics("tFilterPosition", "FilterPositionNone_0"), remote.FilterPositionText);
            Assert.Equal("1", remote.Gain);
            Assert.Equal("", remote.Alarm);
            // Fields the test does not set are compared with the status document's own text.
            XmlElement status = Root(remote.StatusXml);
            Assert.Equal(status["SignalUnits"].InnerText, remote.SignalUnits);
            Assert.Equal(status["LampSerialNumber"].InnerText, remote.LampSerialNumber);
            Channel a = remote.ChannelA;
            Assert.Equal("350", a.excitationWavelength);
            Assert.Equal("450", a.emissionWavelength);
            Assert.Equal(status["ChannelA"]["TimeConstant"].InnerText, a.timeConstant);
            // An unset channel reads 0 here, while without status it reads empty.
            Assert.Equal("0", remote.ChannelD.excitationWavelength);
            Assert.False(remote.LampInputOn || remote.ChartMarkInputOn || remote.AutoZeroInputOn);
            Assert.Equal("W2475", remote.InstrumentType);

            // Configuration: packed two ASCII bytes a char, unpacked to twice the length.
            Assert.StartsWith("<W2475Configuration>", remote.ConfigurationXml);
            // The serial is the part of Name after '#'; for example, X#A01 gives A01. Without a
            // '#', IndexOf gives -1 and the whole name is taken.
            Assert.Equal(remote.Name.Substring(remote.Name.IndexOf('#') + 1), remote.SerialNumber);
            Assert.Matches(@"^\d+\.\d+\.\d+$", remote.SoftwareVersion);
            Assert.NotEqual("0.00.0000", remote.IcsSoftwareVersion);
            Assert.Matches("^0x[0-9A-F]{8}$", remote.Checksum);
            // The published detector's checksum must differ from the no-device default.
            Assert.NotEqual("0x1234ABCD", remote.Checksum);

            // Right after a periodic status: "not found" takes the detector off-line, a bad
            // document is kept as text while the getters keep the last good one.
            string last = remote.StatusXml;
            // ReferenceEquals waits for a new status string, not new content, so the posts below
            // come right after a periodic update.
            TestHost.WaitFor(() => !ReferenceEquals(remote.StatusXml, last));
            // Posting to this instrument's buffer reaches the remote's status directly.
            ChannelBuffer buffer = StatusCollator.TheCollator.AddInstrument(remote.Name);
            buffer.PostDetailedStatus("InstrStatus_NOTFOUND", remote.StatusXml);
            Assert.False(remote.IsOnLine);
            Assert.False(remote.IsAvailable);
            // StatusXml returns the truncated document as text, while StatusState still gives the
            // last good idle text.
            buffer.PostDetailedStatus("InstrStatus_OK", "<W2475Status>");
            Assert.True(remote.IsOnLine);
            Assert.Equal("<W2475Status>", remote.StatusXml);
            Assert.Equal(Ics("tSystemState", "SystemStateIdle_1"), remote.StatusState);
        }

        [Fact]
        public void SettingCommandsReachTheDetector()
        {
            RemoteW2475 remote = Idle();
            remote.SetLamp(true);
            // Lamp on shows as the on state and a Green LED.
            Assert.Equal(Ics("tLampState", "LampOn_3"), remote.LampState);
            Assert.Equal("Green", remote.LedState);

            // Wavelengths are rounded to whole numbers; the second channel makes the mode dual.
            remote.SetExcitationWavelength(279.6f, FLRChannel.ChannelB);
            remote.SetEmissionWavelength(350.4f, FLRChannel.ChannelB);
            Assert.Equal("280", remote.ChannelB.excitationWavelength);
            Assert.Equal("350", remote.ChannelB.emissionWavelength);
            Assert.Equal("350", remote.ChannelA.excitationWavelength);
            Assert.Equal(Ics("tOperatingMode", "DataDual_4"), remote.DataMode);

            remote.Gain = "2.5";
            Assert.Equal("2.5", remote.Gain);
            // Non-numeric gain text makes the gain read 0, while 2.5 is kept as given.
            remote.Gain = "abc";
            Assert.Equal("0", remote.Gain);

            // None is left out because it is the position after initialization, so each listed
            // position is a change.
            foreach (FLRFilterPosition position in new[] { FLRFilterPosition.Order, FLRFilterPosition.Erbium, FLRFilterPosition.Shutter })
            {
                remote.FilterPosition = position;
                Assert.Equal(position, remote.FilterPosition);
            }
            // The text follows the last position set, Shutter.
            Assert.Equal(Ics("tFilterPosition", "FilterPositionShutter_3"), remote.FilterPositionText);

            remote.SetSwitchState(FLRSwitches.Switch2, true);
            Assert.True(remote.Switch2On);
            // Setting Switch2 leaves Switch1 off.
            Assert.False(remote.Switch1On);

            // Sent to the detector but not read back by the getters.
            remote.SetLampHoursThreshold(1500);
            remote.SetThermalCompensation(0.5f, true);
            XmlElement status = Root(remote.StatusXml);
            Assert.Equal("1500", status["LampHoursThreshold"].InnerText);
            Assert.Equal("0.5", status["TemperatureCompensationFactor"].InnerText);
            Assert.Equal("True", status["TemperatureCompensationEnabled"].InnerText);
            // These getters stay at their defaults even though the status document holds the new
            // values.
            Assert.Equal("", remote.LampHoursThreshold);
            Assert.False(remote.IsTemperatureCompensationEnabled);
        }

        [Fact]
        public void LampHistoryLampChangeAndSerialNumberReachTheDetector()
        {
            RemoteW2475 remote = Idle();
            string[] dates, serials, hours;
            Assert.True(remote.GetLampHistory(out dates, out serials, out hours));
            // A fresh detector's history holds one lamp, the current one.
            Assert.Equal(new[] { remote.LampSerialNumber }, serials);
            Assert.Single(dates);
            Assert.Single(hours);

            Assert.True(remote.ChangeLamp("LNEW1", 3, 4, 2024));
            // The new lamp becomes the current one and is appended to the history, giving two
            // entries.
            Assert.Equal("LNEW1", remote.LampSerialNumber);
            Assert.True(remote.GetLampHistory(out dates, out serials, out hours));
            Assert.Equal("LNEW1", serials[1]);
            Assert.Equal("03/04/2024", dates[1]);
            Assert.Equal(2, hours.Length);

            // The configuration is read at start and reloaded by a reset.
            string serial = remote.SerialNumber;
            Assert.True(remote.SetSerialNumber("Z9999"));
            // SetSerialNumber succeeds, but the serial read from the configuration changes only
            // after ResetInstrument reloads it.
            Assert.Equal(serial, remote.SerialNumber);
            remote.ResetInstrument();
            Assert.Equal("Z9999", remote.SerialNumber);
        }

        [Fact]
        public void ExclusiveAccessIsGrantedToOneServerObject()
        {
            RemoteW2475 remote = Idle();
            // A second server object is created on the same detector name.
            RemoteW2475 other = new RemoteW2475(null, remote.Name);
            sbyte granted;
            remote.RequestExclusive(out granted);
            Assert.Equal((sbyte)1, granted);
            Assert.True(remote.IsExclusive);
            Assert.False(remote.IsAvailable);
            other.RequestExclusive(out granted);
            // While the first object holds the detector, the second is refused with 0, and its
            // release does not free the first one's hold.
            Assert.Equal((sbyte)0, granted);
            other.ReleaseExclusive();
            Assert.True(remote.IsExclusive);
            remote.ReleaseExclusive();
            // Only the holder's release ends exclusivity and restores availability.
            Assert.False(remote.IsExclusive);
            Assert.True(remote.IsAvailable);
        }

        [Fact]
        public void VisualIdContextAndDiagnosticDataComeFromTheDetector()
        {
            RemoteW2475 remote = Idle();
            // The constructor identifies for the default duration; 0 stops it.
            Assert.Equal("True", Root(remote.StatusXml)["Identifying"].InnerText);
            // A duration of 0 stops identification at once, and a non-zero duration restarts it.
            remote.VisualID(0);
            Assert.Equal("False", Root(remote.StatusXml)["Identifying"].InnerText);
            remote.VisualID(5);
            Assert.Equal("True", Root(remote.StatusXml)["Identifying"].InnerText);

            // The context document names the detector by its Name.
            Assert.Equal(remote.Name, Root(remote.GetContext())["DetectorId"].InnerText);
            // The lamp is switched on so that the reference reading is above zero.
            remote.SetLamp(true);
            string xml;
            Assert.True(remote.GetDiagnosticData(out xml));
            XmlElement data = Root(xml);
            Assert.Equal("DiagnosticData", data.Name);
            // The value is parsed with the invariant culture so the decimal point reads the same
            // on any machine.
            Assert.True(double.Parse(data["ChannelAReference"].InnerText, System.Globalization.CultureInfo.InvariantCulture) > 0);
            Assert.True(remote.GetDiagnosticXmlData(out xml));
            Assert.Equal("DiagnosticData", Root(xml).Name);
        }

        [Fact]
        public void DoCommandSwitchesTheLampBySysPrepAndLampOnly()
        {
            RemoteW2475 remote = Idle();
            string on = Ics("tLampState", "LampOn_3"), off = Ics("tLampState", "LampOff_0");
            Assert.True(remote.DoCommand("<SysPrep/>"));
            Assert.Equal(on, remote.LampState);
            Assert.True(remote.DoCommand("<Lamp>True</Lamp>"));
            Assert.Equal(off, remote.LampState);
            string result;
            // The overload with an out result reports failure here with an empty result, and the
            // lamp state is left as it was.
            Assert.False(remote.DoCommand("<SysPrep/>", out result));
            Assert.Equal("", result);
            Assert.Equal(off, remote.LampState);
            Assert.True(remote.DoCommand("<Lamp>true</Lamp>"));
            Assert.Equal(on, remote.LampState);
            // A command element other than SysPrep and Lamp returns false and changes nothing.
            Assert.False(remote.DoCommand("<Shutdown/>"));
            Assert.Equal(on, remote.LampState);
            // Malformed markup throws XmlException instead of returning false.
            Assert.Throws<XmlException>(() => remote.DoCommand("<Lamp>"));
        }

        [Fact]
        public void ZeroScanThenSampleScanGivePointsAndPeaksInRange()
        {
            RemoteW2475 remote = Idle();
            // Scans need the lamp on; the next test shows that a scan with it off ends in error.
            remote.SetLamp(true);
            float[] wavelengths, values;
            // The fastest rate the scan form allows: 0.2 s a scan, so the texts are read first.
            string zeroScan = Ics("tFunction", "Fid_LcZeroScan_1005"), sampleScan = Ics("tFunction", "Fid_LcSampleScan_1006");
            // The scan runs from 250 to 450, and Function is read right after the start, before
            // the scan completes.
            Assert.True(remote.PerformZeroScan(250, 450, 1000, true, 350, 1, true));
            Assert.Equal(zeroScan, remote.Function);
            TestHost.WaitFor(() => remote.IsIdle);
            // The zero scan data spans exactly the requested range, with the first point at the
            // start and the last at the end.
            Assert.True(remote.GetScanData(out wavelengths, out values));
            Assert.Equal(250f, wavelengths[0]);
            Assert.Equal(450f, wavelengths[wavelengths.Length - 1]);

            Assert.True(remote.PerformSampleScan(250, 450, 1000, true, 350, 1, true));
            Assert.Equal(sampleScan, remote.Function);
            TestHost.WaitFor(() => remote.IsIdle);
            Assert.True(remote.GetScanData(out wavelengths, out values));
            // Each wavelength has one value, and every wavelength lies in the scan's range.
            Assert.Equal(wavelengths.Length, values.Length);
            Assert.All(wavelengths, w => Assert.InRange(w, 250f, 450f));
            string xml;
            // The call's result is not checked; the document it returns gives the peak count.
            remote.GetSampleScanResults(out xml);
            XmlElement results = Root(xml);
            int peaks = int.Parse(results["NumberOfPeaks"].InnerText);
            Assert.InRange(peaks, 1, 4);
            // Peaks are numbered from 1, so the element names run from Peak1Wavelen up to the
            // count.
            for (int p = 1; p <= peaks; p++)
                Assert.InRange(double.Parse(results["Peak" + p + "Wavelen"].InnerText), 250, 450);
        }

        [Fact]
        public void ScanWithTheLampOffEndsInErrorUntilReset()
        {
            RemoteW2475 remote = Idle();
            // The lamp is left off: the scan still starts, and then the detector enters the error
            // state.
            Assert.True(remote.PerformSampleScan(250, 450, 1000, true, 350, 1, true));
            TestHost.WaitFor(() => remote.StatusState == Ics("tSystemState", "SystemStateError_5"));
            // The error raises an alarm and a Red LED, and the detector is not idle.
            Assert.NotEqual("", remote.Alarm);
            Assert.Equal("Red", remote.LedState);
            Assert.False(remote.IsIdle);
            // Reset returns the detector to idle at once and clears the alarm.
            remote.ResetInstrument();
            Assert.True(remote.IsIdle);
            Assert.Equal("", remote.Alarm);
        }

        [Fact]
        public void DiagnosticsRunAndReportTheirResults()
        {
            // Each diagnostic on its own detector, so they run at the same time.
            Func<RemoteW2475, bool>[] start =
            {
                r => r.PerformCalibration(), r => r.NormalizeUnits(), r => r.RamanNoiseTest(), r => r.AutoOptimizeGain(),
                r => r.CalibratePmt(), r => r.PerformNoiseTest(), r => r.PerformDriftTest(),
                r => r.AlignMirror(true), r => r.MinimizeInitialization(), r => r.ResetNvRam(),
            };
            // The function ids are in the same order as start.
            string[] functions =
            {
                "Fid_LcCalibration_1002", "Fid_LcNormalizeUnits_1003", "Fid_LcRamanNoiseTest_1007", "Fid_LcAutoOptimizeGain_1008",
                "Fid_LcPmtCalibration_1009", "Fid_LcNoiseTest_1010", "Fid_LcDriftTest_1011",
                "Fid_LcAlignMirror_1013", "Fid_LcMinimizeInitialization_1014", "Fid_LcResetNVRam_1012",
            };
            // Result readers exist for the first seven diagnostics only, paired by index with
            // start and roots; the last three starters have no results read.
            ResultsReader[] read =
            {
                (RemoteW2475 r, out string x) => r.GetCalibrationResults(out x),
                (RemoteW2475 r, out string x) => r.GetNormalizeUnitsResults(out x),
                (RemoteW2475 r, out string x) => r.GetRamanNoiseTestResults(out x),
                (RemoteW2475 r, out string x) => r.GetAutoOptimizeGainResults(out x),
                (RemoteW2475 r, out string x) => r.GetPmtCalibrationResults(out x),
                (RemoteW2475 r, out string x) => r.GetNoiseTestResults(out x),
                (RemoteW2475 r, out string x) => r.GetDriftTestResults(out x),
            };
            string[] roots =
            {
                "CalibrationResults", "NormalizeUnitsResults", "RamanNoiseTestResults", "AutoOptimizeGainResults",
                "PmtCalibrationResults", "NoiseTestResults", "DriftTestResults",
            };
            // All detectors are published before any wait, so their initializations overlap.
            RemoteW2475[] remotes = new RemoteW2475[start.Length];
            for (int i = 0; i < remotes.Length; i++)
                remotes[i] = TestHost.Publish();
            // A separate detector is used for AutoZero, which is started and cancelled on its own.
            RemoteW2475 autoZero = Idle();
            Array.ForEach(remotes, TestHost.WaitUntilIdle);
            for (int i = 0; i < remotes.Length; i++)
            {
                remotes[i].SetLamp(true);
                // Each diagnostic starts on its own detector with the lamp on, and its Function is
                // read at once.
                Assert.True(start[i](remotes[i]));
                Assert.Equal(Ics("tFunction", functions[i]), remotes[i].Function);
            }

            autoZero.SetLamp(true);
            Assert.True(autoZero.AutoZero());
            Assert.Equal(Ics("tFunction", "Fid_LcAutoZero_1004"), autoZero.Function);
            // Cancelling AutoZero returns the detector to idle without a wait.
            Assert.True(autoZero.CancelAutoZero());
            Assert.True(autoZero.IsIdle);

            // All diagnostics are awaited together before any results are read.
            TestHost.WaitFor(() => Array.TrueForAll(remotes, r => r.IsIdle));
            for (int i = 0; i < read.Length; i++)
            {
                string xml;
                read[i](remotes[i], out xml);
                XmlElement results = Root(xml);
                Assert.Equal(roots[i], results.Name);
                // Each results document must have at least two children, none of them empty.
                Assert.True(results.ChildNodes.Count >= 2, results.Name + " has no results");
                foreach (XmlNode value in results.ChildNodes)
                    Assert.NotEqual("", value.InnerText);
            }
            // The optimized gain is the detector's gain from then on.
            string gainResults;
            // remotes[3] ran AutoOptimizeGain, the fourth starter.
            remotes[3].GetAutoOptimizeGainResults(out gainResults);
            Assert.Equal(Root(gainResults)["Gain"].InnerText, remotes[3].Gain);
        }

        [Fact]
        public void RolesFollowTheRoleNumber()
        {
            RemoteW2475 remote = new RemoteW2475(null, null);
            // Filled from RoleIndex on first read.
            remote.RoleIndex = 2;
            // RoleIndex 2 gives FLR-3, while index 0 gives plain FLR below.
            Assert.Equal("FLR-3", remote.RoleID);
            remote.RoleRoot = "UV";
            // ApplyRole with a number also resets RoleRoot, overwriting the UV set just before.
            remote.ApplyRole(0);
            Assert.Equal("FLR", remote.RoleID);
            Assert.Equal(0, remote.RoleIndex);
            Assert.Equal("FLR", remote.RoleRoot);
            remote.ApplyRole(2);
            // A role given by name sets that name and index 1, whatever index was applied before.
            remote.ApplyRole("FLR-Custom");
            Assert.Equal("FLR-Custom", remote.RoleID);
            Assert.Equal(1, remote.RoleIndex);
            // A null role name reads back as empty.
            remote.RoleName = null;
            Assert.Equal("", remote.RoleName);

            // The default role name adds the serial number when the configuration has one.
            remote.ProductName = "FLR";
            // With no configuration there is no serial to add, so the product name stands alone.
            Assert.Equal("FLR", remote.DefaultRoleName);
            RemoteW2475 published = TestHost.Publish();
            published.ProductName = "FLR";
            // With a configuration, the serial follows in square brackets.
            Assert.Equal("FLR [" + published.SerialNumber + "]", published.DefaultRoleName);
        }

        [Fact]
        public void EditorManagerAndLeakDetectorMembers()
        {
            RemoteW2475 remote = TestHost.Publish();
            IEditorManager editor = remote;
            // The editor members come from the embedded identity document: the ProgID, the Method
            // root element and the short name.
            Assert.Equal(Identity.Info().EditorExtName, editor.ProgID);
            Assert.Equal(Identity.Info().RootElement("Method"), editor.RootXmlElement);
            Assert.Equal(Identity.Info().InstrumentType, editor.ShortName);

            ILeakDetector leak = remote;
            // Index 1 enables the second leak detector, whose flag appears in the status document.
            leak.EnableConfig(true, 1);
            Assert.Equal("True", Root(remote.StatusXml)["LeakDetector2Enabled"].InnerText);
            Assert.Equal(LeakDetectorState.NotInstalled, leak.State(1));
            Assert.Equal(LeakDetectorConfig.Disabled, leak.Config(1));
        }
    }
}

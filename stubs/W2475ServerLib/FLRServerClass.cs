// Stand-in for the detector's COM server: the server object (FLRServerClass), driving a simulated W2475.
using System;
using System.Collections.Generic;
using System.Security;
using System.Text;
using INSTRUMENTIFCLib;
using Talrelor.ACQUITY.Remote;

namespace W2475ServerLib
{
    /// <summary>
    /// A server object. Identify binds it to the simulated detector of an id; every server object
    /// bound to one id drives that one detector. Each command posts the status right after it.
    /// </summary>
    public class FLRServerClass : IFLRDiagnostics, IInstrument3, IDetector
    {
        private SimulatedDetector d;
        /// <summary>
        /// This object's place in the present scan: which scan it last read and how many of its
        /// points it has returned.
        /// </summary>
        private int readScan;
        private int readCount;

        private static string F(double value, string format)
        {
            return SimulatedDetector.F(value, format);
        }

        /// <summary>A results document: root element with name/value children.</summary>
        private static string Xml(string root, params string[] namesAndValues)
        {
            StringBuilder xml = new StringBuilder("<" + root + ">");
            // namesAndValues is read in pairs, so an odd count throws on the last name. Only
            // values are escaped, so names must already be valid element names. With no pairs the
            // result is "<root></root>".
            for (int i = 0; i < namesAndValues.Length; i += 2)
                xml.Append('<').Append(namesAndValues[i]).Append('>').Append(SecurityElement.Escape(namesAndValues[i + 1])).Append("</").Append(namesAndValues[i]).Append('>');
            return xml.Append("</").Append(root).Append('>').ToString();
        }

        private string Result(string root)
        {
            lock (d)
            {
                d.Advance();
                string xml;
                // A function that has not stored its results yet gives an empty root element.
                return d.Results.TryGetValue(root, out xml) ? xml : Xml(root);
            }
        }

        private void Run(string function, double seconds, bool needsLamp, Action done)
        {
            d.Run(function, seconds, needsLamp, done);
            d.Post();
        }

        #region IInstrument

        public void Identify(string instrumentId, int seconds)
        {
            // Must come first: until then d is null, and every other member throws on lock(d) or
            // d.Post(). Server objects bound to one id share d, so lock(d) orders their access.
            d = SimulatedDetector.Get(instrumentId);
            d.Identify(seconds);
            d.Post();
        }

        /// <summary>The configuration document, its ASCII bytes packed two per char (what RemoteW2475.Decompress unpacks).</summary>
        public void GetConfiguration(out string configurationXml)
        {
            string xml;
            lock (d)
            {
                // FNV-1a over the firmware and ICS versions.
                uint checksum = 2166136261;
                // The uint arithmetic wraps modulo 2^32, as FNV-1a expects.
                foreach (byte b in Encoding.ASCII.GetBytes(d.FirmwareVersion + d.IcsVersion))
                    checksum = (checksum ^ b) * 16777619;
                xml = Xml("W2475Configuration", "DetectorId", d.Id, "SerialNumber", d.SerialNumber, "FirmwareVersion", d.FirmwareVersion,
                    "IcsVersion", d.IcsVersion, "Checksum", "0x" + checksum.ToString("X8"));
            }
            // Pads to an even length so that every char holds two bytes. For ASCII text
            // bytes.Length equals xml.Length.
            if (xml.Length % 2 != 0)
                xml += " ";
            byte[] bytes = Encoding.ASCII.GetBytes(xml);
            char[] packed = new char[bytes.Length / 2];
            for (int i = 0; i < packed.Length; i++)
                packed[i] = (char)(bytes[2 * i] | (bytes[2 * i + 1] << 8));
            configurationXml = new string(packed);
        }

        public void RequestExclusive(string requester, out sbyte granted)
        {
            lock (d)
            {
                // Granted when nobody owns the detector or this object already does, so the owner
                // can repeat the request.
                granted = (sbyte)(d.Owner == null || d.Owner == this ? 1 : 0);
                if (granted == 1)
                    d.Owner = this;
            }
            d.Post();
        }

        public void ReleaseExclusive()
        {
            lock (d)
            {
                // A release from any object other than the owner leaves the owner unchanged.
                if (d.Owner == this)
                    d.Owner = null;
            }
            d.Post();
        }

        #endregion

        #region Settings

        public void VisualID(int seconds)
        {
            d.Identify(seconds);
            d.Post();
        }

        public void ResetInstrument()
        {
            d.Reset();
            d.Post();
        }

        public string GetContext()
        {
            lock (d)
                return Xml("Context", "DetectorId", d.Id, "SerialNumber", d.SerialNumber, "FirmwareVersion", d.FirmwareVersion,
                    "LampSerialNumber", d.LampSerial, "LampHours", F(d.LampHours, "0.0"));
        }

        public void GetDiagnosticData(out string resultsXml)
        {
            lock (d)
            {
                List<string> values = new List<string>();
                // Channels A to D are indexes 0 to 3 of Excitation and Emission.
                for (int i = 0; i < 4; i++)
                {
                    string channel = "Channel" + (char)('A' + i);
                    double reference = d.ReferenceEnergy(d.Excitation[i]);
                    double ratio = d.Light(d.Excitation[i], d.Emission[i], true);
                    // Sample is ratio × reference × gain: a reference of 2.00, a ratio of 0.1 and
                    // a gain of 10 give 2.000.
                    values.AddRange(new string[] { channel + "Reference", F(reference, "0.00"), channel + "Sample", F(ratio * reference * d.Gain, "0.000"),
                        channel + "Ratio", F(ratio, "0.0000"), channel + "Signal", F(d.ChannelSignal(i), "0.00") });
                }
                values.AddRange(new string[] { "MirrorEfficiency", F(d.Mirror, "0.00"), "LampHours", F(d.LampHours, "0.0"),
                    "ExcitationGratingError", F(d.ExcitationError, "0.0"), "EmissionGratingError", F(d.EmissionError, "0.0") });
                resultsXml = Xml("DiagnosticData", values.ToArray());
            }
        }

        public void SetExcitationWavelength(float wavelength, FLRChannel channel)
        {
            // The enum's numeric value is the index, with no range check here.
            lock (d)
                d.Excitation[(int)channel] = wavelength;
            d.Post();
        }

        public void SetEmissionWavelength(float wavelength, FLRChannel channel)
        {
            lock (d)
                d.Emission[(int)channel] = wavelength;
            d.Post();
        }

        public void SetGain(float gain)
        {
            lock (d)
                d.Gain = gain;
            d.Post();
        }

        public void SetFilterPosition(FLRFilterPosition position)
        {
            lock (d)
                d.Filter = position;
            d.Post();
        }

        public void SetLamp(sbyte on)
        {
            d.SetLamp(on != 0);
            d.Post();
        }

        public void SetLampHoursThreshold(float lampHoursThreshold)
        {
            lock (d)
                d.LampHoursThreshold = lampHoursThreshold;
            d.Post();
        }

        public void GetLampHistory(out Array installDates, out Array serialNumbers, out Array hours)
        {
            lock (d)
            {
                int n = d.LampHistory.Count;
                string[] dates = new string[n], serials = new string[n], lampHours = new string[n];
                for (int i = 0; i < n; i++)
                {
                    dates[i] = d.LampHistory[i][0];
                    serials[i] = d.LampHistory[i][1];
                    // The last entry is the lamp now fitted, so its hours come from the live
                    // counter rather than the stored value. An empty history gives three empty
                    // arrays.
                    lampHours[i] = i == n - 1 ? F(d.LampHours, "0.0") : d.LampHistory[i][2];
                }
                installDates = dates;
                serialNumbers = serials;
                hours = lampHours;
            }
        }

        public void ChangeLamp(ref string serialNumber, float month, float day, float year)
        {
            // The "00" formats round fractions, so a month of 2.6 gives "03".
            d.NewLamp(serialNumber, string.Format("{0:00}/{1:00}/{2:0000}", month, day, year));
            d.Post();
        }

        public void SetSerialNumber(string serialNumber)
        {
            lock (d)
                d.SerialNumber = serialNumber;
            d.Post();
        }

        public void SetSwitchState(FLRSwitches switchSelection, sbyte on)
        {
            // Switch values start at 1, so value 1 maps to Switches[0].
            lock (d)
                d.Switches[(int)switchSelection - 1] = on != 0;
            d.Post();
        }

        public void SetThermalCompensation(float compensationFactor, sbyte enabled)
        {
            lock (d)
            {
                d.ThermalFactor = compensationFactor;
                d.ThermalEnabled = enabled != 0;
            }
            d.Post();
        }

        public void SetLeakDetectConfig(sbyte enable, int index)
        {
            lock (d)
                d.LeakDetectors[index] = enable != 0;
            d.Post();
        }

        #endregion

        #region Scans

        public void PerformSampleScan(float startWavelen, float endWavelen, float scanRate, sbyte scanEmission, float staticWavelength, float gain, sbyte isEmissionUnits)
        {
            // The first argument selects a sample scan (false) or a zero scan (true).
            d.StartScan(false, startWavelen, endWavelen, scanRate, scanEmission != 0, staticWavelength, gain, isEmissionUnits != 0);
            d.Post();
        }

        public void PerformZeroScan(float startWavelen, float endWavelen, float scanRate, sbyte scanEmission, float staticWavelength, float gain, sbyte isEmissionUnits)
        {
            d.StartScan(true, startWavelen, endWavelen, scanRate, scanEmission != 0, staticWavelength, gain, isEmissionUnits != 0);
            d.Post();
        }

        /// <summary>The points of the present scan that this server object has not read yet.</summary>
        public void GetScanData(out Array wavelength, out Array values)
        {
            lock (d)
            {
                d.Advance();
                SimulatedDetector.Scan scan = d.CurrentScan;
                // A new scan number restarts the cursor, so the first read after a new scan starts
                // from the scan's first point.
                if (scan != null && scan.Number != readScan)
                {
                    readScan = scan.Number;
                    readCount = 0;
                }
                // Only points added since the last call are returned. With 40 points, 25 of them
                // already read, this gives 15. With no scan it gives two empty arrays. Each server
                // object keeps its own cursor, so every object bound to the detector gets every
                // point.
                int count = scan == null ? 0 : scan.Wavelengths.Count - readCount;
                float[] w = new float[count], v = new float[count];
                if (count > 0)
                {
                    scan.Wavelengths.CopyTo(readCount, w, 0, count);
                    scan.Values.CopyTo(readCount, v, 0, count);
                    readCount += count;
                }
                wavelength = w;
                values = v;
            }
        }

        /// <summary>The peaks (up to four, highest first) among the present scan's points.</summary>
        public void GetSampleScanResults(out string resultsXml)
        {
            lock (d)
            {
                d.Advance();
                SimulatedDetector.Scan scan = d.CurrentScan;
                List<int> peaks = new List<int>();
                bool units = scan != null ? scan.EmissionUnits : d.EmissionUnits;
                if (scan != null)
                {
                    List<float> v = scan.Values;
                    // max starts at 0, so if every value is negative the noise term alone sets the
                    // threshold.
                    float max = 0;
                    foreach (float value in v)
                        max = Math.Max(max, value);
                    // Above 5 % of the highest point and well above the noise.
                    double threshold = Math.Max(0.05 * max, d.Output(0.004 * scan.Gain, units));
                    // A peak is the highest point within 5 nm (5 points) on each side, so that the noise on
                    // one band's top gives one peak.
                    for (int i = 1; i < v.Count - 1; i++)
                    {
                        bool highest = v[i] > threshold;
                        for (int j = Math.Max(0, i - 5); highest && j <= Math.Min(v.Count - 1, i + 5); j++)
                            highest = j < i ? v[i] > v[j] : v[i] >= v[j];
                        if (highest)
                            peaks.Add(i);
                    }
                    peaks.Sort((a, b) => v[b].CompareTo(v[a]));
                }
                // More than four peaks are counted only as four. With no scan, peaks stays empty,
                // so the loop below never reads scan.
                List<string> values = new List<string> { "NumberOfPeaks", Math.Min(4, peaks.Count).ToString(), "SignalUnits", d.SignalUnits(units) };
                for (int p = 0; p < peaks.Count && p < 4; p++)
                {
                    values.AddRange(new string[] { "Peak" + (p + 1) + "Wavelen", F(scan.Wavelengths[peaks[p]], "0"),
                        "Peak" + (p + 1) + "Absorb", F(scan.Values[peaks[p]], "0.00") });
                }
                resultsXml = Xml("SampleScanResults", values.ToArray());
            }
        }

        #endregion

        #region Functions

        public void Autozero()
        {
            Run("Fid_LcAutoZero_1004", 1, true, delegate
            {
                for (int i = 0; i < 4; i++)
                    d.ZeroOffset[i] = d.ChannelRaw(i);
            });
        }

        public void CancelAutoZero()
        {
            if (d.IsRunning("Fid_LcAutoZero_1004"))
                d.Reset();
            d.Post();
        }

        /// <summary>
        /// Wavelength calibration: the excitation grating against the lamp's 467.1 nm line, then the
        /// emission grating against the water Raman line at 350 nm excitation. Corrects both.
        /// </summary>
        public void PerformCalibration()
        {
            Run("Fid_LcCalibration_1002", 4, true, delegate
            {
                double exPeak = SimulatedDetector.PeakNear(x => d.ReferenceEnergy(x), 467.1, 5);
                // The peak is found before ExcitationError is cleared, so exError is the error
                // that was in effect. A peak found at 468.3 gives −1.2.
                double exError = 467.1 - exPeak;
                d.ExcitationError = 0;
                double raman = SimulatedDetector.Raman(350);
                double emPeak = SimulatedDetector.PeakNear(x => d.Light(350, x, false), raman, 10);
                double emError = raman - emPeak;
                d.EmissionError = 0;
                d.Results["CalibrationResults"] = Xml("CalibrationResults", "ExcitationPeak", F(exPeak, "0.0"), "ExcitationError", F(exError, "0.0"),
                    "EmissionPeak", F(emPeak, "0.0"), "EmissionError", F(emError, "0.0"));
            });
        }

        public void GetCalibrationResults(out string resultsXml)
        {
            resultsXml = Result("CalibrationResults");
        }

        /// <summary>Scales emission units so that the water Raman peak (350 nm excitation, gain 1) reads 300 EU.</summary>
        public void NormalizeUnits()
        {
            Run("Fid_LcNormalizeUnits_1003", 3, true, delegate
            {
                double raman = SimulatedDetector.PeakNear(x => d.Light(350, x, false), SimulatedDetector.Raman(350), 10);
                double before = d.Output(d.Light(350, raman, false), true);
                // The factor is multiplied, not replaced: a reading of 250 EU scales it by 1.2. A
                // reading of 0 makes it infinite.
                d.UnitsFactor *= 300 / before;
                d.Results["NormalizeUnitsResults"] = Xml("NormalizeUnitsResults", "RamanWavelength", F(raman, "0.0"),
                    "RamanSignal", F(before, "0.00"), "NormalizationFactor", F(d.UnitsFactor, "0.0000"));
            });
        }

        public void GetNormalizeUnitsResults(out string resultsXml)
        {
            resultsXml = Result("NormalizeUnitsResults");
        }

        /// <summary>Water Raman signal (350 nm excitation) over its background and the noise of 60 readings.</summary>
        public void RamanNoiseTest()
        {
            Run("Fid_LcRamanNoiseTest_1007", 4, true, delegate
            {
                double raman = SimulatedDetector.Raman(350);
                // The signal is the Raman peak minus the background 30 nm above it, times the
                // gain.
                double signal = d.Output((d.Light(350, raman, false) - d.Light(350, raman + 30, false)) * d.Gain, true);
                double noise = StdDev(60, () => d.Output(d.Noise(d.Gain), true));
                d.Results["RamanNoiseTestResults"] = Xml("RamanNoiseTestResults", "RamanWavelength", F(raman, "0.0"), "RamanSignal", F(signal, "0.00"),
                    "Noise", F(noise, "0.000"), "SignalToNoise", F(signal / noise, "0"));
            });
        }

        public void GetRamanNoiseTestResults(out string resultsXml)
        {
            resultsXml = Result("RamanNoiseTestResults");
        }

        /// <summary>Sets the gain that brings channel A to 80 % of the photomultiplier's range.</summary>
        public void AutoOptimizeGain()
        {
            Run("Fid_LcAutoOptimizeGain_1008", 3, true, delegate
            {
                double light = d.Light(d.Excitation[0], d.Emission[0], true);
                // 0.8 / light is the gain that reaches 80 % of full scale. A light of 0.002 gives
                // 400, 0.0004 gives 2000, clamped to 1000, and 1 gives 0.8, rounded to 1. With no
                // light the gain is 1000.
                d.Gain = light > 0 ? (float)Math.Max(1, Math.Min(1000, Math.Round(0.8 / light))) : 1000;
                d.Results["AutoOptimizeGainResults"] = Xml("AutoOptimizeGainResults", "Gain", F(d.Gain, "0"),
                    "Signal", F(d.Output(light * d.Gain, d.EmissionUnits), "0.00"), "SignalUnits", d.SignalUnits(d.EmissionUnits));
            });
        }

        public void GetAutoOptimizeGainResults(out string resultsXml)
        {
            resultsXml = Result("AutoOptimizeGainResults");
        }

        /// <summary>Dark readings (shutter closed) at the present gain.</summary>
        public void CalibratePmt()
        {
            // Passes false for needsLamp, unlike the tests that need light.
            Run("Fid_LcPmtCalibration_1009", 3, false, delegate
            {
                double sum = 0;
                for (int i = 0; i < 100; i++)
                    sum += d.Noise(d.Gain);
                // DarkCurrent is the mean of the first 100 readings. DarkNoise comes from another
                // 100.
                d.Results["PmtCalibrationResults"] = Xml("PmtCalibrationResults", "Gain", F(d.Gain, "0.##"),
                    "DarkCurrent", F(d.Output(sum / 100, true), "0.000"), "DarkNoise", F(StdDev(100, () => d.Output(d.Noise(d.Gain), true)), "0.000"));
            });
        }

        public void GetPmtCalibrationResults(out string resultsXml)
        {
            resultsXml = Result("PmtCalibrationResults");
        }

        /// <summary>Peak-to-peak noise of 100 readings of channel A.</summary>
        public void PerformNoiseTest()
        {
            Run("Fid_LcNoiseTest_1010", 4, true, delegate
            {
                double min = double.MaxValue, max = double.MinValue, sum = 0;
                for (int i = 0; i < 100; i++)
                {
                    double value = d.ChannelSignal(0);
                    min = Math.Min(min, value);
                    max = Math.Max(max, value);
                    sum += value;
                }
                // Noise is peak-to-peak (max − min), and Signal is the mean of the same 100
                // readings.
                d.Results["NoiseTestResults"] = Xml("NoiseTestResults", "Signal", F(sum / 100, "0.00"), "Noise", F(max - min, "0.000"),
                    "SignalUnits", d.SignalUnits(d.EmissionUnits));
            });
        }

        public void GetNoiseTestResults(out string resultsXml)
        {
            resultsXml = Result("NoiseTestResults");
        }

        /// <summary>Drift of channel A over the next hour, from the lamp's warm-up.</summary>
        public void PerformDriftTest()
        {
            Run("Fid_LcDriftTest_1011", 4, true, delegate
            {
                double signal = d.Output(d.Light(d.Excitation[0], d.Emission[0], true) * d.Gain, d.EmissionUnits);
                // The signal is scaled by the relative change in warm-up over 60 minutes. With
                // WarmUpIn(0) = 0.98, WarmUpIn(60) = 0.99 and a signal of 100, the drift is about
                // 1.020.
                double drift = signal * (d.WarmUpIn(60) - d.WarmUpIn(0)) / d.WarmUpIn(0);
                d.Results["DriftTestResults"] = Xml("DriftTestResults", "Signal", F(signal, "0.00"), "DriftPerHour", F(drift, "0.000"),
                    "SignalUnits", d.SignalUnits(d.EmissionUnits));
            });
        }

        public void GetDriftTestResults(out string resultsXml)
        {
            resultsXml = Result("DriftTestResults");
        }

        /// <summary>Restores the default settings, then the detector initializes again.</summary>
        public void ResetNVRam()
        {
            Run("Fid_LcResetNVRam_1012", 2, false, delegate
            {
                // Initialize runs after Defaults so that it starts from the default settings.
                d.Defaults();
                d.Initialize();
            });
        }

        /// <summary>With align set, the lamp mirror is moved to full efficiency; otherwise it is only checked.</summary>
        public void AlignMirror(sbyte align)
        {
            Run("Fid_LcAlignMirror_1013", 3, true, delegate
            {
                // With align 0 the function still runs for 3 s with the lamp, but Mirror is left
                // unchanged.
                if (align != 0)
                    d.Mirror = 1;
            });
        }

        public void MinimizeInitialization()
        {
            Run("Fid_LcMinimizeInitialization_1014", 1, false, delegate
            {
                d.MinimizeInit = true;
            });
        }

        /// <summary>
        /// Population standard deviation (divides by n) from E[x²] − mean². n must be positive.
        /// Samples 1 and 3 give mean 2, mean square 5, variance 1 and result 1.
        /// </summary>
        private static double StdDev(int n, Func<double> sample)
        {
            double sum = 0, sumSquares = 0;
            for (int i = 0; i < n; i++)
            {
                double x = sample();
                sum += x;
                sumSquares += x * x;
            }
            double mean = sum / n;
            // Rounding can make the variance slightly negative, and Sqrt of that would be NaN, so
            // it is clamped to 0.
            return Math.Sqrt(Math.Max(0, sumSquares / n - mean * mean));
        }

        #endregion
    }
}

// Stand-in for the detector's COM server: the simulated W2475 detector shared by every server object bound to one id.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security;
using System.Text;
using System.Threading;
using Talrelor.ACQUITY;
using Talrelor.ACQUITY.Remote;

namespace W2475ServerLib
{
    /// <summary>
    /// One simulated detector: its settings, the function it runs, and its status, posted to the
    /// status collator every 500 ms and after each command. The flow cell holds water with a
    /// fluorophore (excitation bands at 280 and 350 nm, emission band at 450 nm); the water adds
    /// its Raman line. Signals are ratioed to the reference (lamp) energy.
    /// </summary>
    internal class SimulatedDetector
    {
        private static readonly Dictionary<string, SimulatedDetector> registry = new Dictionary<string, SimulatedDetector>();

        private const double DefaultIdentifySeconds = 10.0;
        private static readonly CultureInfo inv = CultureInfo.InvariantCulture;

        public static SimulatedDetector Get(string id)
        {
            lock (registry)
            {
                SimulatedDetector detector;
                if (!registry.TryGetValue(id, out detector))
                {
                    detector = new SimulatedDetector(id);
                    registry[id] = detector;
                }
                return detector;
            }
        }

        public readonly string Id;
        public string SerialNumber;
        public readonly string FirmwareVersion = "1.02.0040";
        public readonly string IcsVersion = "1.30";

        // Settings kept in NVRAM (see Defaults).
        public float[] Excitation, Emission;
        public double[] ZeroOffset;
        public float Gain;
        public FLRFilterPosition Filter;
        public bool[] Switches, LeakDetectors;
        public float ThermalFactor;
        public bool ThermalEnabled;
        public bool EmissionUnits;
        public double UnitsFactor;
        public float LampHoursThreshold;
        /// <summary>Settings no command changes: filter time constant (s) and bandwidth (nm).</summary>
        public readonly float[] TimeConstant = { 1, 1, 1, 1 };
        public readonly float Bandwidth = 18;

        public FLRServerClass Owner;
        public double ExcitationError;
        public double EmissionError;
        public double Mirror = 0.95;
        public bool MinimizeInit;
        public DateTime IdentifyUntil;

        public bool LampOn;
        public string LampSerial;
        private double lampHoursBefore;
        private DateTime lampOnSince;
        /// <summary>Each entry: install date, serial number, hours (the last entry's hours run on).</summary>
        public List<string[]> LampHistory = new List<string[]>();

        // The running function: state and function ids of the ICS enumeration data.
        private string stateId = "SystemStateIdle_1";
        private string functionId;
        private DateTime start;
        private double seconds;
        private bool needsLamp;
        private Action onDone;
        private string alarmText = "";
        private string alarmType = "";
        private int alarmValue;

        public Scan CurrentScan;
        public int ScanCount;
        public Dictionary<string, string> Results = new Dictionary<string, string>();

        private readonly Random random;
        private readonly Timer timer;
        private readonly object postLock = new object();
        private readonly ChannelBuffer buffer;

        public class Scan
        {
            public int Number;
            public bool Zero, ScanEmission, EmissionUnits;
            public float Start, End, Fixed, Gain;
            public List<float> Wavelengths = new List<float>();
            public List<float> Values = new List<float>();
        }

        private SimulatedDetector(string id)
        {
            Id = id;
            int pound = id.IndexOf('#');
            SerialNumber = pound >= 0 ? id.Substring(pound + 1) : id;
            random = new Random(id.GetHashCode());
            // Factory state: the gratings are slightly off until calibrated.
            ExcitationError = random.NextDouble() * 3 - 1.5;
            EmissionError = random.NextDouble() * 3 - 1.5;
            Defaults();
            LampSerial = "L" + SerialNumber;
            LampHistory.Add(new string[] { DateTime.Now.ToString("MM/dd/yyyy", inv), LampSerial, "0.0" });
            buffer = StatusCollator.TheCollator.AddInstrument(id);
            Initialize();
            timer = new Timer(delegate { Post(); }, null, 500, 500);
        }

        #region Functions

        public void Defaults()
        {
            lock (this)
            {
                Excitation = new float[] { 350, 0, 0, 0 };
                Emission = new float[] { 450, 0, 0, 0 };
                ZeroOffset = new double[4];
                Gain = 1;
                Filter = FLRFilterPosition.None;
                Switches = new bool[2];
                LeakDetectors = new bool[2];
                ThermalFactor = 0;
                ThermalEnabled = false;
                EmissionUnits = true;
                UnitsFactor = 1;
                LampHoursThreshold = 2000;
            }
        }

        /// <summary>Starts a function: the state turns to running until it is done.</summary>
        public void Run(string function, double runSeconds, bool lamp, Action done)
        {
            lock (this)
            {
                stateId = "SystemStateRunning_4";
                functionId = function;
                start = DateTime.Now;
                seconds = runSeconds;
                needsLamp = lamp;
                onDone = done;
                ClearAlarm();
            }
        }

        /// <summary>The start-up sequence, shorter once initialization is minimized.</summary>
        public void Initialize()
        {
            lock (this)
            {
                Run(null, MinimizeInit ? 0.5 : 2, false, null);
                stateId = "SystemStateInitializing_0";
            }
        }

        public void StartScan(bool zero, float startWavelen, float endWavelen, float scanRate, bool scanEmission, float fixedWavelen, float gain, bool emissionUnits)
        {
            lock (this)
            {
                CurrentScan = new Scan { Number = ++ScanCount, Zero = zero, Start = startWavelen, End = endWavelen, ScanEmission = scanEmission, Fixed = fixedWavelen, Gain = gain, EmissionUnits = emissionUnits };
                EmissionUnits = emissionUnits;
                Run(zero ? "Fid_LcZeroScan_1005" : "Fid_LcSampleScan_1006", Math.Abs(endWavelen - startWavelen) / scanRate, true, null);
            }
        }

        /// <summary>Stops whatever runs and clears an error: back to idle.</summary>
        public void Reset()
        {
            lock (this)
            {
                stateId = "SystemStateIdle_1";
                functionId = null;
                onDone = null;
                ClearAlarm();
            }
        }

        public bool IsRunning(string function)
        {
            lock (this)
                return stateId == "SystemStateRunning_4" && functionId == function;
        }

        private void ClearAlarm()
        {
            alarmText = "";
            alarmType = "";
            alarmValue = 0;
        }

        /// <summary>Moves the running function on to the present time.</summary>
        public void Advance()
        {
            if (stateId != "SystemStateRunning_4" && stateId != "SystemStateInitializing_0")
                return;
            if (needsLamp && !LampOn)
            {
                // Nothing to measure without light: the function ends in error with the lamp alarm.
                stateId = "SystemStateError_5";
                functionId = null;
                onDone = null;
                alarmText = "The lamp is off: turn the lamp on and reset the detector.";
                alarmType = "Lamp off";
                alarmValue = 1105;
                return;
            }
            double elapsed = (DateTime.Now - start).TotalSeconds;
            bool done = elapsed >= seconds;
            if (CurrentScan != null && (functionId == "Fid_LcZeroScan_1005" || functionId == "Fid_LcSampleScan_1006"))
                AddScanPoints(done ? 1.0 : elapsed / seconds);
            if (done)
            {
                Action action = onDone;
                stateId = "SystemStateIdle_1";
                functionId = null;
                onDone = null;
                if (action != null)
                    action();
            }
        }

        /// <summary>Adds the scan points (1 nm apart) measured up to that fraction of the scan.</summary>
        private void AddScanPoints(double fraction)
        {
            Scan scan = CurrentScan;
            int count = (int)Math.Floor(Math.Abs(scan.End - scan.Start)) + 1;
            int target = Math.Min(count, (int)(count * fraction) + 1);
            float step = scan.End >= scan.Start ? 1 : -1;
            for (int i = scan.Wavelengths.Count; i < target; i++)
            {
                float wavelength = scan.Start + i * step;
                double raw = scan.Zero ? 0 : scan.ScanEmission ? Light(scan.Fixed, wavelength, true) : Light(wavelength, scan.Fixed, true);
                scan.Wavelengths.Add(wavelength);
                scan.Values.Add((float)Output(raw * scan.Gain + Noise(scan.Gain), scan.EmissionUnits));
            }
        }

        #endregion

        #region Model

        private static double G(double x, double center, double width)
        {
            return Math.Exp(-(x - center) * (x - center) / (2 * width * width));
        }

        /// <summary>Emission wavelength of the water Raman line for an excitation wavelength.</summary>
        public static double Raman(double excitation)
        {
            return 1e7 / (1e7 / excitation - 3400);
        }

        public double LampHours
        {
            get { return lampHoursBefore + (LampOn ? (DateTime.Now - lampOnSince).TotalHours : 0); }
        }

        public void SetLamp(bool on)
        {
            lock (this)
            {
                if (on == LampOn)
                    return;
                if (on)
                    lampOnSince = DateTime.Now;
                else
                    lampHoursBefore = LampHours;
                LampOn = on;
            }
        }

        public void NewLamp(string serial, string date)
        {
            lock (this)
            {
                LampHistory[LampHistory.Count - 1][2] = LampHours.ToString("0.0", inv);
                LampHistory.Add(new string[] { date, serial, "0.0" });
                LampSerial = serial;
                lampHoursBefore = 0;
                lampOnSince = DateTime.Now;
            }
        }

        /// <summary>The filter in the emission path; Auto picks the order filter when second-order light would pass.</summary>
        public FLRFilterPosition FilterInPlace
        {
            get
            {
                if (Filter != FLRFilterPosition.Auto)
                    return Filter;
                return Emission[0] >= 2 * Excitation[0] ? FLRFilterPosition.Order : FLRFilterPosition.None;
            }
        }

        /// <summary>
        /// Reference energy at an excitation wavelength: xenon lamp continuum with its 467.1 nm
        /// line, aged and warming up.
        /// </summary>
        public double ReferenceEnergy(double excitation)
        {
            if (!LampOn || excitation <= 0)
                return 0;
            double ex = excitation + ExcitationError;
            return 100 * Mirror * (G(ex, 450, 250) + 0.5 * G(ex, 467.1, 1)) * Math.Exp(-LampHours / 4000) * WarmUpIn(0);
        }

        /// <summary>Relative lamp output that many minutes from now: it settles over the first hour.</summary>
        public double WarmUpIn(double minutes)
        {
            return 1 - 0.02 * Math.Exp(-((DateTime.Now - lampOnSince).TotalMinutes + minutes) / 20);
        }

        /// <summary>Ratioed signal of the flow cell at unit gain; without the sample, water only.</summary>
        public double Light(double excitation, double emission, bool withSample)
        {
            if (!LampOn || FilterInPlace == FLRFilterPosition.Shutter || excitation <= 0)
                return 0;
            double ex = excitation + ExcitationError;
            double em = emission + EmissionError;
            double fluorescence = withSample ? (G(ex, 350, 20) + 0.6 * G(ex, 280, 15)) * G(em, 450, 30) : 0;
            return (fluorescence + 0.3 * G(em, Raman(ex), 5)) * WarmUpIn(0);
        }

        /// <summary>Photomultiplier noise at a gain (raw units).</summary>
        public double Noise(double gain)
        {
            double u1 = 1.0 - random.NextDouble();
            double u2 = random.NextDouble();
            return 0.0005 * gain * Math.Sqrt(-2 * Math.Log(u1)) * Math.Cos(2 * Math.PI * u2);
        }

        /// <summary>Raw signal in emission units (EU) or energy units (photomultiplier volts).</summary>
        public double Output(double raw, bool emissionUnits)
        {
            return emissionUnits ? raw * 1000 * UnitsFactor : raw * 0.5;
        }

        /// <summary>Raw signal of a channel at the present gain, before auto-zero; a channel without an excitation wavelength is off.</summary>
        public double ChannelRaw(int channel)
        {
            if (Excitation[channel] <= 0)
                return 0;
            return Light(Excitation[channel], Emission[channel], true) * Gain + Noise(Gain);
        }

        public double ChannelSignal(int channel)
        {
            return Output(ChannelRaw(channel) - ZeroOffset[channel], EmissionUnits);
        }

        public string SignalUnits(bool emissionUnits)
        {
            return emissionUnits ? "EU" : "Energy";
        }

        /// <summary>The wavelength of highest f within center +- halfWidth, in 0.1 nm steps.</summary>
        public static double PeakNear(Func<double, double> f, double center, double halfWidth)
        {
            double best = center;
            for (double x = center - halfWidth; x <= center + halfWidth; x += 0.1)
            {
                if (f(x) > f(best))
                    best = x;
            }
            return best;
        }

        #endregion

        #region Status

        public static string F(double value, string format)
        {
            return value.ToString(format, inv);
        }

        private static void Add(StringBuilder xml, string name, string value)
        {
            xml.Append('<').Append(name).Append('>').Append(SecurityElement.Escape(value ?? "")).Append("</").Append(name).Append('>');
        }

        private static string Ics(string type, string id)
        {
            return AcquityResources.GetICSEnumeration(Identity.Info().FilenameRoot, type, id);
        }

        private static string B(bool value)
        {
            return value ? "True" : "False";
        }

        public string BuildStatus()
        {
            lock (this)
            {
                Advance();
                StringBuilder xml = new StringBuilder("<W2475Status>");
                Add(xml, "State", Ics("tSystemState", stateId));
                Add(xml, "Function", Ics("tFunction", functionId ?? "Fid_None_0"));
                double elapsed = functionId != null || stateId == "SystemStateInitializing_0" ? (DateTime.Now - start).TotalSeconds : 0;
                double total = elapsed > 0 ? seconds : 0;
                string step = "";
                if (CurrentScan != null && CurrentScan.Wavelengths.Count > 0 && functionId == (CurrentScan.Zero ? "Fid_LcZeroScan_1005" : "Fid_LcSampleScan_1006"))
                    step = F(CurrentScan.Wavelengths[CurrentScan.Wavelengths.Count - 1], "0") + " nm";
                else if (total > 0)
                    step = F(Math.Min(100, 100 * elapsed / total), "0") + " %";
                Add(xml, "FunctionTextID", step);
                // Run times in minutes, as the diagnostic dialogs' run time counter reads them.
                Add(xml, "RunTime", F(elapsed / 60, "0.000"));
                Add(xml, "TotalRunTime", F(total / 60, "0.000"));
                Add(xml, "Gain", F(Gain, "0.##"));
                Add(xml, "PmtGain", F(Gain, "0.##"));
                xml.Append("<LedAlarm>");
                Add(xml, "Text", alarmText);
                Add(xml, "Type", alarmType);
                Add(xml, "TypeValue", alarmValue.ToString(inv));
                xml.Append("</LedAlarm>");
                Add(xml, "LedState", stateId == "SystemStateError_5" ? "Red" : LampOn ? "Green" : "Off");
                int active = 1;
                for (int i = 1; i < 4; i++)
                {
                    if (Excitation[i] > 0)
                        active++;
                }
                Add(xml, "DataMode", Ics("tOperatingMode", new string[] { "DataSingle_3", "DataDual_4", "DataTriple_5", "DataQuad_6" }[active - 1]));
                for (int i = 0; i < 4; i++)
                {
                    string name = "Channel" + (char)('A' + i);
                    xml.Append('<').Append(name).Append('>');
                    Add(xml, "Emission", F(ChannelSignal(i), "0.00"));
                    Add(xml, "EmissionWavelength", F(Emission[i], "0.0"));
                    Add(xml, "ExcitationWavelength", F(Excitation[i], "0.0"));
                    Add(xml, "TimeConstant", F(TimeConstant[i], "0.0"));
                    Add(xml, "ReferenceEnergy", F(ReferenceEnergy(Excitation[i]), "0.00"));
                    xml.Append("</").Append(name).Append('>');
                    Add(xml, "AutoZeroOffset" + name, F(Output(ZeroOffset[i], EmissionUnits), "0.00"));
                }
                double reference = ReferenceEnergy(Excitation[0]);
                double ratio = Light(Excitation[0], Emission[0], true);
                Add(xml, "Reference", F(reference, "0.00"));
                Add(xml, "Sample", F(ratio * reference * Gain, "0.000"));
                Add(xml, "Ratio", F(ratio, "0.0000"));
                Add(xml, "Resolution", F(Bandwidth, "0"));
                Add(xml, "Lamp", Ics("tLampState", LampOn ? "LampOn_3" : "LampOff_0"));
                Add(xml, "LampHours", F(LampHours, "0.0"));
                Add(xml, "LampHoursThreshold", F(LampHoursThreshold, "0"));
                Add(xml, "LampSerialNumber", LampSerial);
                Add(xml, "SwitchState1", AcquityResources.GetICSEnumeration(null, "tSwitchState", Switches[0] ? "SwitchStateOn_1" : "SwitchStateOff_0"));
                Add(xml, "SwitchState2", AcquityResources.GetICSEnumeration(null, "tSwitchState", Switches[1] ? "SwitchStateOn_1" : "SwitchStateOff_0"));
                // The rear panel inputs: nothing is wired to the simulated detector.
                Add(xml, "RemoteInputState", B(false));
                Add(xml, "LampInputState", B(false));
                Add(xml, "ChartMarkInputState", B(false));
                Add(xml, "AutoZeroInputState", B(false));
                Add(xml, "FilterPosition", Ics("tFilterPosition", new string[] { "FilterPositionNone_0", "FilterPositionOrder_1", "FilterPositionErbium_2", "FilterPositionShutter_3" }[(int)FilterInPlace]));
                Add(xml, "SignalUnits", SignalUnits(EmissionUnits));
                Add(xml, "IsExclusive", Owner != null ? "true" : "false");
                Add(xml, "TemperatureCompensationFactor", F(ThermalFactor, "0.####"));
                Add(xml, "TemperatureCompensationEnabled", B(ThermalEnabled));
                Add(xml, "LeakDetector1Enabled", B(LeakDetectors[0]));
                Add(xml, "LeakDetector2Enabled", B(LeakDetectors[1]));
                Add(xml, "Identifying", B(DateTime.Now < IdentifyUntil));
                xml.Append("</W2475Status>");
                return xml.ToString();
            }
        }

        /// <summary>Sends the present status to the status collator.</summary>
        public void Post()
        {
            lock (postLock)
                buffer.PostDetailedStatus("InstrStatus_OK", BuildStatus());
        }

        public void Identify(int identifySeconds)
        {
            lock (this)
                IdentifyUntil = DateTime.Now.AddSeconds(identifySeconds < 0 ? DefaultIdentifySeconds : identifySeconds);
        }

        #endregion
    }
}

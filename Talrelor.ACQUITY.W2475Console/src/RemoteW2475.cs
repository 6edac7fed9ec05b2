/*
 * Wraps one fluorescence detector in a remotable object (MarshalByRefObject) that exposes its
 * configuration, live status, diagnostic commands and role naming to callers. The constructor
 * creates the server library, and Initialize then takes the instrument and detector interfaces,
 * identifies the detector by id, subscribes OnStatusDetail to the collator's channel buffer for
 * that id and loads the configuration XML once. Configuration getters read configRoot, which is
 * parsed from the GetConfiguration output after Decompress. Status getters read statusRoot, which
 * is replaced each time a detailed-status event arrives. Most commands and diagnostics are
 * forwarded to serverLib.IDiag inside try blocks that log or drop failures and report them as
 * false or as a default value.
 */
using System;
using System.Diagnostics;
using System.Text;
using Talrelor.ACQUITY.Remote;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using Talrelor.ACQUITY;

using INSTRUMENTIFCLib;
using W2475ServerLib;

namespace Talrelor.ACQUITY
{
    /// <summary>
    /// Remote W2475 fluorescence detector class.
    /// </summary>
    ///
    public class RemoteW2475 : MarshalByRefObject, IRemoteFLR, IEditorManager, ILeakDetector
    {
        /// <summary>
        /// Created in the constructor and used by every forwarding call below; it is protected, so
        /// a derived class can reach the same server library.
        /// </summary>
        protected IServerLib serverLib;
        private string productName;
        /// <summary>
        /// Set only at the end of a pass through Initialize that did not throw; it stops a later
        /// Initialize call from subscribing OnStatusDetail a second time.
        /// </summary>
        private bool isInitialized = false;
        /// <summary>
        /// Starts true, so IsOnLine and IsAvailable report on-line before the first status event;
        /// after that, OnStatusDetail sets it from each event's state string.
        /// </summary>
        private bool isOnLine = true;
        private int rank = 0;
        /// <summary>
        /// Taken once at construction; it supplies the FilenameRoot key passed to
        /// AcquityResources.GetICSEnumeration and the names returned by the IEditorManager members.
        /// </summary>
        protected IdentityInfo identityInfo = Identity.Info();

        // Instrument and Detector information
        private string detectorId = "";

        // Role / Subsystem information
        private string roleRoot = "FLR";	// identifies family of subsystem roles
        /// <summary>
        /// Empty means not yet assigned, and the RoleID getter then derives a value from RoleIndex
        /// through ApplyRole.
        /// </summary>
        private string roleID = "";		// unique ID within the family.
        private string _roleName = "";
        /// <summary>
        /// ApplyRole keeps this one less than the role number, so role number 3 gives index 2.
        /// </summary>
        private int roleIndex = 0;		// 0-based version of RoleID
        private int roleCount = 0;		// total number of subsystems available

        /// <summary>
        /// Reused for every configuration load: LoadXml replaces its content, and configRoot is
        /// then pointed at the new document element.
        /// </summary>
        private System.Xml.XmlDocument configXmlDocument = new System.Xml.XmlDocument();
        /// <summary>
        /// Stays null until a configuration load succeeds; while it is null, the configuration
        /// getters fall back to their defaults because the null access throws inside their try
        /// blocks.
        /// </summary>
        private System.Xml.XmlNode configRoot = null;
        /// <summary>
        /// Reused for every status event in the same way as the configuration document.
        /// </summary>
        private System.Xml.XmlDocument statusXmlDocument = new System.Xml.XmlDocument();
        /// <summary>
        /// Null until the first detailed-status event parses. Most status getters check it and
        /// return their default while it is null. A failed parse leaves the previous element in
        /// place.
        /// </summary>
        private System.Xml.XmlNode statusRoot = null;
        /// <summary>
        /// Holds the raw GetConfiguration output for a moment, then the Decompress result written
        /// through the ConfigurationXml setter.
        /// </summary>
        private string configXml = string.Empty;
        /// <summary>
        /// Unparsed text of the last status event; it is stored even when that text fails to parse.
        /// </summary>
        private string statusXml = string.Empty;

        // Interface
        private INSTRUMENTIFCLib.IInstrument iFlrInstr = null;
        /// <summary>
        /// Both interface fields stay null until Initialize reaches the step that assigns them.
        /// </summary>
        private INSTRUMENTIFCLib.IDetector iFlrDetector = null;

        /// <summary>
        /// The first argument is only passed on to Initialize, which does not read it. The id names
        /// the detector and keys its status channel in the collator.
        /// </summary>
        public RemoteW2475(
            object unused,
            string id)
        {
            // Must run before Initialize, which reads the instrument and detector interfaces from
            // this object.
            serverLib = new ServerLibClass();
            Initialize(unused, id);
        }

        /// <summary>
        /// Initialize the detector.
        /// </summary>
        /// <param name="unused"></param>
        /// <param name="id"></param>
        protected void Initialize(
            object unused,
            string id)
        {
            // Any failure is logged, so the constructor always returns. A failed start leaves
            // isInitialized false and the interface fields possibly null.
            try
            {
                // Stored before the null and initialized checks. A second call with a new id
                // therefore changes Name and InstrumentType even though the guard below skips the
                // rest of the setup.
                detectorId = id;
                // A null id skips all setup: no interfaces, no status subscription, and
                // isInitialized stays false.
                if (detectorId != null)
                {
                    if (!isInitialized)
                    {
                        // These references are kept for the object's lifetime; exclusive access,
                        // configuration reads and the automation interface getters all go through
                        // iFlrInstr.
                        iFlrInstr = serverLib.IInstr;
                        iFlrDetector = serverLib.IDetector;

                        // Identify runs before GetConfigurationXmlAndLoadXml, so the configuration
                        // read below goes through an interface that has already been given this
                        // detector id.
                        iFlrInstr.Identify(detectorId, -1);

                        // Registers the id with the shared status collator and gets the buffer
                        // whose events feed OnStatusDetail; status getters keep their defaults
                        // until the first event arrives.
                        ChannelBuffer cb = StatusCollator.TheCollator.AddInstrument(detectorId);
                        cb.DetailedStatusArrived += new ChannelBuffer.DetailedStatusEventHandler(OnStatusDetail);

                        // Loads configRoot here once; after this only ResetInstrument reloads it.
                        GetConfigurationXmlAndLoadXml();

                        // Reached whenever the steps above do not throw. A configuration load
                        // failure is caught inside GetConfigurationXmlAndLoadXml, so it does not
                        // stop this flag from being set.
                        isInitialized = true;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Logged and absorbed, so construction completes even when the server library or
                // collator calls fail.
                TraceLog.WriteException(ex,"Error in RemoteFLR.Initialize");
            }
        }

        #region XmlValueString methods

        /// <summary>
        /// Serial number string.
        /// </summary>
        public string SerialNumber
        {
            get
            {
                // Empty when no configuration has loaded or it has no SerialNumber element; in
                // both cases the access throws a NullReferenceException that the empty catch
                // absorbs.
                string sn = "";
                try
                {
                    sn = configRoot["SerialNumber"].InnerText;
                }
                catch (System.Exception)
                {
                }
                return sn;
            }
        }

        /// <summary>
        /// Software version of instrument.
        /// </summary>
        public string SoftwareVersion
        {
            get
            {
                // Fallback returned when configRoot is null or has no FirmwareVersion element.
                string sv = "0.00.0000";
                try
                {
                    sv = configRoot["FirmwareVersion"].InnerText;
                }
                catch (System.Exception)
                {
                }
                return sv;
            }
        }

        /// <summary>
        /// ICS Version
        /// </summary>
        public string IcsSoftwareVersion
        {
            get
            {
                // Fallback returned when configRoot is null or has no IcsVersion element.
                string sv = "0.00.0000";
                try
                {
                    sv = configRoot["IcsVersion"].InnerText;
                }
                catch (System.Exception)
                {
                }
                return sv;
            }
        }

        /// <summary>
        /// Checksum of instrument.
        /// </summary>
        public string Checksum
        {
            get
            {
                // A fixed fallback string returned when configRoot is null or has no Checksum
                // element.
                string cs = "0x1234ABCD";
                try
                {
                    cs = configRoot["Checksum"].InnerText;
                }
                catch (System.Exception)
                {
                }
                return cs;
            }
        }

        /// <summary>
        /// Detector is initializing.
        /// </summary>
        public bool IsInitializing
        {
            get
            {
                bool init = false;
                try
                {
                    // True only when status has arrived and its State text equals the resource
                    // string for the initializing state; a null statusRoot or a missing State
                    // element throws here and leaves false.
                    init = statusRoot["State"].InnerText == AcquityResources.GetICSEnumeration(identityInfo.FilenameRoot, "tSystemState", "SystemStateInitializing_0");
                }
                catch (System.Exception)
                {
                }
                return init;
            }
        }

        /// <summary>
        /// Status State string.
        /// </summary>
        public string StatusState
        {
            get
            {
                string state = string.Empty;
                // These status getters have no try block. With statusRoot set but the State
                // element missing, the indexer returns null and the InnerText access throws to the
                // caller.
                if (statusRoot != null)
                    state = statusRoot["State"].InnerText;
                return state;
            }
        }

        /// <summary>
        /// Function string.
        /// </summary>
        public string Function
        {
            get
            {
                string function = string.Empty;
                // Raw text of the Function element, the same element that IsInjectionRunning
                // compares.
                if (statusRoot != null)
                    function = statusRoot["Function"].InnerText;
                return function;
            }
        }

        /// <summary>
        /// Function text string.
        /// </summary>
        public string FunctionText
        {
            get
            {
                string ft = string.Empty;
                // Reads the FunctionTextID element, so the value is whatever that element carries.
                if (statusRoot != null)
                    ft = statusRoot["FunctionTextID"].InnerText;
                return ft;
            }
        }

        /// <summary>
        /// Gain string.
        /// </summary>
        public string Gain
        {
            get
            {
                string gain = string.Empty;
                // Reports the gain text from the last status event, not the value most recently
                // sent through the setter.
                if (statusRoot != null)
                    gain = statusRoot["Gain"].InnerText;
                return gain;
            }
            set
            {
                try
                {
                    float fGain = -1;
                    // float.TryParse uses the current culture, unlike ConvertWavelength: "1,5"
                    // reads as 15 in an English locale and 1.5 in a German one. Unparseable text
                    // such as "abc" sends a gain of 0.
                    if (!float.TryParse(value, out fGain))
                        fGain = 0;
                    // Failures, including a call made before the server library is usable, are
                    // logged and not rethrown, so the caller cannot tell whether the gain was
                    // applied.
                    serverLib.IDiag.SetGain(fGain);
                }
                catch (Exception ex)
                {
                    TraceLog.WriteException(ex,"Error in RemoteFLR.SetGain");
                }
            }
        }
        
        /// <summary>
        /// Alarm string.
        /// </summary>
        public string Alarm
        {
            get
            {
                string alarm = string.Empty;
                if (statusRoot != null)
                {
                    // Two-level lookup of the Text child of LedAlarm; if either element is
                    // missing, the access throws to the caller.
                    System.Xml.XmlNode ledAlarmRoot = statusRoot["LedAlarm"];
                    alarm = ledAlarmRoot["Text"].InnerText;
                }
                return alarm;
            }
        }

        /// <summary>
        /// LedState string.
        /// </summary>
        public string LedState
        {
            get
            {
                // Reports "Off" until status has arrived, not the empty string that the other
                // status getters use.
                string ledState = "Off";
                if (statusRoot != null)
                    ledState = statusRoot["LedState"].InnerText;
                return ledState;
            }
        }

        /// <summary>
        /// DataMode string.
        /// </summary>
        public string DataMode
        {
            get
            {
                string dataMode = string.Empty;
                if (statusRoot != null)
                    dataMode = statusRoot["DataMode"].InnerText;
                return dataMode;
            }
        }

        /// <summary>
        /// Channel A status.
        /// </summary>
        public Channel ChannelA
        {
            get
            {
                // Each call returns a new Channel; with no status yet, its fields keep their
                // initial values.
                Channel ch = new Channel();
                if (statusRoot != null)
                {
                    System.Xml.XmlNode chRoot = statusRoot["ChannelA"];
                    ch.emission = chRoot["Emission"].InnerText;
                    // ConvertWavelength throws on text that is not a number, and nothing here
                    // catches it, so a malformed wavelength reaches the caller.
                    ch.emissionWavelength = ConvertWavelength(chRoot["EmissionWavelength"].InnerText);
                    ch.excitationWavelength = ConvertWavelength(chRoot["ExcitationWavelength"].InnerText);
                    ch.timeConstant = chRoot["TimeConstant"].InnerText;
                    ch.referenceEnergy = chRoot["ReferenceEnergy"].InnerText;
                }
                return ch;
            }
        }

        /// <summary>
        /// Channel B status.
        /// </summary>
        public Channel ChannelB
        {
            get
            {
                // Same reading as ChannelA, taken from the ChannelB element.
                Channel ch = new Channel();
                if (statusRoot != null)
                {
                    System.Xml.XmlNode chRoot = statusRoot["ChannelB"];
                    ch.emission = chRoot["Emission"].InnerText;
                    ch.emissionWavelength = ConvertWavelength(chRoot["EmissionWavelength"].InnerText);
                    ch.excitationWavelength = ConvertWavelength(chRoot["ExcitationWavelength"].InnerText);
                    ch.timeConstant = chRoot["TimeConstant"].InnerText;
                    ch.referenceEnergy = chRoot["ReferenceEnergy"].InnerText;
                }
                return ch;
            }
        }

        /// <summary>
        /// Channel C status.
        /// </summary>
        public Channel ChannelC
        {
            get
            {
                // Same reading as ChannelA, taken from the ChannelC element.
                Channel ch = new Channel();
                if (statusRoot != null)
                {
                    System.Xml.XmlNode chRoot = statusRoot["ChannelC"];
                    ch.emission = chRoot["Emission"].InnerText;
                    ch.emissionWavelength = ConvertWavelength(chRoot["EmissionWavelength"].InnerText);
                    ch.excitationWavelength = ConvertWavelength(chRoot["ExcitationWavelength"].InnerText);
                    ch.timeConstant = chRoot["TimeConstant"].InnerText;
                    ch.referenceEnergy = chRoot["ReferenceEnergy"].InnerText;
                }
                return ch;
            }
        }

        /// <summary>
        /// Channel D status.
        /// </summary>
        public Channel ChannelD
        {
            get
            {
                // Same reading as ChannelA, taken from the ChannelD element.
                Channel ch = new Channel();
                if (statusRoot != null)
                {
                    System.Xml.XmlNode chRoot = statusRoot["ChannelD"];
                    ch.emission = chRoot["Emission"].InnerText;
                    ch.emissionWavelength = ConvertWavelength(chRoot["EmissionWavelength"].InnerText);
                    ch.excitationWavelength = ConvertWavelength(chRoot["ExcitationWavelength"].InnerText);
                    ch.timeConstant = chRoot["TimeConstant"].InnerText;
                    ch.referenceEnergy = chRoot["ReferenceEnergy"].InnerText;
                }
                return ch;
            }
        }

        /// <summary>
        /// Helper for converting wavelength to a string.
        /// </summary>
        /// <param name="wavelength"></param>
        /// <returns></returns>
        private string ConvertWavelength(string wavelength)
        {
            // Parses with the invariant culture, so '.' is always the decimal separator whatever
            // the machine's locale.
            double w = Convert.ToDouble(wavelength, System.Globalization.NumberFormatInfo.InvariantInfo);
            // The "0" custom format rounds to a whole number with no decimals: "254.6" becomes
            // "255" and "480.2" becomes "480".
            return string.Format("{0:0}", w);
        }

        /// <summary>
        /// LampState string.
        /// </summary>
        public string LampState
        {
            get
            {
                string lampState = string.Empty;
                // Reads the Lamp element text directly, with no mapping to an enumeration.
                if (statusRoot != null)
                    lampState = statusRoot["Lamp"].InnerText;
                return lampState;
            }
        }

        /// <summary>
        /// LampHours string.
        /// </summary>
        public string LampHours
        {
            get
            {
                string lampHours = string.Empty;
                if (statusRoot != null)
                    lampHours = statusRoot["LampHours"].InnerText;
                return lampHours;
            }
        }

        /// <summary>
        /// LampHoursThreshold
        /// </summary>
        public string LampHoursThreshold
        {
            get
            {
                // A fixed empty string; the status XML is not read for this value, nor for
                // LampTotalIgnitions and LampGoodIgnitions below.
                return "";
            }
        }

        /// <summary>
        /// LampTotalIgnitions
        /// </summary>
        public string LampTotalIgnitions
        {
            get { return ""; }
        }

        /// <summary>
        /// LampGoodIgnitions
        /// </summary>
        public string LampGoodIgnitions
        {
            get { return ""; }
        }

        /// <summary>
        /// LampSerialNumber string.
        /// </summary>
        public string LampSerialNumber
        {
            get
            {
                string lampSN = string.Empty;
                // Reads the lamp serial number from status, unlike SerialNumber, which reads
                // configuration.
                if (statusRoot != null)
                    lampSN = statusRoot["LampSerialNumber"].InnerText;
                return lampSN;
            }
        }

        /// <summary>
        /// Switch1 string.
        /// </summary>
        public bool Switch1On
        {
            get
            {
                bool isOn = false;
                if (statusRoot != null)
                {
                    string switchOn = statusRoot["SwitchState1"].InnerText;
                    // Compared with the tSwitchState on-value. Here null is passed as the resource
                    // file key, while the system-state getters pass identityInfo.FilenameRoot.
                    isOn = (switchOn == AcquityResources.GetICSEnumeration(null, "tSwitchState", "SwitchStateOn_1"));
                }
                return isOn;
            }
        }

        /// <summary>
        /// Switch2 string.
        /// </summary>
        public bool Switch2On
        {
            get
            {
                bool isOn = false;
                if (statusRoot != null)
                {
                    string switchOn = statusRoot["SwitchState2"].InnerText;
                    // Same comparison as Switch1On, applied to the SwitchState2 element.
                    isOn = (switchOn == AcquityResources.GetICSEnumeration(null, "tSwitchState", "SwitchStateOn_1"));
                }
                return isOn;
            }
        }

        /// <summary>
        /// Input1 string.
        /// </summary>
        public bool RemoteInputOn
        {
            get
            {
                bool isOn = false;
                // Convert.ToBoolean accepts "True" or "False" in any letter case, with surrounding
                // whitespace trimmed; other text such as "1" throws FormatException to the caller.
                if (statusRoot != null)
                    isOn = Convert.ToBoolean(statusRoot["RemoteInputState"].InnerText);
                return isOn;
            }
        }

        /// <summary>
        /// Input2 string.
        /// </summary>
        public bool LampInputOn
        {
            get
            {
                bool isOn = false;
                // Same parsing rule as RemoteInputOn, applied to the LampInputState element.
                if (statusRoot != null)
                    isOn = Convert.ToBoolean(statusRoot["LampInputState"].InnerText);
                return isOn;
            }
        }

        /// <summary>
        /// ChartMarkInputOn string.
        /// </summary>
        public bool ChartMarkInputOn
        {
            get
            {
                bool isOn = false;
                // Same parsing rule as RemoteInputOn, applied to the ChartMarkInputState element.
                if (statusRoot != null)
                    isOn = Convert.ToBoolean(statusRoot["ChartMarkInputState"].InnerText);
                return isOn;
            }
        }

        /// <summary>
        /// AutoZeroInputOn string.
        /// </summary>
        public bool AutoZeroInputOn
        {
            get
            {
                bool isOn = false;
                // Same parsing rule as RemoteInputOn, applied to the AutoZeroInputState element.
                if (statusRoot != null)
                    isOn = Convert.ToBoolean(statusRoot["AutoZeroInputState"].InnerText);
                return isOn;
            }
        }

        /// <summary>
        /// AutoZeroOffsetChannelA string.
        /// </summary>
        public string AutoZeroOffsetChannelA
        {
            get
            {
                // Each AutoZeroOffset channel getter returns a fixed empty string without reading
                // status.
                return "";
            }
        }

        /// <summary>
        /// AutoZeroOffsetChannelB string.
        /// </summary>
        public string AutoZeroOffsetChannelB
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// AutoZeroOffsetChannelC string.
        /// </summary>
        public string AutoZeroOffsetChannelC
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// AutoZeroOffsetChannelD string.
        /// </summary>
        public string AutoZeroOffsetChannelD
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Ratio string.
        /// </summary>
        public string Ratio
        {
            get
            {
                // Ratio, Resolution, Reference and Sample all return a fixed empty string.
                return "";
            }
        }

        /// <summary>
        /// Resolution string.
        /// </summary>
        public string Resolution
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Reference string.
        /// </summary>
        public string Reference
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Sample string.
        /// </summary>
        public string Sample
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// FilterPositionText string.
        /// </summary>
        public string FilterPositionText
        {
            get
            {
                string status = string.Empty;
                // Raw filter position text; the FilterPosition getter maps it to the enumeration.
                if (statusRoot != null)
                    status = statusRoot["FilterPosition"].InnerText;
                return status;
            }
        }

        /// <summary>
        /// FilterPosition
        /// </summary>
        public Talrelor.ACQUITY.Remote.FLRFilterPosition FilterPosition
        {
            get
            {
                // Reuses FilterPositionText, so with no status yet the text is empty, matches none
                // of the four resource strings and leaves None.
                string status = FilterPositionText;
                Talrelor.ACQUITY.Remote.FLRFilterPosition fp = Talrelor.ACQUITY.Remote.FLRFilterPosition.None;

                // The first matching resource string wins. Text that matches none of them also
                // yields None, the same result as an explicit none position.
                if (status == AcquityResources.GetICSEnumeration(identityInfo.FilenameRoot, "tFilterPosition", "FilterPositionNone_0"))
                    fp = Talrelor.ACQUITY.Remote.FLRFilterPosition.None;
                else if (status == AcquityResources.GetICSEnumeration(identityInfo.FilenameRoot, "tFilterPosition", "FilterPositionOrder_1"))
                    fp = Talrelor.ACQUITY.Remote.FLRFilterPosition.Order;
                else if (status == AcquityResources.GetICSEnumeration(identityInfo.FilenameRoot, "tFilterPosition", "FilterPositionErbium_2"))
                    fp = Talrelor.ACQUITY.Remote.FLRFilterPosition.Erbium;
                else if (status == AcquityResources.GetICSEnumeration(identityInfo.FilenameRoot, "tFilterPosition", "FilterPositionShutter_3"))
                    fp = Talrelor.ACQUITY.Remote.FLRFilterPosition.Shutter;
                return fp;
            }
            set
            {
                try
                {
                    // The enum value goes straight to the server. The getter above changes only
                    // after a later status event carries the new FilterPosition text.
                    serverLib.IDiag.SetFilterPosition(value);
                }
                catch (Exception ex)
                {
                    TraceLog.WriteException(ex,"Error in RemoteFLR.SetFilterPosition");
                }
            }
        }

        /// <summary>
        /// TemperatureCompensationFactor
        /// </summary>
        public float TemperatureCompensationFactor
        {
            get
            {
                // A fixed 0. IsTemperatureCompensationEnabled is likewise a fixed false, and
                // SetThermalCompensation changes neither of them.
                return 0;
            }
        }

        /// <summary>
        /// IsTemperatureCompensationEnabled
        /// </summary>
        public bool IsTemperatureCompensationEnabled
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// OverrideSaturationDropEnabled
        /// </summary>
        public bool OverrideSaturationDropEnabled
        {
            get
            {
                return false;
            }
            // The assigned value is not stored, so the getter keeps returning false.
            set
            {
            }
        }

        /// <summary>
        /// Signal Units
        /// </summary>
        public string SignalUnits
        {
            get
            {
                string status = string.Empty;
                // Raw SignalUnits text from the last status event.
                if (statusRoot != null)
                    status = statusRoot["SignalUnits"].InnerText;
                return status;
            }
        }

        #endregion

        #region ActiveX getters/setters

        /// <summary>
        /// Detector name, including order
        /// </summary>
        public string Name
        {
            get
            {
                // Returns the id given to Initialize, or null if none was given.
                return detectorId;
            }
        }

        /// <summary>
        /// Detector instrument type: 2690, 2487, 2692 2695.
        /// </summary>
        public string InstrumentType
        {
            get
            {
                string instrumentType;
                // The text before the first '#' is the type: "2475#1" gives "2475". No '#' or a
                // leading '#' gives null, and a null detectorId throws here.
                int poundIndex = detectorId.IndexOf('#');
                if (poundIndex > 0)
                    instrumentType = detectorId.Substring(0, poundIndex);
                else
                    instrumentType = null;

                return instrumentType;
            }
        }

        /// <summary>
        /// Detector product name: E2695, PDA 2998, ELSD, TUV, 2424.
        /// </summary>
        public string ProductName
        {
            get
            {
                return productName;
            }
            set
            {
                // Plain storage for ProductName; DefaultRoleName reads it.
                productName = value;
            }
        }

        /// <summary>
        /// Detector configuration XML.
        /// </summary>
        public string ConfigurationXml
        {
            get
            {
                return configXml;
            }
            // Only GetConfigurationXmlAndLoadXml writes this, with the Decompress result.
            private set
            {
                configXml = value;
            }
        }

        /// <summary>
        /// Detector status XML.
        /// </summary>
        public string StatusXml
        {
            get
            {
                // Text of the last status event as received, whether or not it parsed.
                return statusXml;
            }
        }

        /// <summary>
        /// Detector is on-line.
        /// </summary>
        public bool IsOnLine
        {
            get
            {
                return isOnLine;
            }
        }

        /// <summary>
        /// Detector is exclusive to one user.
        /// </summary>
        public bool IsExclusive
        {
            get
            {
                bool isExclusive = false;
                try
                {
                    // An exact, case-sensitive comparison with "true": "True", no status or a
                    // missing element all read as false.
                    isExclusive = statusRoot["IsExclusive"].InnerText == "true";
                }
                catch (System.Exception)
                {
                }
                return isExclusive;
            }
        }

        /// <summary>
        /// Detector is available for use: not exclusive, not initializing. Null if not on-line.
        /// </summary>
        public bool IsAvailable
        {
            get
            {
                bool isInitializing = false;
                try
                {
                    // The same test as IsInitializing, repeated inline; any failure counts as not
                    // initializing.
                    isInitializing = statusRoot["State"].InnerText == AcquityResources.GetICSEnumeration(identityInfo.FilenameRoot, "tSystemState", "SystemStateInitializing_0");
                }
                catch (System.Exception)
                {
                }
                // With no status yet, isOnLine starts true, IsExclusive falls back to false and
                // isInitializing stays false, so the detector reports available.
                return isOnLine && !IsExclusive && !isInitializing;
            }
        }


        /// <summary>
        /// Detector is idle and not running or prepping.
        /// </summary>
        public bool IsIdle
        {
            get
            {
                // Defaults to true, so with no status or no State element the detector reports
                // idle.
                bool isStateIdle = true;
                try
                {
                    isStateIdle = statusRoot["State"].InnerText == AcquityResources.GetICSEnumeration(identityInfo.FilenameRoot, "tSystemState", "SystemStateIdle_1");
                }
                catch (System.Exception)
                {
                }
                return isStateIdle;
            }
        }

        /// <summary>
        /// Detector is running an injection. True will not be returned if an Idle run is running.
        /// </summary>
        public bool IsInjectionRunning
        {
            get
            {
                bool isStateRunning = false;
                try
                {
                    string filenameRoot = identityInfo.FilenameRoot;
                    // Both the running state and the chromatogram function must match; a running
                    // state with any other function gives false.
                    isStateRunning =
                        statusRoot["State"].InnerText == AcquityResources.GetICSEnumeration(filenameRoot, "tSystemState", "SystemStateRunning_4")
                        && statusRoot["Function"].InnerText == AcquityResources.GetICSEnumeration(filenameRoot, "tFunction", "Fid_LcChromatogram_1001");
                }
                catch (System.Exception)
                {
                }
                return isStateRunning;
            }
        }

        /// <summary>
        /// Rank of detector for sort purposes: -1 = most, 0 = unknown, 1 = least.
        /// </summary>
        public int Rank
        {
            get
            {
                // Plain storage; the sort meaning of the value is set by callers.
                return rank;
            }
            set
            {
                rank = value;
            }
        }

        /// <summary>
        /// Role of the instrument
        /// </summary>
        public SystemRole Role
        {
            get
            {
                // A fixed Analytical for every detector, whatever its configuration or role
                // settings.
                return SystemRole.Analytical;
            }
        }
        #endregion ActiveX getters/setters

        #region ActiveX methods

        /// <summary>
        /// Reset instrument.
        /// </summary>
        public void ResetInstrument()
        {
            try
            {
                serverLib.IDiag.ResetInstrument();
                // Reloads configuration right after the reset, so configRoot reflects the
                // instrument as it is afterwards. If the reset throws, the reload is skipped and
                // nothing is logged.
                GetConfigurationXmlAndLoadXml();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Identify instrument by sound, light, bells and whistles, by seconds or other method (implementation specific.)
        /// </summary>
        /// <param name="seconds">Identify duration. -1 tells an instrument to use a default duration. 0 tells it to stop an identify that was already running.</param>
        public void VisualID(int seconds)
        {
            try
            {
                // Any failure is discarded without logging; the duration is passed through
                // unchanged.
                serverLib.IDiag.VisualID(seconds);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Request exclusive access to the detector.
        /// </summary>
        /// <param name="granted"></param>
        public void RequestExclusive(out sbyte granted)
        {
            // Set before the call, so a failed request, including one made while iFlrInstr is
            // still null, reports 0.
            granted = 0;
            try
            {
                // Requests exclusive access under the fixed name "Console". IsExclusive shows the
                // result only after a status event carries it.
                iFlrInstr.RequestExclusive("Console", out granted);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Releases any exclusive ownership of the detector.
        /// </summary>
        public void ReleaseExclusive()
        {
            try
            {
                // Failures are discarded without logging.
                iFlrInstr.ReleaseExclusive();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Get diagnostic-specific context.
        /// </summary>
        /// <returns></returns>
        public string GetContext()
        {
            string context = string.Empty;
            try
            {
                // Returns an empty string when the server call throws.
                context = serverLib.IDiag.GetContext();
            }
            catch (System.Exception)
            {
            }
            return context;
        }

        /// <summary>
        /// Get one set of data detector diagnostic data.
        /// </summary>
        /// <param name="resultsXml"></param>
        /// <returns></returns>
        public bool GetDiagnosticData(out string resultsXml)
        {
            // True unless the server call throws; an empty result string can still come back with
            // true.
            bool ok = true;
            resultsXml = string.Empty;
            try
            {
                serverLib.IDiag.GetDiagnosticData(out resultsXml);
            }
            catch (System.Exception)
            {
                ok = false;
            }
            return ok;
        }

        /// <summary>
        /// Get one set of XML detector diagnostic data.
        /// </summary>
        /// <param name="resultsXml"></param>
        /// <returns></returns>
        public bool GetDiagnosticXmlData(out string resultsXml)
        {
            // Delegates completely, so both methods return the same data under the same failure
            // rule.
            return GetDiagnosticData(out resultsXml);
        }

        /// <summary>
        /// General command.
        /// </summary>
        /// <param name="commandXml">XML String describing the command.</param>
        /// <returns>true if command accepted.</returns>
        public bool DoCommand(string commandXml)
        {
            bool bAccepted = false;
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // With the resolver cleared, LoadXml does not fetch DTDs or external entities
            // referenced by the command text.
            doc.XmlResolver = null;
            // Not inside a try block: malformed XML throws XmlException to the caller instead of
            // returning false.
            doc.LoadXml(commandXml);

            System.Xml.XmlNode root = doc.DocumentElement;
            // Only the root element's name selects the command, and the match is case-sensitive.
            if (root.Name == "SysPrep")
            {
                // A SysPrep command turns the lamp on and takes no other action.
                SetLamp(true);
                // True means the command was recognised. SetLamp logs and swallows its own
                // failures, so true does not show that the lamp changed.
                bAccepted = true;
            }
            else if (root.Name == "Lamp")
            {
                // The lamp turns on only for inner text exactly "true"; "<Lamp>false</Lamp>",
                // "<Lamp>TRUE</Lamp>" and an empty element all turn it off.
                SetLamp((root.InnerText == "true"));
                bAccepted = true;
            }
            // Any other root, for example "<Reset/>", is not acted on and returns false.
            return bAccepted;
        }

        /// <summary>
        /// General command with synchronous response.
        /// </summary>
        /// <param name="commandXml">XML string describing the command.</param>
        /// <param name="resultXml">XML string with results</param>
        /// <returns>true if command accepted.</returns>
        public bool DoCommand(string commandXml, out string resultXml)
        {
            resultXml = string.Empty;
            // This overload accepts no commands: it always gives an empty result and false.
            return false;
        }

        /// <summary>
        /// Set excitation wavelength. (only if static wavelength feature is selected)
        /// </summary>
        /// <param name="wavelength"></param>
        /// <param name="channel">1 = A, 2 = B</param>
        public void SetExcitationWavelength(float wavelength, FLRChannel channel)
        {
            try
            {
                // The channel value is passed through unchanged; failures are logged and not
                // reported to the caller.
                serverLib.IDiag.SetExcitationWavelength(wavelength, channel);
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex,"Error in RemoteFLR.SetExcitationWavelength");
            }
        }

        /// <summary>
        /// Set emission wavelength. (only if static wavelength feature is selected)
        /// </summary>
        /// <param name="wavelength"></param>
        /// <param name="channel">1 = A, 2 = B</param>
        public void SetEmissionWavelength(float wavelength, FLRChannel channel)
        {
            try
            {
                // Same pass-through and logging rule as SetExcitationWavelength.
                serverLib.IDiag.SetEmissionWavelength(wavelength, channel);
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex,"Error in RemoteFLR.SetEmissionWavelength");
            }
        }

        /// <summary>
        /// Set the lamp state.
        /// </summary>
        /// <param name="bOn"></param>
        public void SetLamp(bool bOn)
        {
            try
            {
                // Convert.ToSByte maps true to 1 and false to 0, the form the server call takes.
                sbyte bLampOn = Convert.ToSByte(bOn);
                serverLib.IDiag.SetLamp(bLampOn);
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex,"Error in RemoteFLR.SetLamp");
            }
        }

        /// <summary>
        /// Sets the lamp threshoild value.
        /// </summary>
        /// <param name="lampHoursThreshold"></param>
        public void SetLampHoursThreshold(float lampHoursThreshold)
        {
            try
            {
                // The threshold is passed through; the LampHoursThreshold getter still returns an
                // empty string afterwards.
                serverLib.IDiag.SetLampHoursThreshold(lampHoursThreshold);
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex,"Error in RemoteFLR.SetLampHoursThreshold");
            }
        }

        /// <summary>
        /// Copies three parallel lamp-history arrays from the server. It returns false when the
        /// call or a cast fails, leaving the outputs null or partly filled.
        /// </summary>
        public bool GetLampHistory(out string[] installDates, out string[] serialNumbers, out string[] hours)
        {
            installDates = null;
            serialNumbers = null;
            hours = null;
            bool ok = true;
            try
            {
                Array installDatesArray;
                Array serialNumbersArray;
                Array hoursArray;
                serverLib.IDiag.GetLampHistory(out installDatesArray, out serialNumbersArray, out hoursArray);
                // Each cast needs the server's array to be a one-dimensional string array. If a
                // cast fails, InvalidCastException goes to the catch, leaving earlier outputs
                // assigned and later ones null.
                installDates = (string[])installDatesArray;
                serialNumbers = (string[])serialNumbersArray;
                hours = (string[])hoursArray;
            }
            catch (Exception ex)
            {
                TraceLog.Write(TraceLevel.Error, "Exception :" + ex.Message, "RemoteELSD.GetLampHistory");
                ok = false;
            }
            return ok;
        }

        /// <summary>
        /// Forwards a lamp replacement with the serial number and the install date split into
        /// numeric month, day and year.
        /// </summary>
        public bool ChangeLamp(string serialNumber, float month, float day, float year)
        {
            bool ok = true;
            try
            {
                // serialNumber is passed by ref, but it is this method's local parameter, so any
                // value the server writes back does not reach the caller.
                serverLib.IDiag.ChangeLamp(ref serialNumber, month, day, year);
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex,"Error in RemoteFLR.ChangeLamp");
                ok = false;
            }
            return ok;
        }

        /// <summary>
        /// Returns false only when the server call throws. SerialNumber shows the new value only
        /// after configuration is reloaded, which happens in ResetInstrument.
        /// </summary>
        public bool SetSerialNumber(string serialNumber)
        {
            bool ok = true;
            try
            {
                serverLib.IDiag.SetSerialNumber(serialNumber);
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex,"Error in RemoteFLR.SerialNumber");
                ok = false;
            }
            return ok;
        }

        /// <summary>
        /// Starts a sample scan with the given range, rate and gain; true means only that the call
        /// did not throw.
        /// </summary>
        public bool PerformSampleScan(float startWaveLen, float endWavelen, float scanRate, bool scanEmission, float staticWavelength, float gain, bool isEmissionUnits)
        {
            bool ok = true;
            try
            {
                // Both flags become 1 or 0, as the server call expects.
                sbyte bScanEmm = Convert.ToSByte(scanEmission);
                sbyte bIsEmsnUnits = Convert.ToSByte(isEmissionUnits);
                serverLib.IDiag.PerformSampleScan(startWaveLen, endWavelen, scanRate, bScanEmm, staticWavelength, gain, bIsEmsnUnits);
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex,"Error in RemoteFLR.PerformSampleScan");
                ok = false;
            }
            return ok;
        }

        /// <summary>
        /// Takes the same arguments as PerformSampleScan and converts them the same way, but calls
        /// the zero-scan operation.
        /// </summary>
        public bool PerformZeroScan(float startWaveLen, float endWavelen, float scanRate, bool scanEmission, float staticWavelength, float gain, bool isEmissionUnits)
        {
            bool ok = true;
            try
            {
                sbyte bScanEmm = Convert.ToSByte(scanEmission);
                sbyte bIsEmsnUnits = Convert.ToSByte(isEmissionUnits);
                serverLib.IDiag.PerformZeroScan(startWaveLen, endWavelen, scanRate, bScanEmm, staticWavelength, gain, bIsEmsnUnits);
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex,"Error in RemoteFLR.PerformZeroScan");
                ok = false;
            }
            return ok;
        }

        /// <summary>
        /// Reads the scan's wavelength and absorbance arrays. Either one can stay null, with false
        /// returned, when the call or its float-array cast fails.
        /// </summary>
        public bool GetScanData(out float[] wavelength, out float[] absorbance)
        {
            bool ok = true;
            wavelength = null;
            absorbance = null;
            try
            {
                Array wavelengthArray;
                Array absorbanceArray;
                serverLib.IDiag.GetScanData(out wavelengthArray, out absorbanceArray);
                wavelength = (float[])wavelengthArray;
                absorbance = (float[])absorbanceArray;
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex, "Error in RemoteFLR.PerformZeroScan");
                ok = false;
            }
            return ok;
        }

        /// <summary>
        /// The result stays empty when the server call throws; there is no success flag.
        /// </summary>
        public void GetSampleScanResults(out string resultsXml)
        {
            resultsXml = string.Empty;
            try
            {
                serverLib.IDiag.GetSampleScanResults(out resultsXml);
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex,"Error in RemoteFLR.GetScanData");
            }
        }

        /// <summary>
        /// Returns only whether the start call threw; calibration output is read through
        /// GetCalibrationResults.
        /// </summary>
        public bool PerformCalibration()
        {
            bool ok = true;
            try
            {
                serverLib.IDiag.PerformCalibration();
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex,"Error in RemoteFLR.PerformCalibration");
                ok = false;
            }
            return ok;
        }

        public void GetCalibrationResults(out string resultsXml)
        {
            resultsXml = string.Empty;
            try
            {
                // Empty when the server call throws; the failure is only logged.
                serverLib.IDiag.GetCalibrationResults(out resultsXml);
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex,"Error in RemoteFLR.GetCalibrationResults");
            }
        }

        public bool NormalizeUnits()
        {
            bool ok = true;
            try
            {
                // Returns only whether the call threw; output is read through
                // GetNormalizeUnitsResults.
                serverLib.IDiag.NormalizeUnits();
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex,"Error in RemoteFLR.NormailzeUnits");
                ok = false;
            }
            return ok;
        }

        public void GetNormalizeUnitsResults(out string resultsXml)
        {
            resultsXml = String.Empty;
            try
            {
                // Empty when the server call throws.
                serverLib.IDiag.GetNormalizeUnitsResults(out resultsXml);
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex,"Error in RemoteFLR.GetNormailzeUnitsResults");
            }
        }

        public void SetSwitchState(FLRSwitches switchSelection, bool on)
        {
            try
            {
                // The switch value passes through unchanged and the bool becomes 1 or 0. Switch1On
                // and Switch2On show the change only after a status event reports it.
                serverLib.IDiag.SetSwitchState(switchSelection,Convert.ToSByte(on));
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex,"Error in RemoteFLR.SetSwitchState");
            }
        }

        public bool AutoZero()
        {
            bool ok = true;
            try
            {
                // Returns only whether the call threw. CancelAutoZero below uses the same
                // interface and the same rule.
                serverLib.IDiag.Autozero();
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex,"Error in RemoteFLR.AutoZero");
                ok = false;
            }
            return ok;
        }

        public bool CancelAutoZero()
        {
            bool ok = true;
            try
            {
                serverLib.IDiag.CancelAutoZero();
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex,"Error in RemoteFLR.CancelAutoZero");
                ok = false;
            }
            return ok;
        }

        public bool RamanNoiseTest()
        {
            bool ok = true;
            try
            {
                // Returns only whether the call threw; output is read through
                // GetRamanNoiseTestResults.
                serverLib.IDiag.RamanNoiseTest();
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex,"Error in RemoteFLR.RamanNoiseTest");
                ok = false;
            }
            return ok;
        }

        public void GetRamanNoiseTestResults(out string resultsXml)
        {
            resultsXml = String.Empty;
            try
            {
                serverLib.IDiag.GetRamanNoiseTestResults(out resultsXml);
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex,"Error in RemoteFLR.GetRamanNoiseTestResults");
            }
        }

        public bool AutoOptimizeGain()
        {
            bool ok = true;
            try
            {
                // Returns only whether the call threw; output is read through
                // GetAutoOptimizeGainResults. The Gain getter changes only when later status
                // reports a new value.
                serverLib.IDiag.AutoOptimizeGain();
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex,"Error in RemoteFLR.AutoOptimizeGain");
                ok = false;
            }
            return ok;
        }

        public void GetAutoOptimizeGainResults(out string resultsXml)
        {
            resultsXml = String.Empty;
            try
            {
                serverLib.IDiag.GetAutoOptimizeGainResults(out resultsXml);
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex,"Error in RemoteFLR.GetAutoOptimizeGainResults");
            }
        }

        /// <summary>
        /// Across-service-life setting - not associated with a GLP log.
        /// </summary>
        /// <returns></returns>
        public bool MinimizeInitialization()
        {
            bool ok = true;
            try
            {
                // Returns only whether the server call threw.
                serverLib.IDiag.MinimizeInitialization();
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex, "Error in RemoteFLR.MinimizeInitialization");
                ok = false;
            }
            return ok;
        }

        public bool CalibratePmt()
        {
            bool ok = true;
            try
            {
                // Returns only whether the call threw; output is read through
                // GetPmtCalibrationResults.
                serverLib.IDiag.CalibratePmt();
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex,"Error in RemoteFLR.CalibratePmt");
                ok = false;
            }
            return ok;
        }

        public void GetPmtCalibrationResults(out string resultsXml)
        {
            resultsXml = String.Empty;
            try
            {
                serverLib.IDiag.GetPmtCalibrationResults(out resultsXml);
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex,"Error in RemoteFLR.GetPmtCalibrationResults");
            }
        }

        public bool PerformNoiseTest()
        {
            bool ok = true;
            try
            {
                // Returns only whether the call threw; output is read through GetNoiseTestResults.
                serverLib.IDiag.PerformNoiseTest();
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex,"Error in RemoteFLR.PerformNoiseTest");
                ok = false;
            }
            return ok;
        }

        public void GetNoiseTestResults(out string resultsXml)
        {
            resultsXml = String.Empty;
            try
            {
                serverLib.IDiag.GetNoiseTestResults(out resultsXml);
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex,"Error in RemoteFLR.GetNoiseTestResults");
            }
        }

        public bool PerformDriftTest()
        {
            bool ok = true;
            try
            {
                // Returns only whether the call threw; output is read through GetDriftTestResults.
                serverLib.IDiag.PerformDriftTest();
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex,"Error in RemoteFLR.PerformDriftTest");
                ok = false;
            }
            return ok;
        }

        public void GetDriftTestResults(out string resultsXml)
        {
            resultsXml = String.Empty;
            try
            {
                serverLib.IDiag.GetDriftTestResults(out resultsXml);
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex,"Error in RemoteFLR.GetDriftTestResults");
            }
        }

        /// <summary>
        /// Reset NvRam memory.
        /// </summary>
        /// <returns>true if success</returns>
        public bool ResetNvRam()
        {
            bool ok = true;
            try
            {
                // Returns only whether the call threw. Configuration is not reloaded afterwards,
                // so configuration getters keep their earlier values until ResetInstrument.
                serverLib.IDiag.ResetNVRam();
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex, "Error in RemoteFLR.ResetNvRam");
                ok = false;
            }
            return ok;
        }

        public bool AlignMirror(bool align)
        {
            bool ok = true;
            try
            {
                // align is sent as 1 or 0.
                sbyte isAlign = Convert.ToSByte(align);
                serverLib.IDiag.AlignMirror(isAlign);
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex,"Error in RemoteFLR.AlignMirrors");
                ok = false;
            }
            return ok;
        }

        public bool SetThermalCompensation(float compensationFactor, bool enabled)
        {
            bool ok = true;
            try
            {
                // enabled is sent as 1 or 0 along with the factor.
                sbyte en = Convert.ToSByte(enabled);
                serverLib.IDiag.SetThermalCompensation(compensationFactor, en);
            }
            catch (Exception ex)
            {
                TraceLog.WriteException(ex,"Error in RemoteFLR.SetThermalCompensation");
                ok = false;
            }
            return ok;
        }

        #endregion ActiveX methods

        #region Role Property Implementations

        /// <summary>
        /// RoleID for this instrument: FLR
        /// </summary>
        public string RoleID
        {
            get
            {
                // Lazy default: an empty ID is built from the current index. RoleIndex 0 calls
                // ApplyRole(1) and yields "FLR"; RoleIndex 2 calls ApplyRole(3) and yields
                // "FLR-3".
                if (roleID == string.Empty)
                    ApplyRole(RoleIndex + 1);
                return roleID;
            }
            // Stored as given. A null ID is returned as null by the getter, because only the empty
            // string triggers the lazy default.
            set { roleID = value; }
        }

        /// <summary>
        /// RoleName for this instrument: FLR Channel A.
        /// </summary>
        public string RoleName
        {
            get { return _roleName; }
            // Null is stored as an empty string, so the getter never returns null.
            set { _roleName = (value == null) ? "" : value; }
        }

        /// <summary>
        /// Role that will be filled by this instrument when ApplyRole() occurs: "FLR" (note return value is always "FLR" even after a call to ApplyRole()).
        /// </summary>
        public string RoleRoot
        {
            get { return roleRoot; }
            // Any value set here is overwritten with "FLR" by the next ApplyRole(int) call.
            set { roleRoot = value; }
        }

        /// <summary>
        /// Index for this instrument: FLR is index 0.
        /// </summary>
        public int RoleIndex
        {
            get { return roleIndex; }
            set { roleIndex = value; }
        }

        /// <summary>
        /// Number of FLR detectors present in the instrument: 2 for E2695 with 2 channels, 8 for W2475 with 4 channels (for our purposes).
        /// </summary>
        public int RoleCount
        {
            get { return roleCount; }
            set { roleCount = value; }
        }

        public void ApplyRole(int roleNumber)
        {
            RoleRoot = "FLR";	//just reinforcing it - should already be FLR.
            // Role numbers are 1-based. The numbers 1 and 0 and any negative number all give the
            // bare root "FLR" and index 0.
            if (roleNumber <= 1)
            {
                RoleIndex = 0;
                RoleID = RoleRoot;
            }
            else
            {
                // The index is the number minus one, and the ID carries the number itself:
                // ApplyRole(2) gives index 1 and "FLR-2".
                RoleIndex = roleNumber-1;
                RoleID = String.Format("{0}-{1}", RoleRoot, roleNumber);
            }
        }

        public string DefaultRoleName
        {
            get
            {
                string roleName = "";
                String sSerialNumber = SerialNumber;
                // The serial number comes from configuration, so with none loaded it is empty and
                // ProductName alone is used. Product "P" with serial "123" gives "P [123]".
                if (sSerialNumber.Length > 0)
                    roleName = String.Format("{0} [{1}]", ProductName, sSerialNumber);
                else
                    roleName = ProductName;
                return roleName;
            }
        }

        public void ApplyRole(string roleString)
        {
            // Sets the ID text directly and leaves RoleIndex and RoleRoot unchanged; an empty
            // string lets the RoleID getter rebuild the ID from RoleIndex.
            RoleID = roleString;
        }

        #endregion  // Role Property Implementations

        #region IInstrument Implementation
		
		/// <summary>
		/// Automation interface - Autosampler Interface - returns NULL for RemotableDetector
		/// </summary>
        public INSTRUMENTIFCLib.IAutoSampler AutosamplerInterface
		{
			get
			{
				// RemoteDetector is not an autosampler, so don't converint to IAutosampler
				return null;
			}
		}
		/// <summary>
		/// Automation interface - Detector Interface
		/// </summary>
		public INSTRUMENTIFCLib.IDetector DetectorInterface
		{
			get
			{
				// Casts the instrument object, not iFlrDetector. The as-cast gives null when that
				// object lacks the interface or Initialize never assigned it.
				return this.iFlrInstr as INSTRUMENTIFCLib.IDetector;
			}
		}
		/// <summary>
		/// Automation interface - Instrument2 Interface
		/// </summary>
		public INSTRUMENTIFCLib.IInstrument2 InstrumentInterface
		{
			get
			{
				// Same cast rule: null when the instrument object lacks IInstrument2 or has not
				// been assigned.
				return this.iFlrInstr as INSTRUMENTIFCLib.IInstrument2;
			}
		}
		#endregion
        #region Implementation
       

        /// <summary>
        /// Get configuration for this instrument - updates ConfigXml.
        /// </summary>
        private void GetConfigurationXmlAndLoadXml()
        {
            try
            {
                //read and parse Xml into docment object
                iFlrInstr.GetConfiguration(out configXml);
                // configXml first receives the server output, then the Decompress result through
                // ConfigurationXml. If Decompress fails it returns an empty string, LoadXml
                // throws, and configRoot keeps its earlier value.
                ConfigurationXml = Decompress(configXml);

                // External DTDs or entities in the configuration text are not fetched.
                configXmlDocument.XmlResolver = null;
                configXmlDocument.LoadXml(ConfigurationXml);
                // Updated only after a successful parse, so a failed load never sets configRoot to
                // a half-read document.
                configRoot = configXmlDocument.DocumentElement;
            }
            catch (System.Exception e)
            {
                TraceLog.Write(TraceLevel.Error, "Exception :" + e.Message, "GetConfigurationXmlAndLoadXml");
            }
        }

        /// <summary>
        /// Handle status change event.
        /// </summary>
        /// <param name="currentState"></param>
        /// <param name="statusDetail"></param>
        private void OnStatusDetail(string currentState, string statusDetail)
        {
            // Any state other than the not-found string counts as on-line. It is set before
            // parsing, so it changes even when the detail XML is malformed.
            isOnLine = (currentState != "InstrStatus_NOTFOUND");
            statusXml = statusDetail;
            try
            {
                //read and parse Xml into docment object
                statusXmlDocument.XmlResolver = null;
                // A parse failure is logged and statusRoot keeps the element from the last good
                // event, while statusXml already holds the new text.
                statusXmlDocument.LoadXml(statusDetail);
                statusRoot = statusXmlDocument.DocumentElement;
            }
            catch (System.Exception e)
            {
                TraceLog.Write(TraceLevel.Error, "Exception :" + e.Message, "RemoteFlourescenceDetector.OnStatusDetail");
            }
        }

        /// <summary>
        /// Placeholder function that will eventually decompress strings sent over the Remoting interface.
        /// </summary>
        /// <param name="compressedString"></param>
        /// <returns></returns>
        private string Decompress(string compressedString)
        {
            // Returned unchanged when any step throws, including a null input at the Length
            // access.
            string decompressedString = "";
            try
            {
                // UTF-16 uses two bytes per char, so "AB" expects 4 bytes.
                int byteCountToVerify = compressedString.Length * 2;
                Encoding encoding = Encoding.Unicode;
                // Encoding.Unicode is little-endian UTF-16: "AB" becomes 0x41 0x00 0x42 0x00.
                byte[] byteArray = encoding.GetBytes(compressedString);
                // One exception object is created up front and shared by both checks below.
                System.Exception exByteCountMismatch = new System.Exception("Byte count mismatch");
                if (byteArray.Length != byteCountToVerify)
                {
                    throw exByteCountMismatch;
                }

                // ... with the Unicode byte array, now produce a 
                // string with an ASCII encoding, save it in the class member, and return it.
                ASCIIEncoding asciiEncoding = new ASCIIEncoding();
                // ASCII decoding maps each byte to one character, so the result has twice the
                // input's length. The four bytes above become four characters, zero bytes
                // included; bytes above 0x7F become '?'.
                decompressedString = asciiEncoding.GetString(byteArray, 0, byteArray.Length);

                // Verify the byte count: since we know the array encoding, we
                // can double the character count to get the necessary byte count
                // that must be in the array before conversion from the old Unicode settings.
                if (decompressedString.Length != byteCountToVerify)
                {
                    // Thrown into the catch below, which logs the message and leaves the returned
                    // string as it is.
                    throw exByteCountMismatch;
                }
            }
            catch (Exception ex)
            {
                TraceLog.Write(TraceLevel.Error, "Exception :" + ex.Message, "Decompress()");
            }

            return decompressedString;
        }
        #endregion // Implementation

        #region IEditorManager Implementation

        /// <summary>
        /// ProgID of the method editor.
        /// </summary>
        public string ProgID
        {
            get
            {
                // Comes from identityInfo, not from the detector's configuration or status.
                return identityInfo.EditorExtName;
            }
        }

        /// <summary>
        /// Root element of the method XML.
        /// </summary>
        public string RootXmlElement
        {
            get
            {
                // The method root element name is asked of identityInfo for "Method".
                return identityInfo.RootElement("Method");
            }
        }

        /// <summary>
        /// Short name of the instrument.
        /// </summary>
        public string ShortName
        {
            get
            {
                // Comes from identityInfo.InstrumentType and does not depend on the InstrumentType
                // property parsed from detectorId.
                return identityInfo.InstrumentType;
            }
        }

        #endregion // IEditorManager Implementation

        #region ILeakDetector Implementation

        /// <summary>
        /// State of the leak detector.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public LeakDetectorState State(int index)
        {
            // A fixed NotInstalled for every index; EnableConfig does not change what State or
            // Config return.
            return LeakDetectorState.NotInstalled;
        }

        /// <summary>
        /// Configuration of the leak detector.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public LeakDetectorConfig Config(int index)
        {
            // A fixed Disabled for every index.
            return LeakDetectorConfig.Disabled;
        }

        /// <summary>
        /// Enable or disable the leak detector.
        /// </summary>
        /// <param name="enable"></param>
        /// <param name="index"></param>
        public void EnableConfig(bool enable, int index)
        {
            // Not wrapped in a try block, so a server failure reaches the caller; the flag becomes
            // 1 or 0 and the index passes through unchanged.
            serverLib.IDiag.SetLeakDetectConfig(Convert.ToSByte(enable), index);
        }

        #endregion // ILeakDetector Implementation
    }

}

/*
 * Caches FLR availability and role name for each configuration, and offers static helpers that
 * read single values out of an FLR status XML document. updateAdditionalRemotingCalls pulls
 * IsAvailable and RoleName from the remote interface for a configID into instance fields. The
 * static IsAvailable and RoleName then find that instance through GetInstance and return the
 * cached values instead of calling the remote side. The status helpers take the root node of a
 * status document and read named child elements. Several of them branch on whether Identity
 * reports the instrument type "ACQ-FLR", which changes the element name or how on/off states are
 * encoded.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Globalization;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
    public class FLRGlobals : InstrumentGlobals<Remote.IRemoteFLR>
    {
        public FLRGlobals(Talrelor.ACQUITY.Remote.IRemoteFLR iRemoteFLR) : base(iRemoteFLR) { }

        /// <summary>
        /// If the remote interface for configID is null, the cached values keep what they held
        /// before (initially false and "").
        /// </summary>
        protected override void updateAdditionalRemotingCalls(string configID)
        {
            IRemoteFLR iremoteFLR = RemoteInterface(configID);
            if (iremoteFLR != null)
            {
                cachedIsAvailable = iremoteFLR.IsAvailable;
                cachedRoleName = iremoteFLR.RoleName;
            }
        }

	    private bool cachedIsAvailable = false;
	    /// <summary>
	    /// Returns false for a null or empty configID, or when the instance found is not an
	    /// FLRGlobals; otherwise returns the value from the last update, which may be out of date.
	    /// </summary>
	    public static bool IsAvailable(string configID)
		{
            if (string.IsNullOrEmpty(configID)) return false;

            FLRGlobals flrGlobals = GetInstance(configID) as FLRGlobals;
            return flrGlobals != null ? flrGlobals.cachedIsAvailable : false;
        }

        private string cachedRoleName = "";
        /// <summary>
        /// Same lookup as IsAvailable, with "" as the fallback.
        /// </summary>
        public static string RoleName(string configID)
        {
            if (string.IsNullOrEmpty(configID)) return "";

            FLRGlobals flrGlobals = GetInstance(configID) as FLRGlobals;
            return flrGlobals != null ? flrGlobals.cachedRoleName : "";
        }

		/// <summary>
		/// Each helper below expects the named element to be present, because the XmlNode indexer
		/// yields null for a missing child and reading InnerText on that throws.
		/// </summary>
		public static string Alarm(System.Xml.XmlNode statusXmlRootNode)
		{
			XmlNode alarmNode = statusXmlRootNode["LedAlarm"];
			return alarmNode["Text"].InnerText;
		}
        /// <summary>
        /// For ACQ-FLR the state text is compared with the "SwitchState_1" enumeration string from
        /// the ICS resources under FilenameRoot. Otherwise the text is parsed by Convert.ToBoolean,
        /// which accepts only "True" or "False" in any case and throws FormatException on anything
        /// else.
        /// </summary>
        public static bool AutoZeroInputOn(System.Xml.XmlNode statusXmlRootNode)
        {
            if (Identity.Info().InstrumentType == "ACQ-FLR")
            {
                XmlNode node = statusXmlRootNode["AutoZeroInputState"];
                return node.InnerText == AcquityResources.GetICSEnumeration(Identity.Info().FilenameRoot, "tSwitchState", "SwitchState_1");
            }
            else
                return Convert.ToBoolean(statusXmlRootNode["AutoZeroInputState"].InnerText);
        }

		/// <summary>
		/// ChannelB, ChannelC and ChannelD repeat this with only the element name changed. Emission
		/// and reference energy are copied as raw text, and both wavelengths are rounded to whole
		/// numbers by ConvertWavelength.
		/// </summary>
		public static Channel ChannelA(System.Xml.XmlNode statusXmlRootNode)
		{
			Channel channel = new Channel();
			XmlNode channelNode = statusXmlRootNode["ChannelA"];
			channel.emission = channelNode["Emission"].InnerText;
			channel.emissionWavelength = ConvertWavelength(channelNode["EmissionWavelength"].InnerText);
			channel.excitationWavelength = ConvertWavelength(channelNode["ExcitationWavelength"].InnerText);
			channel.referenceEnergy = channelNode["ReferenceEnergy"].InnerText;
			return channel;
		}
		public static Channel ChannelB(System.Xml.XmlNode statusXmlRootNode)
		{
			Channel channel = new Channel();
			XmlNode channelNode = statusXmlRootNode["ChannelB"];
			channel.emission = channelNode["Emission"].InnerText;
			channel.emissionWavelength = ConvertWavelength(channelNode["EmissionWavelength"].InnerText);
			channel.excitationWavelength = ConvertWavelength(channelNode["ExcitationWavelength"].InnerText);
			channel.referenceEnergy = channelNode["ReferenceEnergy"].InnerText;
			return channel;
		}
		public static Channel ChannelC(System.Xml.XmlNode statusXmlRootNode)
		{
			Channel channel = new Channel();
			XmlNode channelNode = statusXmlRootNode["ChannelC"];
			channel.emission = channelNode["Emission"].InnerText;
			channel.emissionWavelength = ConvertWavelength(channelNode["EmissionWavelength"].InnerText);
			channel.excitationWavelength = ConvertWavelength(channelNode["ExcitationWavelength"].InnerText);
			channel.referenceEnergy = channelNode["ReferenceEnergy"].InnerText;
			return channel;
		}

		public static Channel ChannelD(System.Xml.XmlNode statusXmlRootNode)
		{
			Channel channel = new Channel();
			XmlNode channelNode = statusXmlRootNode["ChannelD"];
			channel.emission = channelNode["Emission"].InnerText;
			channel.emissionWavelength = ConvertWavelength(channelNode["EmissionWavelength"].InnerText);
			channel.excitationWavelength = ConvertWavelength(channelNode["ExcitationWavelength"].InnerText);
			channel.referenceEnergy = channelNode["ReferenceEnergy"].InnerText;
			return channel;
		}

		public static bool ChartMarkInputOn(System.Xml.XmlNode statusXmlRootNode)
		{
            if (Identity.Info().InstrumentType == "ACQ-FLR")
            {
                XmlNode node = statusXmlRootNode["ChartMarkInputState"];
                return node.InnerText == AcquityResources.GetICSEnumeration(Identity.Info().FilenameRoot, "tSwitchState", "SwitchState_1");
            }
            else
                return Convert.ToBoolean(statusXmlRootNode["ChartMarkInputState"].InnerText);
		}

		public static string DataMode(System.Xml.XmlNode statusXmlRootNode)
		{
			return statusXmlRootNode["DataMode"].InnerText;
		}
		public static string FilterPositionText(System.Xml.XmlNode statusXmlRootNode)
		{
			return statusXmlRootNode["FilterPosition"].InnerText;
		}
		public static string Function(System.Xml.XmlNode statusXmlRootNode)
		{
			return statusXmlRootNode["Function"].InnerText;
		}
		public static string FunctionText(System.Xml.XmlNode statusXmlRootNode)
		{
			return statusXmlRootNode["FunctionTextID"].InnerText;
		}
		/// <summary>
		/// ACQ-FLR reports gain under PmtGain, other types under Gain.
		/// </summary>
		public static string Gain(System.Xml.XmlNode statusXmlRootNode)
		{
			if (Identity.Info().InstrumentType == "ACQ-FLR")
				return statusXmlRootNode["PmtGain"].InnerText;
			else
				return statusXmlRootNode["Gain"].InnerText;
		}
		/// <summary>
		/// True only when the State text equals the initializing enumeration string looked up under
		/// FilenameRoot.
		/// </summary>
		public static bool IsInitializing(System.Xml.XmlNode statusXmlRootNode)
		{
            return statusXmlRootNode["State"].InnerText == AcquityResources.GetICSEnumeration(Identity.Info().FilenameRoot, "tSystemState", "SystemStateInitializing_0");
		}
		public static string LampHours(System.Xml.XmlNode statusXmlRootNode)
		{
			return statusXmlRootNode["LampHours"].InnerText;
		}
		public static string LampHoursThreshold(System.Xml.XmlNode statusXmlRootNode)
		{
			return statusXmlRootNode["LampHoursThreshold"].InnerText;
		}
		public static bool LampInputOn(System.Xml.XmlNode statusXmlRootNode)
		{
            if (Identity.Info().InstrumentType == "ACQ-FLR")
            {
                XmlNode node = statusXmlRootNode["LampInputState"];
                return node.InnerText == AcquityResources.GetICSEnumeration(Identity.Info().FilenameRoot, "tSwitchState", "SwitchState_1");
            }
            else
                return Convert.ToBoolean(statusXmlRootNode["LampInputState"].InnerText);

		}
		public static string LampSerialNumber(System.Xml.XmlNode statusXmlRootNode)
		{
			return statusXmlRootNode["LampSerialNumber"].InnerText;
		}
		public static string LampState(System.Xml.XmlNode statusXmlRootNode)
		{
			return statusXmlRootNode["Lamp"].InnerText;
		}
		public static bool RemoteInputOn(System.Xml.XmlNode statusXmlRootNode)
		{
            if (Identity.Info().InstrumentType == "ACQ-FLR")
            {
                XmlNode node = statusXmlRootNode["RemoteInputState"];
                return node.InnerText == AcquityResources.GetICSEnumeration(Identity.Info().FilenameRoot, "tSwitchState", "SwitchState_1");
            }
            else
                return Convert.ToBoolean(statusXmlRootNode["RemoteInputState"].InnerText);
		}
		public static string SignalUnits(System.Xml.XmlNode statusXmlRootNode)
		{
			return statusXmlRootNode["SignalUnits"].InnerText;
		}
		public static string StatusState(System.Xml.XmlNode statusXmlRootNode)
		{
			return statusXmlRootNode["State"].InnerText;
		}
		/// <summary>
		/// Unlike the input-state helpers, this passes null rather than FilenameRoot to the
		/// enumeration lookup. On non-ACQ-FLR types it compares against "SwitchStateOn_1" instead
		/// of parsing a boolean; Switch2On follows the same rule.
		/// </summary>
		public static bool Switch1On(System.Xml.XmlNode statusXmlRootNode)
		{
			if (Identity.Info().InstrumentType == "ACQ-FLR")
				return statusXmlRootNode["SwitchState1"].InnerText == AcquityResources.GetICSEnumeration(null, "tSwitchState", "SwitchState_1");
			else
				return statusXmlRootNode["SwitchState1"].InnerText == AcquityResources.GetICSEnumeration(null, "tSwitchState", "SwitchStateOn_1");
		}
		public static bool Switch2On(System.Xml.XmlNode statusXmlRootNode)
		{
			if (Identity.Info().InstrumentType == "ACQ-FLR")
				return statusXmlRootNode["SwitchState2"].InnerText == AcquityResources.GetICSEnumeration(null, "tSwitchState", "SwitchState_1");
			else
				return statusXmlRootNode["SwitchState2"].InnerText == AcquityResources.GetICSEnumeration(null, "tSwitchState", "SwitchStateOn_1");
		}

        /// <summary>
        /// Parses with the invariant culture, so the text must use a dot decimal separator, then
        /// formats with no decimals; for example "279.6" becomes "280" and "350.4" becomes "350".
        /// </summary>
        private static string ConvertWavelength(string wavelength)
        {
            double value = Convert.ToDouble(wavelength, NumberFormatInfo.InvariantInfo);
            return String.Format("{0:0}", value);
        }

    }
}

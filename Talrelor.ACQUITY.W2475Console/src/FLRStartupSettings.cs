/*
 * Holds an FLR lamp-on startup flag and moves it between memory, an XML string and the shared
 * settings file. The parameters field holds the live value, while defaults keeps a separate copy
 * that SetDefaults clones back in. Set parses a Startup XML fragment and ToString builds the same
 * fragment. Restore and Store read or write the settings file, then return that fragment.
 */
using System.Xml;

using Talrelor.ACQUITY.Utilities;


namespace Talrelor.ACQUITY
{
    internal class FLRStartupSettings : SysStartupSettings2
    {
        public const string lampOnName = "LampOn";

        string configName;
        public FLRStartupParameters parameters = new FLRStartupParameters();
        public readonly FLRStartupParameters defaults = new FLRStartupParameters();

        // Constructor.

        public FLRStartupSettings(string id)
            : base(false, false)
        {
            configName = id;
        }

        // SysStartupSettings2 members.

        public override void SetDefaults()
        {
            // Copies defaults rather than assigning it, so later changes to parameters leave the
            // defaults untouched.
            parameters = new FLRStartupParameters(defaults);
        }

        public override void SetNanoDefaults()
        {
            SetDefaults();
        }

        public override void Set(string xml)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(xml);
            XmlElement root = document.DocumentElement;

            // Only the exact text "true" sets the flag, so "True" or "1" clear it. If the LampOn
            // element is missing, the indexer returns null and reading InnerText throws.
            parameters.lampOn = root[lampOnName].InnerText == "true";
        }

        public override string ToString()
        {
            // Yields <Startup><LampOn>true</LampOn></Startup>, or the same with false, which is
            // the shape Set reads back.
            string xml =
                "<Startup>" +
                "<" + lampOnName + ">" + (parameters.lampOn ? "true" : "false") + "</" + lampOnName + ">" +
                "</Startup>";

            return xml;
        }

        public override string Restore()
        {
            using (new AcquitySettingsLock())
            {
                XmlDocument document = new XmlDocument();
                document.Load(AcquitySettings.SettingsFilePath);

                parameters.lampOn = GetBoolean(document, lampOnName, true);
            }

            return ToString();
        }

        public override string Store()
        {
            using (new AcquitySettingsLock())
            {

                // Loading, updating and saving all run inside the lock's using block, so the whole
                // read-modify-write finishes before the lock object is disposed.
                XmlDocument document = new XmlDocument();
                document.Load(AcquitySettings.SettingsFilePath);

                StoreBoolean(document, lampOnName, parameters.lampOn);

                document.Save(AcquitySettings.SettingsFilePath);
            }

            return ToString();
        }

        public override string ConfigName
        {
            get { return configName; }
        }
    }

    // Holder for FLR startup parameters.

    public class FLRStartupParameters
    {
        public bool lampOn = true;

        // Constructors.

        public FLRStartupParameters() { }

        public FLRStartupParameters(FLRStartupParameters src)
        {
            lampOn = src.lampOn;
        }
    }
}

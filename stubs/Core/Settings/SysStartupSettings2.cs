// Stand-in for the console framework's base of an instrument's startup settings, kept per
// configuration in the shared settings file.
using System.Xml;

namespace Talrelor.ACQUITY.Utilities
{
    public abstract class SysStartupSettings2
    {
        /// <summary>Whether the instrument has its own nano defaults and runs its startup in stages (the FLR: neither).</summary>
        protected readonly bool hasNanoDefaults;
        protected readonly bool staged;

        protected SysStartupSettings2(bool hasNanoDefaults, bool staged)
        {
            this.hasNanoDefaults = hasNanoDefaults;
            this.staged = staged;
        }

        public abstract string ConfigName { get; }
        public abstract void SetDefaults();
        public abstract void SetNanoDefaults();
        public abstract void Set(string xml);
        public abstract string Restore();
        public abstract string Store();

        /// <summary>The value stored as <c>&lt;Startup Config="ConfigName"&gt;&lt;name&gt;</c>, else defaultValue.</summary>
        protected bool GetBoolean(XmlDocument document, string name, bool defaultValue)
        {
            XmlElement startup = Startup(document, false);
            XmlElement entry = startup != null ? startup[name] : null;
            return entry != null ? XmlConvert.ToBoolean(entry.InnerText) : defaultValue;
        }

        protected void StoreBoolean(XmlDocument document, string name, bool value)
        {
            XmlElement startup = Startup(document, true);
            XmlElement entry = startup[name];
            if (entry == null)
                entry = (XmlElement)startup.AppendChild(document.CreateElement(name));
            entry.InnerText = XmlConvert.ToString(value);
        }

        private XmlElement Startup(XmlDocument document, bool create)
        {
            foreach (XmlElement startup in document.DocumentElement.SelectNodes("Startup"))
            {
                if (startup.GetAttribute("Config") == ConfigName)
                    return startup;
            }
            if (!create)
                return null;
            XmlElement created = document.CreateElement("Startup");
            created.SetAttribute("Config", ConfigName);
            return (XmlElement)document.DocumentElement.AppendChild(created);
        }
    }
}

// Stand-in for the console framework's COM registration helper: records which control classes are
// marked safe for scripting, in the settings file.
using System;
using System.Xml;
using Talrelor.ACQUITY.Utilities;

namespace Talrelor.ACQUITY
{
    public static class ComHelper
    {
        /// <summary>Adds <c>&lt;SafeForScripting&gt;&lt;Control Clsid=".." Type=".."/&gt;</c> for t.</summary>
        public static void RegisterSafeForScripting(Type t)
        {
            Record(t, true);
        }

        public static void UnregisterSafeForScripting(Type t)
        {
            Record(t, false);
        }

        private static void Record(Type t, bool safe)
        {
            string clsid = t.GUID.ToString("B").ToUpperInvariant();
            using (new AcquitySettingsLock())
            {
                XmlDocument document = new XmlDocument();
                document.Load(AcquitySettings.SettingsFilePath);
                XmlElement list = document.DocumentElement["SafeForScripting"];
                if (list == null)
                    list = (XmlElement)document.DocumentElement.AppendChild(document.CreateElement("SafeForScripting"));

                foreach (XmlElement control in list.SelectNodes("Control"))
                {
                    if (control.GetAttribute("Clsid") == clsid)
                        list.RemoveChild(control);
                }
                if (safe)
                {
                    XmlElement control = (XmlElement)list.AppendChild(document.CreateElement("Control"));
                    control.SetAttribute("Clsid", clsid);
                    control.SetAttribute("Type", t.FullName);
                }
                document.Save(AcquitySettings.SettingsFilePath);
            }
        }
    }
}

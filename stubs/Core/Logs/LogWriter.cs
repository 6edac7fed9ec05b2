// Stand-in for the console framework's diagnostic log writer: appends entries to DiagnosticLog.xml
// in the settings folder.
using System;
using System.IO;
using System.Xml;
using Talrelor.ACQUITY.Utilities;

namespace Talrelor.ACQUITY
{
    public class LogWriter
    {
        private static readonly object sync = new object();
        private readonly string context;

        /// <param name="context">the system the entries belong to (RemoteSystem.GetContext())</param>
        public LogWriter(string context)
        {
            this.context = context;
        }

        public static string DiagnosticLogPath
        {
            get { return Path.Combine(AcquitySettings.Folder, "DiagnosticLog.xml"); }
        }

        /// <summary>
        /// Appends <c>&lt;Entry Time=".." System=".." Function=".." Instrument=".."&gt;text&lt;/Entry&gt;</c>
        /// to the root <c>DiagnosticLog</c>.
        /// </summary>
        public void Diagnostic(string function, string instrument, string text)
        {
            lock (sync)
            {
                XmlDocument document = new XmlDocument();
                if (File.Exists(DiagnosticLogPath))
                    document.Load(DiagnosticLogPath);
                else
                    document.AppendChild(document.CreateElement("DiagnosticLog"));

                XmlElement entry = document.CreateElement("Entry");
                entry.SetAttribute("Time", XmlConvert.ToString(DateTime.Now, XmlDateTimeSerializationMode.Local));
                entry.SetAttribute("System", context);
                entry.SetAttribute("Function", function);
                entry.SetAttribute("Instrument", instrument);
                entry.InnerText = text;
                document.DocumentElement.AppendChild(entry);
                document.Save(DiagnosticLogPath);
            }
        }
    }
}

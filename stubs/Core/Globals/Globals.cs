// Stand-in for the console framework's globals: the instrument server in use, the system's style,
// the user.
using System;
using System.Diagnostics;
using System.Xml;
using Talrelor.ACQUITY.Remote;

namespace Talrelor.ACQUITY
{
    public static class Globals
    {
        /// <summary>The instrument server the console is connected to (the same value as Remote).</summary>
        public static IRemote s_IRemote;

        public static IRemote Remote
        {
            get { return s_IRemote; }
            set { s_IRemote = value; }
        }

        public static readonly SystemStyle systemStyle = new SystemStyle();

        /// <summary>The console's user; the login name unless set.</summary>
        public static string User = Environment.UserName;

        public static bool MassLynxIsRunning()
        {
            return Process.GetProcessesByName("MassLynx").Length > 0;
        }
    }

    /// <summary>The style of the system the console shows, taken from the system's XML (RemoteSystem).</summary>
    public class SystemStyle
    {
        private string name = string.Empty;

        public string Name
        {
            get { return name; }
        }

        /// <summary>Reads the system's name from the Name attribute of the XML's root.</summary>
        public void SetType(string systemXml)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(systemXml);
            name = document.DocumentElement.GetAttribute("Name");
        }
    }
}

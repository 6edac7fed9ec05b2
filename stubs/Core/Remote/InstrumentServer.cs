// Stand-in for the instrument server: in this process, the remote instrument objects that the host
// publishes, served to the console through IRemote.
using System;
using System.Collections.Generic;
using System.Xml;

namespace Talrelor.ACQUITY.Remote
{
    public class InstrumentServer : IRemote
    {
        internal static readonly InstrumentServer Local = new InstrumentServer();
        private static readonly Dictionary<string, IInstrumentBase> instruments = new Dictionary<string, IInstrumentBase>();
        private readonly RemoteSystem remoteSystem;

        /// <summary>The name of the system this server belongs to; the machine name unless set.</summary>
        public static string SystemName = Environment.MachineName;

        private InstrumentServer()
        {
            remoteSystem = new RemoteSystem(this);
        }

        /// <summary>Serves instrument under instrumentId (a null instrument withdraws that id).</summary>
        public static void Publish(string instrumentId, IInstrumentBase instrument)
        {
            lock (instruments)
            {
                if (instrument != null)
                    instruments[instrumentId] = instrument;
                else
                    instruments.Remove(instrumentId);
            }
        }

        public RemoteSystem RemoteSystem
        {
            get { return remoteSystem; }
        }

        public IInstrumentBase GetRemoteInterface(string id)
        {
            IInstrumentBase instrument;
            lock (instruments)
                return id != null && instruments.TryGetValue(id, out instrument) ? instrument : null;
        }

        public IInstrumentBase GetControlPanelRemoteInterface(string idOrType)
        {
            IInstrumentBase instrument = GetRemoteInterface(idOrType);
            if (instrument != null)
                return instrument;
            lock (instruments)
            {
                foreach (KeyValuePair<string, IInstrumentBase> pair in instruments)
                {
                    if (TypeOf(pair.Key, pair.Value) == idOrType)
                        return pair.Value;
                }
            }
            return null;
        }

        internal string Describe(string rootName)
        {
            XmlDocument document = new XmlDocument();
            XmlElement root = (XmlElement)document.AppendChild(document.CreateElement(rootName));
            root.SetAttribute("Name", SystemName);
            lock (instruments)
            {
                foreach (KeyValuePair<string, IInstrumentBase> pair in instruments)
                {
                    XmlElement instrument = (XmlElement)root.AppendChild(document.CreateElement("Instrument"));
                    instrument.SetAttribute("Id", pair.Key);
                    instrument.SetAttribute("Type", TypeOf(pair.Key, pair.Value));
                }
            }
            return document.OuterXml;
        }

        // The editor's short name where the instrument has one, else the id's part before '#'.
        private static string TypeOf(string id, IInstrumentBase instrument)
        {
            IEditorManager editor = instrument as IEditorManager;
            if (editor != null)
                return editor.ShortName;
            int hash = id.IndexOf('#');
            return hash < 0 ? id : id.Substring(0, hash);
        }
    }
}

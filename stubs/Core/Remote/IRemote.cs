// Stand-in for the console framework's view of an instrument server: its system and the remote
// instrument objects it serves.
namespace Talrelor.ACQUITY.Remote
{
    public interface IRemote
    {
        RemoteSystem RemoteSystem { get; }

        /// <summary>The remote object of that instrument id; null when none.</summary>
        IInstrumentBase GetRemoteInterface(string id);

        /// <summary>The remote object of that instrument id, else the first of that instrument type; null when none.</summary>
        IInstrumentBase GetControlPanelRemoteInterface(string idOrType);
    }

    /// <summary>
    /// The system of an instrument server. Its XML (root SystemConfiguration or InstrumentList)
    /// holds <c>Name="system name"</c> and one <c>&lt;Instrument Id=".." Type=".."/&gt;</c> per published instrument.
    /// </summary>
    public class RemoteSystem
    {
        private readonly InstrumentServer server;

        internal RemoteSystem(InstrumentServer server)
        {
            this.server = server;
        }

        public string SystemConfigXml
        {
            get { return server.Describe("SystemConfiguration"); }
        }

        public string InstrumentList
        {
            get { return server.Describe("InstrumentList"); }
        }

        /// <summary>The context of the system's logs: its name.</summary>
        public string GetContext()
        {
            return InstrumentServer.SystemName;
        }
    }
}

using System.IO;
using System.Xml;
using Talrelor.ACQUITY;
using Xunit;

namespace W2475.Tests
{
    internal static partial class TestHost
    {
        /// <summary>A text of the project's data files (read from the work tree, not through the program).</summary>
        private static string Shipped(string file, string xpath)
        {
            string dir = Path.GetDirectoryName(typeof(TestHost).Assembly.Location);
            while (!Directory.Exists(Path.Combine(dir, "Talrelor.ACQUITY.W2475Console")))
                dir = Path.GetDirectoryName(dir);
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(dir, "Talrelor.ACQUITY.W2475Console", file));
            return doc.SelectSingleNode(xpath).InnerText;
        }

        /// <summary>Waits for a parsed status (StatusXml is set before it is parsed) that reads idle.</summary>
        public static void WaitUntilIdle(RemoteW2475 remote)
        {
            WaitFor(() => remote.StatusState.Length > 0 && remote.IsIdle);
        }

        public static string ShippedString(string name)
        {
            return Shipped("src/W2475Console.resx", "/root/data[@name='" + name + "']/value");
        }

        /// <summary>An ICS enumeration text of data/ICS_W2475.xml, or of data/ICS_Core.xml when core.</summary>
        public static string ShippedIcs(string type, string id, bool core = false)
        {
            return Shipped("data/" + (core ? "ICS_Core.xml" : "ICS_W2475.xml"), "//Enumeration[@Type='" + type + "']/Value[@Id='" + id + "']");
        }
    }

    // Resources is internal to the main assembly (no InternalsVisibleTo): its strings are read here
    // through the public paths that use them.
    public class ResourcesTests
    {
        [Fact]
        public void GetStringReadsTheConsoleStrings()
        {
            string product = TestHost.ShippedString("ProductName2475");
            W2475FormManager manager = new W2475FormManager();
            Assert.Equal(product, manager.TopFormNodeName);

            // The long name appends the serial through the ProductSerialNumber format.
            manager.UseLongName = true;
            manager.Initialize("W2475#R0001", null, null, null);
            Assert.Equal(product + " " + string.Format(TestHost.ShippedString("ProductSerialNumber"), "R0001"), manager.TopFormNodeName);
        }

        [Fact]
        public void IcsEnumerationsReadTheShippedTables()
        {
            RemoteW2475 remote = TestHost.Publish();
            // IsIdle compares the state with the W2475 table's idle text: it holds only once that table is registered.
            TestHost.WaitUntilIdle(remote);
            Assert.Equal(TestHost.ShippedIcs("tSystemState", "SystemStateIdle_1"), remote.StatusState);

            // A null file root reaches the core table (the switch texts live only there).
            XmlDocument status = new XmlDocument();
            status.LoadXml(remote.StatusXml);
            Assert.Equal(TestHost.ShippedIcs("tSwitchState", "SwitchStateOff_0", true), status.DocumentElement["SwitchState1"].InnerText);
            remote.SetSwitchState(Talrelor.ACQUITY.Remote.FLRSwitches.Switch1, true);
            Assert.True(remote.Switch1On);
        }
    }
}

// Stand-in for the console framework's IdentityInfo: reads the identity document (a resource whose
// name ends in "Identity.xml") embedded in the assembly it is given.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace Talrelor.ACQUITY
{
    public class IdentityInfo
    {
        private readonly XmlElement root;

        public IdentityInfo(Assembly assembly)
        {
            string name = assembly.GetManifestResourceNames().First(n => n.EndsWith("Identity.xml", StringComparison.Ordinal));
            XmlDocument document = new XmlDocument();
            using (Stream stream = assembly.GetManifestResourceStream(name))
                document.Load(stream);
            root = document.DocumentElement;
        }

        public string InstrumentType { get { return Value("InstrumentType"); } }
        public string Family { get { return Value("Family"); } }
        public string FilenameRoot { get { return Value("FilenameRoot"); } }
        public string ConsoleAssy { get { return Value("ConsoleAssy"); } }
        public string CoreResources { get { return Value("CoreResources"); } }
        public string Resources { get { return Value("Resources"); } }
        public string HelpFile { get { return Value("HelpFile"); } }
        public string HelpSubFile { get { return Value("HelpSubFile"); } }
        public string HelpFileAlarmPage { get { return Value("HelpFileAlarmPage"); } }
        public string HelpSubFileAlarmPage { get { return Value("HelpSubFileAlarmPage"); } }
        public string EditorExtName { get { return Value("EditorExtName"); } }

        /// <summary>The help page named for a keyword; empty when the document has none.</summary>
        public string HelpKeyword(string name)
        {
            return Named("HelpKeywords/HelpKeyword", name);
        }

        /// <summary>An identity string by name; empty when the document has none.</summary>
        public string GetIdentityString(string name)
        {
            return Named("IdentityStrings/IdentityString", name);
        }

        /// <summary>The root element of the XML type of that name.</summary>
        public string RootElement(string type)
        {
            return GetXmlTypeEntityBySibling("Type", type, "RootElement");
        }

        /// <summary>
        /// In the XML type whose element <paramref name="sibling"/> holds <paramref name="value"/>,
        /// the text of element <paramref name="entity"/>; empty when there is none.
        /// </summary>
        public string GetXmlTypeEntityBySibling(string sibling, string value, string entity)
        {
            foreach (XmlElement type in root.SelectNodes("XmlTypes/XmlType"))
            {
                if (type[sibling] != null && type[sibling].InnerText == value)
                    return type[entity] != null ? type[entity].InnerText : string.Empty;
            }
            return string.Empty;
        }

        private string Value(string element)
        {
            XmlElement node = root[element];
            return node != null ? node.InnerText : string.Empty;
        }

        private string Named(string path, string name)
        {
            foreach (XmlElement node in root.SelectNodes(path))
            {
                if (node.GetAttribute("Name") == name)
                    return node.InnerText;
            }
            return string.Empty;
        }
    }
}

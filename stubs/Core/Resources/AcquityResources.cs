// Stand-in for the console framework's resource access: string resources through ResourceManager,
// ICS enumeration texts from the embedded ICS enumeration data, and the [InitializeResources] classes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Xml;
using Talrelor.ACQUITY.Utilities;

namespace Talrelor.ACQUITY
{
    public class AcquityResources
    {
        private static readonly object sync = new object();
        // Enumeration tables by file root ("" is the core table); each maps "type|id" to its text.
        private static readonly Dictionary<string, Dictionary<string, string>> tables = new Dictionary<string, Dictionary<string, string>>();
        private static CultureInfo culture = CultureInfo.CurrentUICulture;

        protected AcquityResources()
        {
        }

        /// <summary>
        /// Takes the culture named by the "Culture" entry of the settings file (else the current UI
        /// culture) for this thread and for all later lookups.
        /// </summary>
        public static void SetCulture()
        {
            string name = null;
            using (new AcquitySettingsLock())
            {
                XmlDocument document = new XmlDocument();
                document.Load(AcquitySettings.SettingsFilePath);
                XmlElement entry = document.DocumentElement["Culture"];
                if (entry != null)
                    name = entry.InnerText;
            }
            if (!string.IsNullOrEmpty(name))
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(name);
            culture = Thread.CurrentThread.CurrentUICulture;
        }

        public static string GetString(string name, string baseName, Assembly assembly, ref ResourceManager resourceManager)
        {
            if (resourceManager == null)
                resourceManager = new ResourceManager(baseName, assembly);
            return resourceManager.GetString(name, EnglishResourceContext.Active ? CultureInfo.InvariantCulture : culture);
        }

        /// <summary>The text of enumeration value id of type, from the table of fileRoot, else the core table; null when absent.</summary>
        public static string GetICSEnumeration(string fileRoot, string type, string id)
        {
            string key = type + "|" + id;
            string text;
            lock (sync)
            {
                Dictionary<string, string> table;
                if (tables.TryGetValue(fileRoot ?? "", out table) && table.TryGetValue(key, out text))
                    return text;
                if (tables.TryGetValue("", out table) && table.TryGetValue(key, out text))
                    return text;
            }
            return null;
        }

        /// <summary>
        /// Registers the ICS enumeration data embedded (in any loaded assembly) as coreResources
        /// under the core table and as resources under the table of filenameRoot.
        /// </summary>
        public static void AddICSResources(string instrumentType, string filenameRoot, string coreResources, string resources)
        {
            Register("", coreResources);
            Register(filenameRoot ?? "", resources);
        }

        /// <summary>Calls the static Initialize(Assembly) of every class in assembly marked [InitializeResources].</summary>
        public static void InitializeAssembly(Assembly assembly)
        {
            foreach (Type type in assembly.GetTypes())
            {
                if (!type.IsDefined(typeof(InitializeResourcesAttribute), false))
                    continue;
                MethodInfo initialize = type.GetMethod("Initialize", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, new Type[] { typeof(Assembly) }, null);
                initialize.Invoke(null, new object[] { assembly });
            }
        }

        private static void Register(string fileRoot, string resourceName)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.IsDynamic || Array.IndexOf(assembly.GetManifestResourceNames(), resourceName) < 0)
                    continue;

                XmlDocument document = new XmlDocument();
                using (Stream stream = assembly.GetManifestResourceStream(resourceName))
                    document.Load(stream);

                Dictionary<string, string> table = new Dictionary<string, string>();
                foreach (XmlElement enumeration in document.DocumentElement.SelectNodes("Enumeration"))
                {
                    foreach (XmlElement value in enumeration.SelectNodes("Value"))
                        table[enumeration.GetAttribute("Type") + "|" + value.GetAttribute("Id")] = value.InnerText;
                }
                lock (sync)
                    tables[fileRoot] = table;
                return;
            }
        }
    }

    /// <summary>Marks a class whose static Initialize(Assembly) AcquityResources.InitializeAssembly calls.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class InitializeResourcesAttribute : Attribute
    {
    }

    /// <summary>While alive, AcquityResources string lookups on this thread use the invariant (English) culture.</summary>
    public class EnglishResourceContext : IDisposable
    {
        [ThreadStatic]
        private static int depth;

        public EnglishResourceContext()
        {
            depth++;
        }

        internal static bool Active
        {
            get { return depth > 0; }
        }

        public void Dispose()
        {
            depth--;
        }
    }
}

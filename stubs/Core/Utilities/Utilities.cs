// Stand-in for the console framework's utilities: loading the framework assemblies up front.
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Talrelor.ACQUITY.Utilities
{
    public static class Utilities
    {
        /// <summary>Loads every assembly the calling assembly references.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DemandLoad()
        {
            foreach (AssemblyName name in Assembly.GetCallingAssembly().GetReferencedAssemblies())
                Assembly.Load(name);
        }
    }
}

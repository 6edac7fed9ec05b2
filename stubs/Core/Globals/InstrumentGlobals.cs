// Stand-in for the console framework's per-configuration cache of an instrument's remote values.
using System.Collections.Generic;

namespace Talrelor.ACQUITY
{
    public class InstrumentGlobals<T> where T : class, IInstrumentBase
    {
        private static readonly Dictionary<string, InstrumentGlobals<T>> instances = new Dictionary<string, InstrumentGlobals<T>>();

        /// <summary>Registers this instance as the cache of configuration id remote.Name.</summary>
        public InstrumentGlobals(T remote)
        {
            lock (instances)
                instances[remote.Name] = this;
        }

        /// <summary>The cache of configuration id, refreshed; null when none.</summary>
        public static InstrumentGlobals<T> GetInstance(string id)
        {
            InstrumentGlobals<T> instance;
            lock (instances)
            {
                if (!instances.TryGetValue(id, out instance))
                    return null;
            }
            instance.updateAdditionalRemotingCalls(id);
            return instance;
        }

        /// <summary>Refreshes the values a subclass caches.</summary>
        protected virtual void updateAdditionalRemotingCalls(string configID)
        {
        }

        public static T RemoteInterface(string id)
        {
            return Globals.s_IRemote != null ? Globals.s_IRemote.GetRemoteInterface(id) as T : null;
        }

        public static bool IsOnline(string id)
        {
            T remote = RemoteInterface(id);
            return remote != null && remote.IsOnLine;
        }
    }
}

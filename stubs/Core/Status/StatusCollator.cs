// Stand-in for the console framework's status collator: one channel buffer per instrument id,
// through which the device server's detailed status reaches its remote object.
using System.Collections.Generic;

namespace Talrelor.ACQUITY
{
    public class StatusCollator
    {
        public static readonly StatusCollator TheCollator = new StatusCollator();
        private readonly Dictionary<string, ChannelBuffer> buffers = new Dictionary<string, ChannelBuffer>();

        /// <summary>The buffer of instrument id (the same one on every call).</summary>
        public ChannelBuffer AddInstrument(string id)
        {
            lock (buffers)
            {
                ChannelBuffer buffer;
                if (!buffers.TryGetValue(id, out buffer))
                {
                    buffer = new ChannelBuffer();
                    buffers.Add(id, buffer);
                }
                return buffer;
            }
        }
    }

    public class ChannelBuffer
    {
        /// <param name="currentState">"InstrStatus_NOTFOUND" when the device is not reachable, else e.g. "InstrStatus_OK"</param>
        public delegate void DetailedStatusEventHandler(string currentState, string statusDetail);

        public event DetailedStatusEventHandler DetailedStatusArrived;

        internal ChannelBuffer()
        {
        }

        public void PostDetailedStatus(string currentState, string statusXml)
        {
            DetailedStatusEventHandler handler = DetailedStatusArrived;
            if (handler != null)
                handler(currentState, statusXml);
        }
    }
}

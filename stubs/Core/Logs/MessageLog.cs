// Stand-in for the console framework's message log, which the host hands to each plug-in.
using System.Collections.Generic;

namespace Talrelor.ACQUITY
{
    public class MessageLog
    {
        private readonly List<string> messages = new List<string>();

        /// <summary>Records "SenderClass: text".</summary>
        public void Post(object sender, string text)
        {
            lock (messages)
                messages.Add(sender.GetType().Name + ": " + text);
        }

        /// <summary>The messages posted so far, oldest first.</summary>
        public string[] Messages
        {
            get
            {
                lock (messages)
                    return messages.ToArray();
            }
        }
    }
}

// Stand-in for the DTM framework (MmSoftware.DtmManager.FdtIntegration): the DTM's log; the frame reads its entries.
using System;
using System.Collections.Generic;

namespace MmSoftware.DtmManager.FdtIntegration
{
    public class DtmLogger
    {
        private readonly List<string> entries = new List<string>();

        public event Action<string> Logged;

        public IList<string> Entries
        {
            get
            {
                lock (this.entries)
                {
                    return this.entries.ToArray();
                }
            }
        }

        public void LogError(object sender, Exception exception, string message)
        {
            this.LogError(sender, message + " (" + exception.Message + ")");
        }

        public void LogError(object sender, string message)
        {
            string entry = "Error in " + sender?.GetType().Name + ": " + message;
            lock (this.entries)
            {
                this.entries.Add(entry);
            }

            this.Logged?.Invoke(entry);
        }
    }
}

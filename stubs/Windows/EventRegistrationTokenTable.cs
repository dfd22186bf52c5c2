// Stand-in for the Windows Runtime event tables (System.Runtime.InteropServices.WindowsRuntime),
// which .NET no longer carries: a table of handlers keyed by registration token.
using System.Collections.Generic;
using System.Threading;

namespace System.Runtime.InteropServices.WindowsRuntime
{
    public struct EventRegistrationToken
    {
        private readonly ulong value;

        internal EventRegistrationToken(ulong value)
        {
            this.value = value;
        }
    }

    public sealed class EventRegistrationTokenTable<T> where T : class
    {
        private readonly List<KeyValuePair<ulong, T>> handlers = new List<KeyValuePair<ulong, T>>();
        private ulong lastToken;

        /// <summary>
        /// All registered handlers combined into one delegate in the order they were added, or
        /// null when there is none.
        /// </summary>
        public T InvocationList
        {
            get
            {
                lock (this.handlers)
                {
                    Delegate combined = null;
                    foreach (KeyValuePair<ulong, T> handler in this.handlers)
                    {
                        combined = Delegate.Combine(combined, (Delegate)(object)handler.Value);
                    }

                    return (T)(object)combined;
                }
            }
        }

        public EventRegistrationToken AddEventHandler(T handler)
        {
            lock (this.handlers)
            {
                this.lastToken++;
                this.handlers.Add(new KeyValuePair<ulong, T>(this.lastToken, handler));
                return new EventRegistrationToken(this.lastToken);
            }
        }

        /// <summary>
        /// Removes the latest registration of the handler, as removing it from a multicast
        /// delegate would.
        /// </summary>
        public void RemoveEventHandler(T handler)
        {
            lock (this.handlers)
            {
                for (int i = this.handlers.Count - 1; i >= 0; i--)
                {
                    if (Equals(this.handlers[i].Value, handler))
                    {
                        this.handlers.RemoveAt(i);
                        return;
                    }
                }
            }
        }

        public static EventRegistrationTokenTable<T> GetOrCreateEventRegistrationTokenTable(ref EventRegistrationTokenTable<T> refEventTable)
        {
            Interlocked.CompareExchange(ref refEventTable, new EventRegistrationTokenTable<T>(), null);
            return refEventTable;
        }
    }
}

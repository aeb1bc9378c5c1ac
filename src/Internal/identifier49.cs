using System;
using System.Collections.Generic;
using System.Threading;

namespace PlayerIOClient.Internal
{
    /// <summary>
    /// The callback queue. Its own background thread runs the queued callbacks one at a time, in
    /// order, so no host has to pump it and a process can still exit.
    /// </summary>
    internal static class identifier49
    {
        private static readonly Queue<identifier50> queue = new Queue<identifier50>();

        static identifier49()
        {
            new Thread(dispatch) { IsBackground = true, Name = "callbacks" }.Start();
        }

        /// <summary>
        /// A queued callback.
        /// </summary>
        public abstract class identifier50
        {
            public abstract void Run();
        }

        /// <summary>
        /// A callback with the value it is called with; a null callback is skipped.
        /// </summary>
        public class identifier51<T> : identifier50
        {
            public Callback<T> Callback;
            public T Value;

            public override void Run()
            {
                if (Callback != null)
                    Callback(Value);
            }
        }

        /// <summary>
        /// Queues the item; with wake, the dispatcher is signalled too.
        /// </summary>
        public static void Enqueue(identifier50 item, bool wake)
        {
            lock (queue)
            {
                queue.Enqueue(item);
                if (wake)
                    Monitor.Pulse(queue);
            }
        }

        private static void dispatch()
        {
            while (true)
            {
                identifier50 item;
                lock (queue)
                {
                    while (queue.Count == 0)
                        Monitor.Wait(queue);
                    item = queue.Dequeue();
                }
                // A failing callback is reported, as the engine reports it, and the next one still runs.
                try
                {
                    item.Run();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                }
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using Xunit;

namespace AmazonCheck.Tests
{
    /// <summary>Runs requests through AmazonSearchManager.Instance with results delivered to the test thread.</summary>
    static class ServiceRequests
    {
        /// <summary>
        /// Starts requests with the test thread standing for the program's UI thread (AmazonSearchManager's
        /// SynchronizingObject, as TaskForm sets it), runs the callbacks sent to it until the manager has ended
        /// every request of the keys, and returns the end messages of their requests.
        /// </summary>
        public static List<string> Run(Action start, params object[] keys)
        {
            AmazonSearchManager manager = AmazonSearchManager.Instance;
            SynchronizationContext synchronizingObject = manager.SynchronizingObject;
            TestThreadContext context = new TestThreadContext();
            List<string> messages = new List<string>();
            bool ended = false;
            EndRequestHandler endRequest = (sender, e) =>
            {
                if (Array.IndexOf(keys, e.Key) >= 0)
                {
                    messages.Add(e.Return as string);
                    ended = true;
                }
            };
            // The last request has ended once it is neither queued nor the manager's current one any more (until
            // then RemoteCartManager.Sync, for one, starts no request of its key).
            Func<bool> done = () => ended && !keys.Any(manager.ContainsRequest);
            manager.SynchronizingObject = context;
            manager.EndRequest += endRequest;
            try
            {
                start();
                Assert.True(context.RunUntil(done, TimeSpan.FromSeconds(60)), "the requests did not end");
            }
            finally
            {
                manager.EndRequest -= endRequest;
                manager.SynchronizingObject = synchronizingObject;
            }
            return messages;
        }

        /// <summary>
        /// A synchronization context whose Send runs the callback on the thread that made it, while that thread is in
        /// RunUntil (Mono's WindowsFormsSynchronizationContext sends to the first thread that made a control, which
        /// other tests may have ended). Once RunUntil has returned, Send fails as on a closed window.
        /// </summary>
        sealed class TestThreadContext : SynchronizationContext
        {
            readonly Thread _owner = Thread.CurrentThread;
            readonly Queue<Action> _callbacks = new Queue<Action>();
            bool _closed;

            public override void Send(SendOrPostCallback d, object state)
            {
                if (Thread.CurrentThread == _owner)
                {
                    d(state);
                    return;
                }
                Exception error = null;
                using (ManualResetEvent ran = new ManualResetEvent(false))
                {
                    lock (_callbacks)
                    {
                        if (_closed)
                        {
                            throw new InvalidOperationException("the test thread runs no more callbacks");
                        }
                        _callbacks.Enqueue(() =>
                        {
                            try
                            {
                                d(state);
                            }
                            catch (Exception e)
                            {
                                error = e;
                            }
                            finally
                            {
                                ran.Set();
                            }
                        });
                        Monitor.PulseAll(_callbacks);
                    }
                    ran.WaitOne();
                }
                if (error != null)
                {
                    ExceptionDispatchInfo.Capture(error).Throw();
                }
            }

            public bool RunUntil(Func<bool> done, TimeSpan timeout)
            {
                DateTime limit = DateTime.Now + timeout;
                while (!done() && DateTime.Now < limit)
                {
                    Action callback = null;
                    lock (_callbacks)
                    {
                        if (_callbacks.Count == 0)
                        {
                            Monitor.Wait(_callbacks, 50);
                        }
                        else
                        {
                            callback = _callbacks.Dequeue();
                        }
                    }
                    if (callback != null)
                    {
                        callback();
                    }
                }
                lock (_callbacks)
                {
                    _closed = true;
                }
                while (_callbacks.Count > 0)
                {
                    _callbacks.Dequeue()();
                }
                return done();
            }
        }
    }
}

/*
 * Runs queued background requests one at a time, highest priority first, and reports their life
 * cycle through events. EnqueueRequest wraps a delegate in a ThreadStart that, when it finishes,
 * starts the next request itself, so the chain continues without a dedicated worker. A new request
 * starts at once only when nothing is running. _currentThread is the running request, or null once
 * the chain has run dry. Events go through InvokeDelegate, and the list and _currentThread are
 * guarded by locking this instance.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Collections;

namespace AmazonCheck
{
    public class RequestQueue : IDisposable
    {
        /// <summary>
        /// When set, every event is marshalled to this context with Send, so a background request
        /// waits for each handler to finish.
        /// </summary>
        SynchronizationContext _synchronizationContext = null;
        public SynchronizationContext SynchronizingObject
        {
            get
            {
                return _synchronizationContext;
            }
            set
            {
                _synchronizationContext = value;
            }
        }

        /// <summary>
        /// Kept in ascending priority order; the next request is taken from the end, so the highest
        /// priority runs first.
        /// </summary>
        List<RequestThread> _requestThreadQueue = new List<RequestThread>();
        RequestThread _currentThread = null;
        public event RequestHandler AddRequest;
        public event RequestHandler RemoveRequest;
        public event RequestHandler BeginRequest;
        public event EndRequestHandler EndRequest;
        public event AllEndRequestHandler AllEndRequest;
        public event RequestExceptionHandler RequestException;

        public RequestQueue()
        {
        }
        /// <summary>
        /// Cancels only queued requests marked cancellable and flags the running one; it does not
        /// wait for the running one, and non-cancellable requests stay queued.
        /// </summary>
        public void Dispose()
        {
            CancelRequest();
        }
        #region プライベート関数
        /// <summary>
        /// Pops from the end of the list and discards dummy entries, those built without a
        /// callback; returns null once the list is empty.
        /// </summary>
        RequestThread GetNextRequest()
        {
            RequestThread re = null;
            lock (this)
            {
                do
                {
                    if (_requestThreadQueue.Count == 0)
                    {
                        return null;
                    }
                    int index = _requestThreadQueue.Count - 1;
                    re = _requestThreadQueue[index];
                    _requestThreadQueue.RemoveAt(index);
                }while(re.IsDummy);
                return re;
            }
        }

        protected void InvokeDelegate(Delegate callBack, Object[] args, bool isClone)
        {
            if (callBack != null)
            {
                if (isClone)
                {
                    lock (this)
                    {
                        callBack = (Delegate)callBack.Clone();
                    }
                }
                // Without a context, handlers run on whichever thread raised the event, usually
                // the request's own background thread.
                if (_synchronizationContext != null)
                {
                    try
                    {
                        // Send blocks until the handler returns; an InvalidOperationException
                        // raised by Send is ignored and that event is not delivered.
                        _synchronizationContext.Send(o =>
                            {
                                callBack.DynamicInvoke(args);
                            }, null);
                    }
                    catch (System.InvalidOperationException)
                    {
                    }
                }
                else
                {
                    callBack.DynamicInvoke(args);
                }
            }
        }
        #endregion
        #region パブリックメソッド
        /// <summary>
        /// リクエストの処理が実行中かどうか
        /// </summary>
        public bool IsAlive
        {
            get
            {
                // Copied to a local so that a concurrent change of the field cannot make the null
                // check and the IsAlive call see different requests.
                RequestThread currentThread = _currentThread;
                return (currentThread != null && currentThread.IsAlive);
            }
        }
        /// <summary>
        /// リクエストの処理が終了するまで待つ
        /// </summary>
        /// <param name="time"></param>
        public bool Join(int time)
        {
            RequestThread currentThread = _currentThread;
            if (currentThread != null && currentThread.IsAlive)
            {
                // Waits up to time milliseconds and returns false on timeout; it waits only for
                // the request running now, not for those that follow it.
                return currentThread.Join(time);
            }
            return true;
        }
        /// <summary>
        /// リクエストの処理が存在するか
        /// </summary>
        public bool IsSearch
        {
            get
            {
                lock (this)
                {
                    // Stays non-null from the first start until a finishing request finds the list
                    // empty, so it also covers the hand-off between one request and the next.
                    return _currentThread != null;
                }
            }
        }
        /// <summary>
        /// リクエストキューの個数
        /// 現在処理しているものを除く
        /// </summary>
        public int RequestCount
        {
            get
            {
                lock (this)
                {
                    return _requestThreadQueue.Count;
                }
            }
        }
        /// <summary>
        /// リクエストの検索を全て取消しする
        /// </summary>
        public void CancelRequest()
        {
            CancelRequest(null);
        }
        /// <summary>
        /// リクエストの検索を取消しする
        /// </summary>
        /// <param name="key"></param>
        public void CancelRequest(Object key)
        {
            List<Object> keyList = new List<Object>();
            lock (this)
            {
                // Removes only queued requests that are marked cancellable and, when a key is
                // given, match it. Keys are compared as objects by reference, so equal strings
                // held in different instances do not match.
                _requestThreadQueue.RemoveAll(v =>
                {
                    if (!v.CanCancel)
                    {
                        return false;
                    }
                    if (key != null && v.Key != key)
                    {
                        return false;
                    }
                    keyList.Add
                    (v.Key);
                    return true;
                }
                );
                // The running request is not stopped; it is only flagged with NextCancel, which
                // IsCurrentRequestNextCancel reports, and this ignores its CanCancel setting.
                if (_currentThread != null && _currentThread.IsAlive)
                {
                    if (key == null || key == _currentThread.Key)
                    {
                        _currentThread.NextCancel = true;
                    }
                }
            }
            // Events for removed keys are raised after the lock is released, one per removed
            // request.
            if (RemoveRequest != null)
            {
                foreach (Object o in keyList)
                {
                    InvokeDelegate(RemoveRequest, new Object[] { this, new RequestQueueEventArgs(o) }, true);
                }
            }
        }
        /// <summary>
        /// 次のリクエストはキャンセルされるか
        /// </summary>
        /// <returns></returns>
        public bool IsCurrentRequestNextCancel()
        {
            RequestThread currentThread = _currentThread;
            return (currentThread != null && currentThread.IsAlive && currentThread.NextCancel);
        }
        /// <summary>
        /// リクエストキューにリクエストがあるかどうか
        /// もしくは現在処理しているかどうか
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool ContainsRequest(Object key)
        {
            RequestThread currentThread = _currentThread;
            // The running request is checked without the lock; the queue check that follows takes
            // it.
            if (currentThread != null && currentThread.Key == key)
            {
                return true;
            }
            return ContainsRequestQueue(key);
        }
        /// <summary>
        /// リクエストキューにリクエストがあるかどうか
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool ContainsRequestQueue(Object key)
        {
            lock (this)
            {
                Int32 index = _requestThreadQueue.FindIndex(v => v.Key == key);
                return (index >= 0);
            }
        }
        /// <summary>
        /// リクエストを実行する
        /// </summary>
        /// <param name="threadDelegate"></param>
        /// <param name="args"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool EnqueueRequest(Delegate threadDelegate, Object[] args, Object key, bool canCancel, int priority)
        {
            return EnqueueRequest(threadDelegate, args, key, null, canCancel, priority);
        }
        /// <summary>
        /// リクエストを実行する
        /// </summary>
        /// <param name="threadDelegate"></param>
        /// <param name="args"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool EnqueueRequest(Delegate threadDelegate, Object[] args, Object key, object data, bool canCancel, int priority)
        {
            // Body run for this request once started: begin event, the delegate, the end event,
            // then hand-off to the next request.
            ThreadStart s = new ThreadStart(delegate()
                {
                    System.Threading.Thread.CurrentThread.IsBackground = true;
                    Object result = null;
                    try
                    {
                        //継承クラスに処理実行のイベントを送信
                        InvokeDelegate(BeginRequest, new Object[] { this, new RequestQueueEventArgs(key) }, true);
                        //リクエスト処理
                        result = threadDelegate.DynamicInvoke(args);
                    }
                    catch (Exception e)
                    {
                        // A throwing request still raises EndRequest with a null result and still
                        // starts the next request, so the chain goes on after a failure.
                        InvokeDelegate(RequestException, new Object[] { e, key }, true);
                    }

                    InvokeDelegate(EndRequest, new Object[] { this, new RequestQueueEndEventArgs(result, key) }, true);

                    RequestThread nextRequest = null;
                    lock (this)
                    {
                        // Choosing and starting the next request under the lock keeps
                        // EnqueueRequest from starting a second one at the same time; if none is
                        // left, _currentThread becomes null.
                        nextRequest = GetNextRequest();
                        _currentThread = nextRequest;
                        if (nextRequest != null)
                        {
                            _currentThread.Start();
                        }
                    }
                    if (RemoveRequest != null)
                    {
                        // RemoveRequest for this key is raised after the next request has started,
                        // and AllEndRequest follows only when nothing was left to start.
                        InvokeDelegate(RemoveRequest, new Object[] { this, new RequestQueueEventArgs(key) }, true);
                    }
                    if (nextRequest == null)
                    {
                        InvokeDelegate(AllEndRequest, new Object[] { this }, true);
                    }
                });
            lock (this)
            {
                // A key already waiting in the list makes the call return false without queuing; a
                // request with the same key that is already running does not block it.
                for (Int32 i = 0; i != _requestThreadQueue.Count; i++)
                {
                    if (_requestThreadQueue[i].Key == key)
                    {
                        return false;
                    }
                }
                Int32 index = 0;
                RequestThread newRequest = new RequestThread(s, key, data, canCancel, priority);
                // Priority 0 goes straight to index 0, the position taken last. Other priorities
                // are placed by binary search. PrimaryComparer never reports equality, so the
                // insertion point always lands before existing entries of equal priority. Example:
                // [A p1, B p2] plus C p2 gives [A, C, B], so B runs before C, and C before A.
                if (priority != 0)
                {
                    //返ってくるindexはリストにあればそのindex
                    //範囲外なら負のビット数値を返す
                    index = _requestThreadQueue.BinarySearch(newRequest, new PrimaryComparer());
                    if (index < 0)
                    {
                        //キューに居ない
                        index = ~index;
                    }
                }
                _requestThreadQueue.Insert(index, newRequest);
                // When nothing is running, the top of the list is started at once, which may be an
                // earlier request rather than the one just added.
                if (_currentThread == null || !_currentThread.IsAlive)
                {//そもそもスレッドが無い場合は最初に処理するキューを捜す
                    RequestThread nextRequest = GetNextRequest();
                    _currentThread = nextRequest;
                    if (nextRequest != null)
                    {
                        _currentThread.Start();
                    }
                }
            }
            // Raised outside the lock and after the request may already have started, so a handler
            // can see BeginRequest for this key before AddRequest.
            if (AddRequest != null)
            {
                InvokeDelegate(AddRequest, new Object[] { this, new RequestQueueEventArgs(key) }, true);
            }
            return true;
        }
        #endregion
        #region 内部クラス
        /// <summary>
        /// One queued or running request: its key, optional data, priority and cancel rules, plus
        /// the async result once started.
        /// </summary>
        public class RequestThread
        {
            public Object Key = null, Data = null;
            public bool NextCancel = false;

            public int Priority = 0;
            public bool CanCancel = true;

            ThreadStart _callBack = null;
            IAsyncResult _result = null;
            /// <summary>
            /// Built without a callback, so it is a dummy: Start ignores it and GetNextRequest
            /// discards it.
            /// </summary>
            public RequestThread(Object key)
            {
                Key = key;
            }
            public RequestThread(ThreadStart threadStart, Object key, bool canCancel, int priority)
            {
                _callBack = threadStart;
                Key = key;
                CanCancel = canCancel;
                Priority = priority;
            }
            public RequestThread(ThreadStart threadStart, Object key ,object data, bool canCancel, int priority)
            {
                _callBack = threadStart;
                Key = key;
                Data = data;
                CanCancel = canCancel;
                Priority = priority;
            }
            public bool IsDummy
            {
                get
                {
                    return (_callBack == null);
                }
            }

            /// <summary>
            /// True only between Start and completion of the callback; a request not yet started,
            /// or a dummy, reports false.
            /// </summary>
            public bool IsAlive
            {
                get
                {
                    if (IsDummy)
                    {
                        return false;
                    }
                    if (_result == null)
                    {
                        return false;
                    }
                    return !_result.IsCompleted;
                }
            }
            /// <summary>
            /// Starts at most once; later calls and dummies do nothing. The callback runs
            /// asynchronously through the delegate's BeginInvoke, and the result is kept for
            /// IsAlive and Join.
            /// </summary>
            public void Start()
            {
                if (IsDummy)
                {
                    return;
                }
                if (_result != null)
                {
                    return;
                }
                _result = _callBack.BeginInvoke(null, null);
            }
            public bool Join(int time)
            {
                if (!IsAlive)
                {
                    return true;
                }
                if(_result==null){
                    return true;
                }
                return _result.AsyncWaitHandle.WaitOne(time, false);
            }
        }
        public class PrimaryComparer : IComparer<RequestThread>
        {
            #region IComparer<RequestThread>

            /// <summary>
            /// Ascending by Priority; equal priorities return 1 rather than 0, which makes
            /// BinarySearch place a new request before queued ones of the same priority.
            /// </summary>
            public int Compare(RequestThread x, RequestThread y)
            {
                if (x.Priority > y.Priority)
                {
                    return 1;
                }
                if (x.Priority < y.Priority)
                {
                    return -1;
                }
                return 1;
            }

            #endregion
        }
        #endregion
    }
    public delegate void RequestHandler(object sender, RequestQueueEventArgs e);
    public delegate void EndRequestHandler(object sender, RequestQueueEndEventArgs e);
    public delegate void AllEndRequestHandler(object sender);
    public delegate void RequestExceptionHandler(Exception error, object key);

    public class RequestQueueEventArgs : EventArgs
    {
        public Object Key;
        public RequestQueueEventArgs(Object key)
            : base()
        {
            this.Key = key;
        }
    }
    public class RequestQueueEndEventArgs : RequestQueueEventArgs
    {
        /// <summary>
        /// The value returned by the request delegate, or null when it threw.
        /// </summary>
        public Object Return;
        public RequestQueueEndEventArgs(Object re, Object key)
            : base(key)
        {
            this.Return = re;
            this.Key = key;
        }
    }
}

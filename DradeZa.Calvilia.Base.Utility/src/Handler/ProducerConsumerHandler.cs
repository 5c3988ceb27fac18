using System;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;
using System.Threading;

namespace DradeZa.Calvilia.Base.Utility.Handler
{
    // Generic class that will start a worker thread and register it to consume any item of type T that is being enqueued
    [ExcludeFromCodeCoverage]
    [GeneratedCode("Utility", "1.0")]
    internal class ProducerConsumerHandler<T> : IDisposable
    {
        private readonly ConcurrentQueue<T> _queue;
        private readonly AutoResetEvent _queueWaitHandle;
        private readonly Action<T> _consumerAction;
        private readonly Action _initializationAction;
        private readonly Action _keepAliveAction;
        private readonly Action _finalizationAction;
        private readonly Thread _workerThread;

        // Flag allowing the worker thread to finish gracefully
        private volatile bool _shouldStop;

        // Flag to signal to not process the items remaining in the queue before to stop gracefully
        private volatile bool _immediateStop;

        private bool _disposed;

        public ProducerConsumerHandler(Action<T> consumerAction, Action initializationAction = null, Action finalizationAction = null, Action keepAliveAction = null)
        {
            _consumerAction = consumerAction ?? throw new ArgumentNullException("consumerAction");
            _initializationAction = initializationAction;
            _finalizationAction = finalizationAction;
            _keepAliveAction = keepAliveAction;
            _queue = new ConcurrentQueue<T>();
            _queueWaitHandle = new AutoResetEvent(false);

            _workerThread = new Thread(ConsumeItems)
            {
                IsBackground = true
            };
            _workerThread.Start();
        }

        public void RequestStop(bool immediate = true)
        {
            _immediateStop = immediate;
            _shouldStop = true;
        }

        public void RequestStopAndJoin(bool immediate = true)
        {
            RequestStop(immediate);
            _workerThread.Join();
        }

        public void Enqueue(T item)
        {
            _queue.Enqueue(item);
            _queueWaitHandle.Set();
        }

        private void ConsumeItems()
        {
            _initializationAction?.Invoke();

            while (true)
            {
                if (_queue.TryDequeue(out var item) && !_immediateStop)
                {
                    _consumerAction.Invoke(item);
                }
                else
                {
                    if (_shouldStop)
                        break;

                    _keepAliveAction?.Invoke();

                    _queueWaitHandle.WaitOne(200);
                }
            }

            _finalizationAction?.Invoke();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            if (disposing)
            {
                RequestStopAndJoin();
                _queueWaitHandle?.Dispose();
            }

            _disposed = true;
        }
    }
}

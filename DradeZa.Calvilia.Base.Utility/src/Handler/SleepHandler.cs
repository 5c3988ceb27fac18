using System;
using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;
using System.Threading;

// Use a Manualresetevent to cancel a sleep and leave our sleeping thread go back to work
namespace DradeZa.Calvilia.Base.Utility.Handler
{
    [ExcludeFromCodeCoverage]
    [GeneratedCode("Utility", "1.0")]
    internal class SleepHandler : IDisposable
    {
        private const int NOT_CANCELED = 0;
        private const int CANCELED = 1;

        private int _canceled;

        private ManualResetEvent _manualResetEvent = new ManualResetEvent(false);

        // flag to prevent a double Reset and/or Cancel call
        private bool _sleeping;

        // begin a sleep, returns true if the timeout elapsed; passing false keeps a previous cancel in effect, so the sleep returns at once
        public bool Sleep(int millisecondsTimeout, bool reset = true)
        {
            if (_sleeping)
            {
                throw new InvalidOperationException("Can't start a new Sleep, because SleepHandler is already sleeping");
            }

            if (reset)
            {
                Reset();
            }

            _sleeping = true;
            bool timedOut = !_manualResetEvent.WaitOne(millisecondsTimeout);
            _sleeping = false;

            return timedOut;
        }

        // reset the sleep
        public void Reset()
        {
            if (!_sleeping)
            {
                if (HasBeenCanceled)
                {
                    _manualResetEvent = new ManualResetEvent(false);
                    _canceled = NOT_CANCELED;
                }
            }
            else
            {
                throw new InvalidOperationException("Can't Reset a SleepHandler that is already sleeping");
            }
        }

        // cancel the sleep, in a multi-threaded env, only the first successful call takes effect
        public void Cancel()
        {
            if (Interlocked.Exchange(ref _canceled, CANCELED) == NOT_CANCELED)
            {
                _manualResetEvent.Set();
                _sleeping = false;
            }
        }

        public bool HasBeenCanceled => _canceled == CANCELED;

        public bool IsSleeping => _sleeping;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                _manualResetEvent?.Dispose();
            }
        }
    }
}

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    using System;
    using System.Diagnostics;
    using System.Threading;

    /// <summary>
    /// Periodic timer on its own background thread, timed with a Stopwatch rather than the coarse
    /// system timer. Ticks are scheduled from the start time, so a late tick does not shift the
    /// ones after it; Elapsed reports how late (in ms) each tick fired.
    /// </summary>
    internal sealed class HighResolutionTimer
    {
        private readonly double _intervalMilliseconds;
        private readonly object _lock = new object();
        private Thread _thread;
        private volatile bool _isRunning;

        public event EventHandler<HighResolutionTimerElapsedEventArgs> Elapsed;

        public HighResolutionTimer(double intervalMilliseconds)
        {
            if (intervalMilliseconds <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(intervalMilliseconds), "The interval must be positive.");
            }

            _intervalMilliseconds = intervalMilliseconds;
        }

        public bool IsRunning => _isRunning;

        public void Start()
        {
            lock (_lock)
            {
                if (_isRunning)
                {
                    return;
                }

                _isRunning = true;
                _thread = new Thread(Run) { IsBackground = true, Name = nameof(HighResolutionTimer), Priority = ThreadPriority.AboveNormal };
                _thread.Start();
            }
        }

        /// <summary>
        /// Stops the ticks; with joinThread the call waits until a tick in progress has finished
        /// (unless it is called from that tick).
        /// </summary>
        public void Stop(bool joinThread = true)
        {
            Thread thread;
            lock (_lock)
            {
                _isRunning = false;
                thread = _thread;
                _thread = null;
            }

            if (joinThread && thread != null && thread != Thread.CurrentThread)
            {
                thread.Join();
            }
        }

        private void Run()
        {
            var stopwatch = Stopwatch.StartNew();
            double nextTick = _intervalMilliseconds;

            while (_isRunning)
            {
                double remaining = nextTick - stopwatch.Elapsed.TotalMilliseconds;
                if (remaining > 1)
                {
                    // Sleep most of the wait, then yield for the last millisecond.
                    Thread.Sleep(remaining > 16 ? (int)(remaining - 1) : 1);
                    continue;
                }

                if (remaining > 0)
                {
                    Thread.Yield();
                    continue;
                }

                if (!_isRunning)
                {
                    break;
                }

                double delay = stopwatch.Elapsed.TotalMilliseconds - nextTick;
                Elapsed?.Invoke(this, new HighResolutionTimerElapsedEventArgs(delay));

                nextTick += _intervalMilliseconds;
                // After a long stall the missed ticks are skipped rather than fired in a burst.
                double now = stopwatch.Elapsed.TotalMilliseconds;
                if (nextTick < now)
                {
                    nextTick = now + _intervalMilliseconds;
                }
            }
        }
    }
}

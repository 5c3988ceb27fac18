/*
 * Sends an application heartbeat through the injected IHeartbeat every five seconds while the
 * service is started. Start creates the timer on first use and arms it to repeat. Stop halts it,
 * and _isStarted stops repeated Start or Stop calls from acting twice. Each tick awaits the
 * heartbeat and swallows any exception, so the next tick tries again. Dispose releases the timer
 * only once.
 */
using System;
using System.Timers;
using DradeZa.Calvilia.Distributed.Monitoring.Interface;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.ClientLib.Monitoring
{
    internal class HeartbeatService : IDisposable
    {
        private readonly IHeartbeat      _heartbeat;
        private          bool            _isStarted;
        private          Timer           _heartbeatTimer;

        public bool Disposed { get; private set; }

        public HeartbeatService(IHeartbeat heartbeat) => _heartbeat = heartbeat;

        public void Start()
        {
            if (!_isStarted)
            {
                EnableHeartbeatTimer();
                _isStarted = true;
            }
        }

        public void Stop()
        {
            if (_isStarted)
            {
                _heartbeatTimer.Stop();
                _isStarted = false;
            }
        }

        private void EnableHeartbeatTimer()
        {
            if (_heartbeatTimer == null)
            {
                _heartbeatTimer = new Timer();
            }

            // Removing the handler before adding it keeps it attached only once, because a Start
            // after a Stop runs this method again on the same timer.
            _heartbeatTimer.Elapsed -= HeartbeatTimerOnElapsed;
            // The timer is disabled while it is reconfigured, and enabling it at the end starts
            // the 5000 ms countdown from that moment.
            _heartbeatTimer.Enabled  = false;
            _heartbeatTimer.Interval = TimeSpan.FromSeconds(5).TotalMilliseconds;
            _heartbeatTimer.AutoReset = true;
            _heartbeatTimer.Elapsed += HeartbeatTimerOnElapsed;
            _heartbeatTimer.Enabled  = true;
        }

        private async void HeartbeatTimerOnElapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                await _heartbeat.AssertApplicationHeartbeatAsync().ConfigureAwait(false);
            }
            catch (System.Exception)
            {
                // A failed heartbeat is retried on the next tick.
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool freeManaged)
        {
            if (Disposed)
            {
                return;
            }

            Disposed = true;

            if (freeManaged)
            {
                _heartbeatTimer?.Dispose();
            }
        }
    }
}

/*
 * Sends an application heartbeat through the metrics logger on each tick of a one-second repeating
 * timer. The timer starts on Start, pauses on Stop and is disposed on Dispose.
 */
using DradeZa.Calvilia.Distributed.Monitoring.Interface.Instrumenting;
using System;
using System.Timers;

namespace DradeZa.Calvilia.Distributed.Monitoring.Instrumenting
{
	public class ApplicationHeartbeatService : IApplicationHeartbeatService
	{
		private bool _isStarted;
		private IMetricsLogger _metricsLogger;
		private System.Timers.Timer _heartbeatTimer;
		private int _timerIntervalInSeconds;

		public bool Disposed { get; private set; }

		public ApplicationHeartbeatService(IMetricsLogger metricsLogger)
		{
			_metricsLogger = metricsLogger;
			// One second, turned into milliseconds when the timer is set up.
			_timerIntervalInSeconds = 1;
		}

		public void Start()
		{
			if (_isStarted) return;

			EnableHeartbeatTimer();

			_isStarted = true;
		}

		public void Stop()
		{
			if (!_isStarted) return;

			// The timer is stopped but kept, so a later Start reuses it.
			_heartbeatTimer.Stop();

			_isStarted = false;
		}

		private void EnableHeartbeatTimer()
		{
			if (_heartbeatTimer == null)
			{
				_heartbeatTimer = new System.Timers.Timer();
			}
			// Removing the handler first means a Start after a Stop does not attach it twice,
			// which would send two heartbeats per tick.
			_heartbeatTimer.Elapsed -= HeartbeatTimerOnElapsed;
			_heartbeatTimer.Enabled = false;
			_heartbeatTimer.Interval = TimeSpan.FromSeconds(_timerIntervalInSeconds).TotalMilliseconds;
			_heartbeatTimer.AutoReset = true;
			_heartbeatTimer.Elapsed += HeartbeatTimerOnElapsed;
			_heartbeatTimer.Enabled = true;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		protected virtual void Dispose(bool freeManaged)
		{
			if (Disposed) return;
			Disposed = true;

			if (freeManaged)
			{
				_heartbeatTimer?.Dispose();
			}
		}


		/// <summary>
		/// The handler is async void, so a caught exception is simply dropped instead of escaping
		/// onto the thread pool.
		/// </summary>
		private async void HeartbeatTimerOnElapsed(object sender, ElapsedEventArgs e)
		{
			try
			{
				await _metricsLogger.AssertApplicationHeartbeatAsync().ConfigureAwait(false);
			}
			catch (System.Exception)
			{
				// A failed heartbeat is retried on the next tick.
			}
		}
	}
}

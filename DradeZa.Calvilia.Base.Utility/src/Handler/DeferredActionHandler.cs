using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Timers;

namespace DradeZa.Calvilia.Base.Utility.Handler {
	[ExcludeFromCodeCoverage]
	[GeneratedCode("Utility", "1.0")]
	internal class DeferredActionHandler : IDisposable {
		private static readonly TimeSpan _defaultDefaultDeferringDelay = TimeSpan.FromMilliseconds(100);

		private readonly object _lockingObject;
		private Timer _timer;
		private bool _timerIsRunning;
		private DateTime? _executionDeadline;


		/// <summary>
		/// Gets the action that will be flushed according to the defined rules provided by derived implementation.
		/// </summary>
		public Action Action { get; }


		/// <summary>
		/// Gets a value indicating whether DeferredActionPending.
		/// </summary>
		public bool DeferredActionPending { get; private set; }


		/// <summary>
		/// Gets a value indicating whether DefaultDeferringDelay.
		/// </summary>
		public TimeSpan? DefaultDeferringDelay { get; }


		/// <summary>
		/// Gets a value indicating whether MaxDeferringDelay.
		/// </summary>
		public TimeSpan? MaxDeferringDelay { get; }


		/// <summary>
		/// Initializes a new instance of the <see cref="DeferredActionHandler" /> class.
		/// </summary>
		/// <param name="action">The action.</param>
		/// <param name="lockObject">The lock object.</param>
		/// <param name="defaultDeferringDelay">The default deferring delay.</param>
		/// <param name="maxDeferringDelay">The maximum deferring delay.</param>
		/// <exception cref="System.ArgumentNullException">action</exception>
		public DeferredActionHandler(Action action, object lockObject, TimeSpan? defaultDeferringDelay, TimeSpan? maxDeferringDelay) {
			if(defaultDeferringDelay.HasValue) {
				Guard.ArgumentNotNegativeValue(defaultDeferringDelay.Value, "defaultDeferringDelay");
			}

			if(maxDeferringDelay.HasValue) {
				Guard.ArgumentNotNegativeValue(maxDeferringDelay.Value, "maxDeferringDelay");
			}

			Action = action;
			DefaultDeferringDelay = defaultDeferringDelay;
			MaxDeferringDelay = maxDeferringDelay;

			_lockingObject = lockObject;
			_timer = new Timer {AutoReset = false};
			_timer.Elapsed += TimerOnElapsed;
			DeferredActionPending = false;
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="DeferredActionHandler"/> class.
		/// </summary>
		/// <param name="action">The action.</param>
		/// <param name="defaultDeferringDelay">The default deferring delay.</param>
		/// <param name="maxDeferringDelay">The maximum deferring delay.</param>
		/// <exception cref="System.ArgumentNullException">action</exception>
		public DeferredActionHandler(Action action, TimeSpan? defaultDeferringDelay, TimeSpan? maxDeferringDelay) : this(action, new object(), defaultDeferringDelay, maxDeferringDelay) {
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="DeferredActionHandler"/> class.
		/// </summary>
		/// <param name="action">The action.</param>
		/// <param name="defaultDeferringDelay">The default deferring delay.</param>
		/// <exception cref="System.ArgumentNullException">action</exception>
		public DeferredActionHandler(Action action, TimeSpan? defaultDeferringDelay) : this(action, defaultDeferringDelay, null) {
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="DeferredActionHandler"/> class.
		/// </summary>
		/// <param name="action">The action.</param>
		/// <exception cref="System.ArgumentNullException">action</exception>
		public DeferredActionHandler(Action action) : this(action, _defaultDefaultDeferringDelay) {
		}


		#region IDisposable implementation

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}


		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		/// <param name="isDisposing">If <c>true</c> then managed resources should also be disposed (e.g. when called from <see cref="Dispose()"/>), otherwise managed resources will not be touched (e.g. when calling from Garbage collector).</param>
		protected virtual void Dispose(bool isDisposing) {
			if(isDisposing) {
				lock(_lockingObject) {
					if(_timer != null) {
						_timer.Dispose();
						_timer = null;
					}
				}
			}
		}


		#endregion

		#region Methods

		/// <summary>
		/// Cancels any scheduled execution resulting from a prior call to <see cref="Defer()"/>
		/// </summary>
		/// <returns><c>True</c> if an in-flight execution was running, otherwise <c>false</c>.</returns>
		public bool Cancel() {
			lock(_lockingObject) {
				var inflightExecFound = false;

				if(_timerIsRunning) {
					_timer.Stop();
					inflightExecFound = true;
				}

				_timerIsRunning = false;
				_executionDeadline = null;

				if(DeferredActionPending) {
					DeferredActionPending = false;
					inflightExecFound = true;
				}

				return inflightExecFound;
			}
		}


		/// <summary>
		/// Performs the same as calling <see cref="Defer()"/>, but uses the specified delay which overrides the property <see cref="DefaultDeferringDelay"/> which was set via constructor.
		/// </summary>
		/// <param name="delay">The delay. If set to <c>null</c> then no timer will be used which means that the action will be deferred until it is explicitly flushed (warning, when used potential memory leak may occur if there is no mechanis</param>
		public void Defer(TimeSpan? delay) {
			DoDefer(delay);
		}


		/// <summary>
		/// Defers execution of the method <see cref="Action"/> which was passed to the constructor. This means that instead of immediately executing the command it is scheduled to run the command 'DefaultDeferringDelay' into the future, usually used when there is a sequence of calls to the <see cref="Action"/> within a short time span. This way we avoid executing the action over and over again, instead we can wait until the caller tells us it is okay to flush the action and only execute it once
		/// </summary>
		public void Defer() {
			DoDefer(DefaultDeferringDelay);
		}


		/// <summary>
		/// Flushes this instance, meaning that execution of the method <see cref="Action"/> which was passed to the constructor is executed immediately, usually used when there is a sequence of calls within a short time span which should just execute once at the end.
		/// </summary>
		public void Flush() {
			lock(_lockingObject) {
				if(_timerIsRunning || DeferredActionPending) {
					if(_timerIsRunning) {
						_timer.Stop();
						_timerIsRunning = false;
						_executionDeadline = null;
					}

					if(DeferredActionPending) {
						DeferredActionPending = false;
						Action.Invoke();
					}
				}
			}
		}

		#endregion

		#region Private Methods

		private void DoDefer(TimeSpan? delay) {
			if(!delay.HasValue && MaxDeferringDelay.HasValue) {
				throw new InvalidOperationException("Cannot indefinitely defer when max deferring delay is set");
			}

			if(delay.HasValue) {
				Guard.ArgumentNotNegativeValue(delay.Value, "delay");
			}

			lock(_lockingObject) {
				if(!_timerIsRunning && MaxDeferringDelay.HasValue) {
					//In a pretty unlikely case, chuck out the exception and ignore max delay
					try {
						_executionDeadline = DateTime.UtcNow + MaxDeferringDelay;
					} catch(OverflowException) {
						_executionDeadline = null;
					}
				}

				if(_executionDeadline.HasValue) {
					if(DateTime.UtcNow + delay > _executionDeadline) {
						delay = _executionDeadline - DateTime.UtcNow;
					}
				}

				if(delay == null) {
					DeferredActionPending = true;
					return;
				}

				if(delay.Value > TimeSpan.Zero) {
					DeferredActionPending = true;
					_timer.Interval = delay.Value.TotalMilliseconds;
					_timerIsRunning = true;
					_timer.Start();
					return;
				}

				if(_timerIsRunning) {
					_timer.Stop();
					_timerIsRunning = false;
					_executionDeadline = null;
				}

				DeferredActionPending = false;
				Action.Invoke();
			}
		}


		private void TimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs) {
			lock(_lockingObject) {
				_timerIsRunning = false;
				_executionDeadline = null;
				DeferredActionPending = false;
				Action.Invoke();
			}
		}

		#endregion
	}
}

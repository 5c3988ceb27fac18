using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Timers;

namespace DradeZa.Calvilia.Base.Utility.Handler {
	/// <summary>
	/// A class that is able to execute a provided action with a specified minimum interval. The execution action in this class accepts a secondary input parameter that will be pushed along to the provided execution action
	/// </summary>
	/// <typeparam name="TContext">Type of the context to push through to the testing action.</typeparam>
	[ExcludeFromCodeCoverage]
	[GeneratedCode("Utility", "1.0")]
	internal class ActionThrottlingHandler<TContext> : IDisposable {
		DateTime _nextAllowedExecution = DateTime.MinValue;
		private readonly object _lockObject;
		private Timer _executionTimer;
		private TContext _nextContext;
		private bool _hasContext;
		private bool _isTimerRunning;
		private bool _disposed;


		/// <summary>
		/// Gets the action to test for execution.
		/// </summary>
		public Action<TContext> Action { get; private set; }


		/// <summary>
		/// Gets the minimum interval that must at least pass between two consecutive executions of the provided action.
		/// </summary>
		public TimeSpan MinimumExecutionInterval { get; private set; }


		/// <summary>
		/// Initializes a new instance of <see cref="ActionThrottlingHandler&lt;TContext&gt;"/>.
		/// </summary>
		/// <param name="action">The action to execute when a request is allowed.</param>
		/// <param name="minimumExecutionInterval">The time that must at least pass between two consecutive executions of the provided action.</param>
		public ActionThrottlingHandler(Action<TContext> action, TimeSpan minimumExecutionInterval) : this(action, minimumExecutionInterval, new object()) {}


		/// <summary>
		/// Initializes a new instance of <see cref="ActionThrottlingHandler&lt;TContext&gt;"/>.
		/// </summary>
		/// <param name="action">The action to execute when a request is allowed.</param>
		/// <param name="minimumExecutionInterval">The time that must at least pass between two consecutive executions of the provided action.</param>
		/// <param name="lockObject">The object to use for synchronization locking.</param>
		/// <exception cref="ArgumentNullException"></exception>
		public ActionThrottlingHandler(Action<TContext> action, TimeSpan minimumExecutionInterval, object lockObject) {
			Action = action;
			MinimumExecutionInterval = minimumExecutionInterval;
			_lockObject = lockObject;
			_executionTimer = new Timer();
			_executionTimer.Elapsed += OnExecutionTimerElapsed;
			_executionTimer.AutoReset = false;
		}


		#region Methods

		/// <summary>
		/// Invokes the provided action according to the provided rules in the constructor. Invokes the action immediately if it is allowed and otherwise scheduled with a shared context
		/// </summary>
		/// <param name="context">The provided context which is forwarded to the action to be executed.</param>
		public void Invoke(TContext context) {
			lock(_lockObject) {
				var elapsedBetweenLastAndNextCall = _nextAllowedExecution - DateTime.UtcNow;
				if(_nextAllowedExecution == DateTime.MinValue || elapsedBetweenLastAndNextCall <= TimeSpan.Zero) {
					// Timer only needs to be set if times interval hasn't passed.
					DoInvoke(context);
					return;
				}

				// Delay asynchronous execution. Store required information.
				_nextContext = context;
				_hasContext = true;

				if(!_isTimerRunning) {
					// Ignore subsequent calls since the timer will take care of execution.
					// Timer dues uses milliseconds as unit for interval. Calculate interval.
					_isTimerRunning = true;
					_executionTimer.Interval = elapsedBetweenLastAndNextCall.TotalMilliseconds;
					_executionTimer.Start();
				}
			}
		}


		/// <summary>
		/// Cancels any scheduled execution resulting from a prior call to <see cref="Invoke"/>
		/// </summary>
		/// <returns><c>True</c> if an in-flight execution was running, otherwise <c>false</c>.</returns>
		public bool Cancel() {
			lock(_lockObject) {
				var inflightExecFound = false;
				// Check if there are executions scheduled by the timer.
				// A double 'Stop' call is idempotent.
				if(_isTimerRunning) {
					// Stop timer
					_executionTimer.Stop();

					// Clear stored request.
					_hasContext = false;
					_isTimerRunning = false;
					inflightExecFound = true;
				}

				return inflightExecFound;
			}
		}


		/// <summary>
		/// Actually does the invoking and updates internal state so that synchronous and asynchronous
		/// calls can be managed appropiately.
		/// </summary>
		/// <param name="context">Share context to the execution action</param>
		private void DoInvoke(TContext context) {

			Action.Invoke(context);

			// Store new last execution time
			_nextAllowedExecution = DateTime.UtcNow + MinimumExecutionInterval;
		}


		/// <summary>
		/// Callback invoked by timer when enqueued request can be handled by provided action. Executes action and updates internal state so that synchronous and asynchronous calls can be managed appropiately.
		/// </summary>
		/// <param name="sender">This method expects the <see cref="Timer"/> subscribing the event to be the sender.</param>
		/// <param name="elapsed">Contains data indicating when the timer elapsed (i.e. was triggered).</param>
		private void OnExecutionTimerElapsed(object sender, ElapsedEventArgs elapsed) {
			lock(_lockObject) {
				_isTimerRunning = false;
				if(!_hasContext) {
					return;
				}
				// Execute action
				var theContext = _nextContext;
				_hasContext = false;
				DoInvoke(theContext);
			}
		}

		#endregion

		#region Disposable pattern

		/// <summary>
		/// Disposes resources.
		/// </summary>
		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}


		/// <summary>
		/// Disposes the locked instance
		/// </summary>
		/// <param name="disposing">Indicates whether the method is called from our Dispose method or from the Garbage Collector</param>
		protected void Dispose(bool disposing) {
			lock(_lockObject) {
				if(_disposed)
					return;

				if(disposing) {
					_executionTimer?.Dispose();
					_executionTimer = null;
				}

				_disposed = true;
			}
		}

		#endregion
	}
}

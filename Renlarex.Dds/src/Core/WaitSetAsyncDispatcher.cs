#nullable enable

using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Renlarex.NativeInterface.Config;

namespace Renlarex.Dds.Core
{
    /// <summary>
    /// Lets you use DDS Conditions in an async context.
    /// </summary>
    public sealed class WaitSetAsyncDispatcher : IDisposable
    {
        /// <summary>
        ///  A token to wait for a condition.
        /// </summary>
        public struct WaitToken : IDisposable
        {
            /// <summary>
            /// The condition to wait for.
            /// </summary>
            public Condition Condition { get; set; }

            /// <summary>
            /// The condition that is triggered by the cancellation token.
            /// </summary>
            public GuardCondition? CancellationCondition { get; set; }

            /// <summary>
            /// The registration for the cancellation token.
            /// </summary>
            public CancellationTokenRegistration CancellationTokenRegistration { get; set; }

            /// <summary>
            /// Called when the task is disposed.
            /// </summary>
            public void Dispose()
            {
                CancellationTokenRegistration.Dispose();
                CancellationCondition?.Dispose();
            }
        }

        private Task? runTask;
        /// <summary>
        /// One wait set is shared by every registration and by the run loop, so attach and detach
        /// can happen while the loop dispatches.
        /// </summary>
        private readonly WaitSet waitSet = new WaitSet();
        /// <summary>
        /// Stays attached for the whole run so setting it can wake a blocked dispatch and end the
        /// loop.
        /// </summary>
        private readonly GuardCondition cancelCondition = new GuardCondition();
        /// <summary>
        /// The number of conditions that are currently attached to the wait set.
        /// </summary>
        public int ConditionCount => waitSet.Conditions.Count();

        /// <summary>
        /// Starts the task that will dispatch incoming data.
        /// </summary>
        /// <param name="token">
        /// A token to stop the dispatch loop. If all conditions are destroyed
        /// before this token is triggered, the emitted task will never
        /// complete.
        /// </param>
        public Task Run(CancellationToken token = default)
        {
            // Attach the cancel token to exit the WaitSet.
            waitSet.AttachCondition(cancelCondition);

            // Attach a callback to the cancellation token that will trigger
            // the cancel condition.
            token.Register(() =>
            {
                // Only sets the value; the loop notices it after the wait wakes up.
                cancelCondition.TriggerValue = true;
            });

            // Start the task that will dispatch the WaitSet.
            runTask = Task.Run(() =>
            {
                // The flag is checked before each dispatch, so cancellation takes effect only
                // between passes.
                while (!cancelCondition.TriggerValue)
                {
                    try
                    {
                        waitSet.DispatchNext();
                    }
                    catch (Exception e)
                    {
                        // The exception is logged and then rethrown, which faults the task
                        // returned from Run and ends dispatching.
                        Log.Error(e, "Exception in TakeAsync dispatcher");
                        throw;
                    }
                }
            });

            return runTask;
        }

        /// <summary>
        /// Lets WaitFor build an unstarted task that completes as soon as a Triggered handler
        /// starts it.
        /// </summary>
        private static void NoOp()
        {
            // Required because Task constructor throws if the action is null.
        }

        /// <summary>
        /// Register for notification once a condition is triggered.
        /// </summary>
        /// <param name="condition">
        /// The condition to wait for.
        /// </param>
        /// <param name="cancellationToken">
        /// An optional token to cancel the wait.
        /// </param>
        /// <returns>
        /// A token to pass to WaitFor.
        /// </returns>
        public WaitToken Register(Condition condition, CancellationToken cancellationToken = default)
        {
            var registration = new WaitToken {Condition = condition};

            // When a cancellation token is in use, we need to attach two
            // conditions to the wait set and, when one is triggered, detach
            // both and resume the task. But this in / out sequence is racy
            // with the case when the task is canceled so we serialize them
            // with a lock.

            // One subtlety is that the cancel callback registration we get
            // from the cancellation token is not thread safe so we need it to
            // be initialized before we return it.

            // Another subtlety is that the callbacks for triggered
            // conditions will fire while iterating through the wait set, so
            // we can't remove them while they'll fire.

            if (cancellationToken != CancellationToken.None)
            {
                // A separate guard condition per registration, so cancelling one wait does not
                // wake any other.
                registration.CancellationCondition = new GuardCondition();
                // Cancellation is routed through the waited condition's own event, so one handler
                // in WaitFor covers both completion and cancellation.
                registration.CancellationCondition.Triggered += (_) =>
                {
                    registration.Condition.TriggerEvent();
                };
                // The registration is stored before the token is returned, as the notes above
                // require.
                registration.CancellationTokenRegistration = cancellationToken.Register(() =>
                {
                    registration.CancellationCondition.TriggerValue = true;
                });
            }

            return registration;
        }

        /// <summary>
        /// Trigger continuations for previously registered tasks that have
        /// been triggered and remove them from the wait set.
        /// </summary>
        public Task WaitFor(WaitToken token)
        {
            // Checking first avoids attaching a condition whose value is already true.
            if (token.Condition.TriggerValue)
            {
                // If the condition is already triggered, we don't have to
                // attach it to the wait set.
                return Task.CompletedTask;
            }

            // If the condition is not triggered, we need to attach it to the
            // wait set. But we also need to attach a callback to the
            // condition to trigger the task. Except that there's a subtle
            // issue with cancellation tokens, see the comment in Register.

            // We reset the triggered events to make the condition current.
            token.Condition.ResetEvents();
            // The task is created unstarted; a Triggered handler starts it, and it is not
            // cancelled, so a cancelled wait still completes normally.
            var task = new Task(NoOp);

            if (token.CancellationCondition != null)
            {
                token.Condition.Triggered += (_) =>
                {
                    // The same lock guards attach below, so detach cannot slip in between the two
                    // attaches.
                    lock (token.CancellationCondition)
                    {
                        // Both conditions are detached together so neither stays in the shared
                        // wait set after the wait ends.
                        waitSet.DetachCondition(token.Condition);
                        waitSet.DetachCondition(token.CancellationCondition);
                    }

                    // Started outside the lock so continuations do not run while it is held.
                    task.Start();
                };

                lock (token.CancellationCondition)
                {
                    // The cancellation condition is attached first, so a cancel that fires right
                    // after attach still finds it in the wait set.
                    waitSet.AttachCondition(token.CancellationCondition);
                    waitSet.AttachCondition(token.Condition);
                }
            }
            else
            {
                // The handler is added before attach so a trigger that arrives right after attach
                // is not missed.
                token.Condition.Triggered += (_) =>
                {
                    waitSet.DetachCondition(token.Condition);
                    task.Start();
                };

                waitSet.AttachCondition(token.Condition);
            }

            return task;
        }

        /// <inheritdoc />
        public void Dispose()
        {
            // Stops the loop before the wait set it uses is disposed.
            cancelCondition.TriggerValue = true;
            // Blocks until the run loop exits; if Run was never called there is nothing to wait
            // for.
            runTask?.Wait();
            waitSet.Dispose();
            cancelCondition.Dispose();
        }
    }
}

using System;
using System.Threading;
using Renlarex.Dds.Core;
using Renlarex.Dds.Subscription;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber
{
	internal sealed partial class WaitSetDataListener : IDisposable
	{
		public event EventHandler DataReceived;
		public event EventHandler<BusNetworkErrorEventArgs> BusNetworkErrorDetected;

		public bool Disposed => disposed;

		/// <summary>
		/// Each reader gets its own read condition on the shared wait set; the callback raises
		/// DataReceived at most once per take, and only when at least one sample holds valid data.
		/// </summary>
		public void RegisterDataReader(AnyDataReader reader)
		{
			var readCondition = reader.CreateWaitSet(ds =>
			{
				using (var samples = ds.TakeAllAsRefs())
				{
					foreach (var sample in samples)
					{
						if (!sample.Info.ValidData)
						{
							continue;
						}

						DataReceived?.Invoke(this, EventArgs.Empty);
						break;
					}
				}
			});


			waitSet.AttachCondition(readCondition);

			waitSetConditionsLock.EnterWriteLock();
			try
			{
				readConditions.Add(readCondition);

				// Triggering the status condition wakes the wait set so it picks up the newly
				// attached condition.
				if (!statusCondition.IsTriggered)
				{
					statusCondition.IsTriggered = true;
				}
			}
			finally
			{
				waitSetConditionsLock.ExitWriteLock();
			}
		}

		/// <summary>
		/// Priority only ever rises; the timeout follows the highest priority seen. Critical means
		/// no wait, Normal 10 ms, Background 100 ms.
		/// </summary>
		public void UpdatePriorityIfHigher(PublicationPriorityKind priority)
		{
			if (priority <= maxPriority)
			{
				return;
			}

			maxPriority = priority;

			switch (priority)
			{
				case PublicationPriorityKind.Background:
					waitSetTimeout = Duration.FromMilliseconds(100);
					break;
				case PublicationPriorityKind.Critical:
					waitSetTimeout = Duration.Zero;
					break;
				case PublicationPriorityKind.Normal:
					waitSetTimeout = Duration.FromMilliseconds(10);
					break;
			}
		}

		public void Dispose()
		{
			// Raising thread priority lets the wait thread run and release the active condition
			// before the loop below waits on it.
			disposed = true;

			//en caso de fallo al crear publicaciones el thread no llega a ejecutar y causa un dead-lock
			waitSetThread.Priority = ThreadPriority.Highest;

			var nonNullActiveCondition = (activeCondition != null);

			waitSet.UnblockWait();

			// Polls every 10 ms under the read lock until the wait thread has cleared the active
			// condition.
			while (nonNullActiveCondition)
			{
				Wait.For(10);

				waitSetConditionsLock.EnterReadLock();
				try
				{
					//el hilo en este momento lanza un evento y se queda bloquado dentro del mismo, hay que comprobar si el evento ha podido realizar toda la ejecución 
					nonNullActiveCondition = (activeCondition != null);
				}
				finally
				{
					waitSetConditionsLock.ExitReadLock();
				}
			}

			waitSetThread.Stop();

			waitSet.DetachCondition(statusCondition);
			statusCondition.Dispose();

			// Conditions are detached and disposed under the write lock so RegisterDataReader
			// cannot add one during teardown.
			waitSetConditionsLock.EnterWriteLock();
			try
			{
				foreach (var readCondition in readConditions)
				{
					waitSet.DetachCondition(readCondition);
					readCondition.Dispose();
				}

				readConditions.Clear();
			}
			finally
			{
				waitSetConditionsLock.ExitWriteLock();
			}

			waitSet.Dispose();
		}
	}
}

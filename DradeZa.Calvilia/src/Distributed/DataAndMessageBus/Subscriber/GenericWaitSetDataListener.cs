/*
 * Wraps a typed DDS data reader in a wait-set listener that stores extra actions keyed by status
 * mask. Registering an action blocks until the reader exists, and each status mask keeps at most
 * one action. Dispose asks all three threads to stop, detaches the two wait-set conditions, and
 * disposes the reader-side resources and wait set only if a reader was created. It waits for the
 * threads to end last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Renlarex.Dds.Core.Status;
using Renlarex.Dds.Subscription;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber
{
	internal sealed partial class GenericWaitSetDataListener<TTransportType> : IDisposable
		where TTransportType : class, new()
	{
		public event EventHandler<BusNetworkErrorEventArgs> BusNetworkErrorDetected;

		public void RegisterAdditionalAction(StatusMask triggerStatus, Action<DataReader<TTransportType>> statusAction)
		{
			ThrowIfObjectIsDisposed();

			// Polls every 10 ms until dataReader is set. InitializeReader has to be called first,
			// possibly from another thread, or this call does not return.
			while (dataReader == null)
			{
				Wait.For(10);
			}

			// Registering again for the same mask removes the earlier action, so the mask maps to
			// the newest action instead of causing a duplicate key.
			var oldRegistration = additionalActions.FirstOrDefault(oneItem => oneItem.Key == triggerStatus);
			if (!oldRegistration.Equals(default(KeyValuePair<StatusMask, Action<DataReader<TTransportType>>>)))
			{
				additionalActions.Remove(triggerStatus);
			}

			// ReSharper disable once ImplicitlyCapturedClosure
			additionalActions.Add(triggerStatus, statusAction);
		}

		public void Dispose()
		{
			if (disposed)
			{
				return;
			}
			disposed = true;

			// The threads are only asked to stop here; they are waited on after the conditions,
			// handlers and wait set have been released.
			listenOnWhileEnableThread.StopAsync();
			statusListenerThread.StopAsync();
			clearOnlyWhileEnableThread.StopAsync();

			waitSet.DetachCondition(listenOnWhileEnableCondition);
			waitSet.DetachCondition(statusListenerCondition);

			if (dataReader != null)
			{
				dataReader.DataAvailable -= OnDataAvailable;
				listenOnWhileEnableCondition.Dispose();

				dataReader.StatusChanged -= OnReaderStatusChanged;
				statusListenerCondition.Dispose();

				canDataBeRead.Dispose();

				waitSet.Dispose();
			}

			listenOnWhileEnableThread.WaitForTerminate();
			statusListenerThread.WaitForTerminate();
			clearOnlyDataReaderWhileEnableCondition?.Dispose();
			clearOnlyWhileEnableThread.WaitForTerminate();
		}
	}
}

/*
 * Tracks remote bus participants seen through a DDS reader. Each new participant handle is
 * recorded once, and the enter notification is raised for it. Network errors are forwarded to
 * BusNetworkErrorDetected handlers until the listener is disposed.
 */
using System;
using Renlarex.Dds.Subscription;
using DradeZa.Calvilia.BaseTypes.ExceptionHandling.Model;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber
{
	internal sealed partial class ParticipantDataListener : IDisposable
	{
		public event EventHandler<BusNetworkErrorEventArgs> BusNetworkErrorDetected;

		public void OnDataAvailable(AnyDataReader reader)
		{
			var paricipants = participantParser.Read(ignoreLocalParticipant);

			var ust = DateTime.UtcNow;
			// One timestamp, ust, is shared by every participant in this batch; lastCallback comes
			// from a separate clock read.
			lastCallback = DateTime.UtcNow;

			foreach (var esParticipant in paricipants)
			{
				// Handles that are already known are skipped, so reading the same participant
				// again does not raise enter a second time.
				if (detectedParticipants.ContainsKey(esParticipant.InstanceHandle))
				{
					continue;
				}

				var esParticipantFullInfo = new BusParticipantInfo(reader.DomainParticipant.ParticipantHandle,
					esParticipant.InstanceHandle,
					esParticipant.DomainParticipant,
					esParticipant.PublicationTopics,
					esParticipant.SubscriptionTopics,
					ust);

				detectedParticipants.Add(esParticipantFullInfo.InstanceHandle, esParticipantFullInfo);
				OnParticipantEnter(esParticipantFullInfo);
			}
		}

		internal void OnBusNetworkErrorDetected(BusNetworkErrorEventArgs e)
		{
			if (disposed)
			{
				return;
			}

			// Copying the handler means the null check and the call use the same delegate. The
			// call is handed to TaskRunAndLogException.Run instead of being invoked inline.
			var handler = BusNetworkErrorDetected;
			if (handler != null)
			{
				TaskRunAndLogException.Run(() => handler(this, e));
			}
		}

		public void Dispose()
		{
			if (disposed)
			{
				return;
			}

			// Removing the handler before setting disposed stops further callbacks into
			// OnDataAvailable.
			dataReader.DataAvailable -= OnDataAvailable;

			disposed = true;
		}
	}
}

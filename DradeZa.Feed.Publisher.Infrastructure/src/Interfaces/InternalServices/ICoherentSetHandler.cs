using System;

namespace DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices
{
	/// <summary>
	/// Used to create transaction objects, similar to database transactions, to explicitely manage the coherency of a group of data changes within internal code
	/// To use this interface, there must be a coherent-set-capable (not guaranteed) topic or topicsource within 
	/// </summary>
	internal interface ICoherentSetHandler : IDisposable
	{
		/// <summary>
		/// To be called once in a while regardless of controller load, to start a so called "coherent set".
		/// After this call the things Sources send, are sent over the channels in an implementation dependant coherent way withon one frame (regardless of topic and participant)
		/// 
		/// Currently calls BeginCoherentSet on DataPublisher.syncContext (if the DataPublisher supports this).
		/// </summary>
		/// <returns>true in case the data is guaranteed to arrive in a coherent way</returns>
		bool BeginCoherentSet();
		/// <summary>
		/// To be called once in a while regardless of controller load, to end a so called "coherent set".
		/// End the effect of BeginCoherentSet.
		/// 
		/// Currently calls EndCoherentSet on DataPublisher.syncContext (if the DataPublisher supports this).
		/// </summary>
		/// <returns>true in case the data is guaranteed to arrive in a coherent way</returns>
		bool EndCoherentSet();

		/// <summary>
		/// This object synchronisation is meant to be used by the SDTP implementation for all its submitting sources  ensuring coherency on SDTP level within a so called "coherent set"
		/// </summary>
		object SyncContext { get; }


		/// <summary>
		/// Blocks all (publish) methods providing coherent data on the bus e.g. publish, update, remove and bulk operations on this publisher until the object will be disposed.
		/// <para>
		/// You can use <see cref="ICoherentSetTransaction.Commit"/> to exactly define the point of time, where this coherent set will be pushed on the TsfDataBus.
		/// </para>
		/// <para>
		/// each instance of this Transaction (no matter how often called by any threads) will only result in a commit (e.g. only affects single threaded performance).
		/// </para>
		/// </summary>
		/// <returns></returns>
		ICoherentSetTransaction BeginBlock();
	}
}

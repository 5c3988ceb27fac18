using System;

namespace DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices
{
	/// <summary>
	/// This handler contains the information about a coherent set operation.
	/// </summary>
	/// <remarks>
	/// To start a coherent set operation you have to call <see cref="ICoherentSetHandler.BeginBlock"/> on the <see cref="ICoherentSetHandler"/> of the <see cref="IExtendedServiceLocator"/> or the <see cref="IParticipant"/>
	/// This object will then contain the information about the status of the operation as well as providing a <see cref="Commit"/> to push the coherent set onto the bus.
	/// </remarks>
	internal interface ICoherentSetTransaction : IDisposable
	{
		/// <summary>
		/// Returns true in case this transaction object has started a coherent set operation.
		/// It will only do this once per thread.
		/// </summary>
		bool TransactionStarted { get; }
		/// <summary>
		/// Commits the current coherent set to the bus if this transaction object is responsible for it.
		/// Will return false if committed was already called before.
		/// </summary>
		/// <returns>Indicates whether the data will be coherent after this call</returns>
		bool Commit();
	}
}

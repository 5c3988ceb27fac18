using DradeZa.Feed.Infrastructure.Interfaces;
using System;

namespace DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices
{
	/// <summary>
	/// The Interface to a BusCleanerHandler object for the participants.
	/// </summary>
	/// <remarks>
	/// The handler object allows specifying arbitrary datahandlers to perform cleanup on, for all valid transport types present with a given participant.
	/// </remarks>
	public interface IBusCleanerHandler : IDisposable
	{
		/// <summary>
		/// Currently to be able to specify a task, you need a IParticipant or IDataHandler object.
		/// </summary>
		/// <param name="participant">the participant that will perform the cleanup</param>
		/// <param name="dataHandler">an optional data handler to use for performing cleanup tasks (e.g. a Remove-Call)</param>
		/// <param name="topicSelector">a provider for topics the cleanup shall take place</param>
		void AddTask(IParticipant participant, IDataHandler dataHandler, Func<ITopicConfiguration, bool> topicSelector);
		/// <summary>
		/// Trigger this participant's Busclean to run.
		/// </summary>
		void Clean();
	}
}

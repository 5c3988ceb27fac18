using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices
{
	/// <summary>
	/// Each handler exposed here is scoped to this manager, so messages published through one
	/// manager's handlers never mix with another manager's types. Initialize it before using any
	/// handler.
	/// </summary>
	public interface IPublisherManager : IParticipantManager, IInitializable
	{
		/// <summary>
		/// Get the IPublishHandler for sending messages to the TFSDataBus.
		/// </summary>
		/// <remarks>
		/// <see cref="IPublishHandler"/> returns all message types, which are created within the same <see cref="IPublisherManager"/>.
		/// This includes both CustomTimestampedTypes and transport channels (see also <see cref="IFilterManager"/>).
		/// </remarks>
		IPublishHandler PublishHandler { get; }
		/// <summary>
		/// gets the bulk operation handler.
		/// </summary>
		IBulkOperationHandler BulkOperationHandler { get; }
		/// <summary>
		/// Gets the time code handler.
		/// </summary>
		ITimeCodeHandler TimeCodeHandler { get; }
		/// <summary>
		/// Gets the time base handler.
		/// </summary>
		ITimeBaseHandler TimeBaseHandler { get; }
		/// <summary>
		/// Gets the failover handler.
		/// </summary>
		IFailoverHandler FailoverHandler { get; }
		/// <summary>
		/// Get the remote command publish handler to access the publish and remove methods.
		/// </summary>
		DradeZa.Feed.Infrastructure.Interfaces.ExternalServices.IRemoteCommandPublishHandler RemoteCommandPublishHandler { get; }
		/// <summary>
		/// Get the state info clean handler to perform the clean operation.
		/// </summary>
		IStateInfoCleanHandler StateInfoCleanHandler { get; }
	}
}

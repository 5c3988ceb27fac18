using System;

namespace DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices
{
	/// <summary>
	/// Provides a handler for STF times.
	/// </summary>
	public interface ITimeBaseHandler : DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices.IExternalSignalHandler
	{
		/// <summary>
		/// Gets the last recieved time as <see cref="DateTimeOffset"/>.
		/// </summary>
		DateTimeOffset LastTime { get; }

		/// <summary>
		/// Triggered when <see cref="LastTime"/> was updated.
		/// </summary>
		event EventHandler<DateTimeOffset> CurrentStfTimeChanged;
	}
}

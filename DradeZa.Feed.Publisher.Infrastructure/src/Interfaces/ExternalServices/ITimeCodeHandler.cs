using DradeZa.Feed.Timecode.Common;
using System;

namespace DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices
{
	/// <summary>
	/// Provides a handler for timecodes.
	/// </summary>
	public interface ITimeCodeHandler : DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices.IExternalSignalHandler
	{
		/// <summary>
		/// Gets the last recieved timecode.
		/// </summary>
		QuamemexTimecode LastTimecode { get; }

		/// <summary>
		/// Triggered when <see cref="LastTimecode"/> was updated.
		/// </summary>
		event EventHandler<QuamemexTimecode> TimeCodeChanged;

	}
}

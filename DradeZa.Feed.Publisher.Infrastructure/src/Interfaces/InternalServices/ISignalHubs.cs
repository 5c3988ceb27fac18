using DradeZa.Feed.Timecode.Common;

namespace DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices
{
	/// <summary>
	/// Signal hub for the time base (a tick count) taken from the bus or an injector.
	/// </summary>
	internal interface ITimeBaseSignalHub : IInternalSignalHub<long>
	{
	}

	/// <summary>
	/// Signal hub for the current time code.
	/// </summary>
	internal interface ITimeCodeSignalHub : IInternalSignalHub<QuamemexTimecode>
	{
	}
}

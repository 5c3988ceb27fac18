/*
 * Internal timecode reader that is disposable and initializable, with an extra Initialize overload
 * taking a multicast group number.
 */
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Timecode.Common;
using System;

namespace DradeZa.Feed.Publisher.Infrastructure.Interfaces.Injectors
{
	internal interface IInternalTimeCodeReader : ITimecodeReader, IDisposable, IInitializable
	{
		void Initialize(int multiCastGroup);
	}
}

using System;
using DradeZa.Feed.Infrastructure.Models;

namespace DradeZa.Feed.Infrastructure.Interfaces;

/// <summary>
/// The replies to one ping; the ping is sent when the first observer subscribes.
/// </summary>
public interface IPingResultObservable : IObservable<PingTestResult>, IDisposable
{
}

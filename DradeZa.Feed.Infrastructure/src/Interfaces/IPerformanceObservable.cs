/*
 * Minimal observable: Subscribe takes an action and returns a disposable subscription handle.
 */
using System;

namespace DradeZa.Feed.Infrastructure.Interfaces;

public interface IPerformanceObservable<T>
{
    IDisposable Subscribe(Action<T> action);
}

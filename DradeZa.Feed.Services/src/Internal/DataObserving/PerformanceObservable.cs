namespace DradeZa.Feed.Services.Internal.DataObserving;

using System;
using System.Collections.Concurrent;
using System.Reactive.Disposables;
using EnsureThat;
using DradeZa.Feed.Infrastructure.Interfaces;

/// <summary>
/// Performance focused wrapper of a rx subscription.
/// </summary>
public class PerformanceObservable<T> : IPerformanceObservable<T>
{
    #region Fields

    private readonly ConcurrentDictionary<Guid, Action<T>> _actions = new();
    private readonly IDisposable _disposable;

    #endregion

    public PerformanceObservable(IObservable<T> source)
    {
        Ensure.That(source).IsNotNull();

        // There is one upstream subscription for all actions; each payload is passed on to every
        // action registered at that moment.
        _disposable = source.Subscribe(payload =>
        {
            foreach (var value in this._actions.Values)
            {
                value(payload);
            }
        });
    }

    /// <summary>
    /// Subscription method for this observable, returns a disposable that should get disposed if you want to unsubscribe.
    /// </summary>
    /// <param name="action">lambda action if your result has new state</param>
    public IDisposable Subscribe(Action<T> action)
    {
        // A new Guid per call means the same action can be registered more than once, and each
        // registration is removed on its own.
        var id = Guid.NewGuid();
        if (_actions.TryAdd(id, action))
        {
            return Disposable.Create(() => _actions.TryRemove(id, out _));
        }

        // Reached only if TryAdd fails, which would take a Guid clash; disposing the result then
        // does nothing.
        return Disposable.Empty;
    }

    public void Dispose()
    {
        // Only the upstream subscription is dropped; registered actions stay in the dictionary but
        // get no more payloads.
        _disposable?.Dispose();
    }
}

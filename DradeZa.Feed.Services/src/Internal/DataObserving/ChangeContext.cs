using System;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Services.Internal.DataObserving
{
  /// <summary>
  /// Change context of one subscription; its reset action runs at most once.
  /// </summary>
  internal class ChangeContext : IInternalChangeContext
  {
    #region Attributes

    /// Action to be called when reset manually.
    private readonly Action _resetAction;
    private bool _isReset;
    private readonly object _lockObject = new object();

    /// <summary>Initializes a new instance of the <see cref="ChangeContext"/> class.</summary>
    /// <param name="subscriptionKey">Subscription key of the subscription which owns this context.</param>
    /// <param name="resetAction">Delegate of the method that resets the original perisitence context.</param>
    internal ChangeContext(Guid subscriptionKey, Action resetAction)
    {
      SubscriptionKey = subscriptionKey;
      _resetAction = resetAction;
    }

    #endregion

    #region IChangeContext Members

    /// <summary>Subscription key of the subscription.</summary>
    public Guid SubscriptionKey { get; }

    /// <summary>Resets internal state of the subscription once by invoking the reset action.
    /// Returns true if the reset action was invoked.</summary>
    public bool Reset()
    {
      // Without an action the call always returns false and the context is never marked reset.
      if (_resetAction == null)
      {
        return false;
      }
      // The flag is checked and set under the lock, so concurrent callers wait for the action to
      // finish and then get false.
      lock (_lockObject)
      {
        if (_isReset)
        {
          return false;
        }
        _isReset = true;
        _resetAction.Invoke();
        return true;
      }
    }

    /// <summary>The updated instance value.</summary>
    public IDataTransportType UpdatedInstance { get; set; }

    public Guid InstanceKey { get; set; }

    #endregion
  }
}

using System;
using System.Collections.Generic;
using Omg.Dds.Core;
using Renlarex.Dds.NativeInterface.Core;

namespace Renlarex.Dds.Core
{

  /// <summary>
  /// Allows an application to wait until one or more of the attached Condition
  /// objects has a value of TRUE or else until the timeout expires.
  /// </summary>
  /// 
  /// <example>
  /// 
  /// <include file="Examples.xml" path="Examples/WaitSet/Overview/*" />
  /// 
  /// </example>
  public sealed class WaitSet : IDisposable
  {
    /// <summary>
    /// Every public operation forwards to this native wait set, so its lifetime ends with Dispose.
    /// </summary>
    internal NativeWaitSet Native { get; }

    /// <summary>
    /// Creates a WaitSet with default properties.
    /// </summary>
    public WaitSet()
    {
      // A null property asks the native wait set for its default settings.
      Native = new NativeWaitSet(null);
    }

    /// <summary>
    /// Creates a WaitSet with the given properties.
    /// </summary>
    public WaitSet(WaitSetProperty property)
    {
      Native = new NativeWaitSet(property);
    }

    /// <summary>
    /// The conditions attached to this WaitSet.
    /// </summary>
    public IEnumerable<Condition> Conditions => Native.Conditions;

    /// <summary>
    /// Attaches a condition to this WaitSet.
    /// </summary>
    public void AttachCondition(Condition condition)
    {
      Native.AttachCondition(condition);
    }

    /// <summary>
    /// Detaches a condition from this WaitSet.
    /// </summary>
    public bool DetachCondition(Condition condition)
    {
      return Native.DetachCondition(condition);
    }

    /// <summary>
    /// Waits up to maxWait and triggers the event of every active condition.
    /// </summary>
    /// <returns>The number of conditions whose event was triggered.</returns>
    public int Dispatch(Duration maxWait)
    {
      int count = 0;
      // The foreach drives the wait itself, so events fire in the order the native wait returns
      // the active conditions.
      foreach (var condition in Native.Wait(maxWait))
      {
        count++;
        // Each active condition's event is raised on the calling thread before the next one is
        // visited, so a slow handler delays the rest.
        condition.TriggerEvent();
      }

      // Zero means no condition became active within maxWait.
      return count;
    }

    /// <summary>
    /// The async dispatcher's loop calls this once per pass, leaving the native side to wait and
    /// fire events.
    /// </summary>
    internal void DispatchNext()
    {
      Native.DispatchNext();
    }

    /// <summary>
    /// Waits without timeout and triggers the event of every active condition.
    /// </summary>
    /// <returns>The number of conditions whose event was triggered.</returns>
    public int Dispatch()
    {
      return Dispatch(Duration.Infinite);
    }

    /// <summary>
    /// Waits up to maxWait and returns the active conditions.
    /// </summary>
    public IEnumerable<Condition> Wait(Duration maxWait)
    {
      return Native.Wait(maxWait);
    }

    /// <summary>
    /// Waits without timeout and returns the active conditions.
    /// </summary>
    public IEnumerable<Condition> Wait()
    {
      return Wait(Duration.Infinite);
    }

    /// <inheritdoc />
    public void Dispose()
    {
      Native.Dispose();
    }
  }
}

/*
 * Routes named events between parts of the program so that senders and receivers never reference
 * each other. Each of the three static classes handles one argument count and keeps a table from
 * event name to a combined multicast delegate. AddListener and RemoveListener change that table
 * under a lock, and Invoke looks up the name and calls every handler in the chain. Because the
 * generic classes are static, each set of type arguments gets its own table, so a name registered
 * through Messenger<int> is never reached through Messenger<string> or the non-generic Messenger.
 */
using System;
using System.Collections.Generic;

namespace Simulator.Helpers
{
  public delegate void Callback();

  public delegate void Callback<in T>(T arg1);

  public delegate void Callback<in T, in TU>(T arg1, TU arg2);

  public static class Messenger
  {
    /// <summary>
    /// Maps an event name to its delegate chain; a key exists only while at least one handler is
    /// attached, because RemoveListener deletes it when the chain empties.
    /// </summary>
    private static readonly IDictionary<string, Delegate> EventTable = new Dictionary<string, Delegate>();

    public static void AddListener(string eventType, Callback handler)
    {
      lock (EventTable)
      {
        // The null placeholder lets the next line use + in every case, since combining null with a
        // handler yields just that handler.
        if (!EventTable.ContainsKey(eventType))
          EventTable.Add(eventType, null);
        EventTable[eventType] = (Callback) EventTable[eventType] + handler;
      }
    }

    public static void RemoveListener(string eventType, Callback handler)
    {
      lock (EventTable)
      {
        if (!EventTable.ContainsKey(eventType))
          return;
        EventTable[eventType] = (Callback) EventTable[eventType] - handler;
        // Subtracting the last handler leaves null, so the key is dropped. Removing a handler that
        // was never added leaves the chain unchanged.
        if (EventTable[eventType] == null)
          EventTable.Remove(eventType);
      }
    }

    public static void Invoke(string eventType)
    {
      // An unknown name is ignored, so raising an event with no listeners does nothing.
      if (!EventTable.TryGetValue(eventType, out var d))
        return;
      (d as Callback)?.Invoke();
    }
  }

  public static class Messenger<T>
  {
    /// <summary>
    /// Separate from the tables of the other two classes, even for the same event name.
    /// </summary>
    private static readonly IDictionary<string, Delegate> EventTable = new Dictionary<string, Delegate>();

    public static void AddListener(string eventType, Callback<T> handler)
    {
      lock (EventTable)
      {
        if (!EventTable.ContainsKey(eventType))
          EventTable.Add(eventType, null);
        EventTable[eventType] = (Callback<T>) EventTable[eventType] + handler;
      }
    }

    public static void RemoveListener(string eventType, Callback<T> handler)
    {
      lock (EventTable)
      {
        if (!EventTable.ContainsKey(eventType))
          return;
        EventTable[eventType] = (Callback<T>) EventTable[eventType] - handler;
        if (EventTable[eventType] == null)
          EventTable.Remove(eventType);
      }
    }

    public static void Invoke(string eventType, T arg1)
    {
      if (!EventTable.TryGetValue(eventType, out var d))
        return;
      (d as Callback<T>)?.Invoke(arg1);
    }
  }

  public static class Messenger<T, TU>
  {
    private static readonly IDictionary<string, Delegate> EventTable = new Dictionary<string, Delegate>();

    public static void AddListener(string eventType, Callback<T, TU> handler)
    {
      lock (EventTable)
      {
        if (!EventTable.ContainsKey(eventType))
          EventTable.Add(eventType, null);
        EventTable[eventType] = (Callback<T, TU>) EventTable[eventType] + handler;
      }
    }

    public static void RemoveListener(string eventType, Callback<T, TU> handler)
    {
      lock (EventTable)
      {
        if (!EventTable.ContainsKey(eventType))
          return;
        EventTable[eventType] = (Callback<T, TU>) EventTable[eventType] - handler;
        if (EventTable[eventType] == null)
          EventTable.Remove(eventType);
      }
    }

    public static void Invoke(string eventType, T arg1, TU arg2)
    {
      if (!EventTable.TryGetValue(eventType, out var d))
        return;
      (d as Callback<T, TU>)?.Invoke(arg1, arg2);
    }
  }
}

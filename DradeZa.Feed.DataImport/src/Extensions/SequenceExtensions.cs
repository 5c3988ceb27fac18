using System;
using Omg.Types;

namespace DradeZa.Feed.DataImport.Extensions
{
  /// <summary>
  /// Helpers for the sequences that transport types hold.
  /// </summary>
  public static class SequenceExtensions
  {
    /// <summary>
    /// Removes, in place, every entry that matches the predicate; a null sequence is left alone.
    /// </summary>
    public static void FilterByPredicate<TItem>(this ISequence<TItem> sequence, Predicate<TItem> predicate)
    {
      if (sequence == null)
      {
        return;
      }

      for (var i = sequence.Count - 1; i >= 0; i--)
      {
        if (predicate(sequence[i]))
        {
          sequence.RemoveAt(i);
        }
      }
    }
  }
}

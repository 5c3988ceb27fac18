using System;
using System.Collections.Generic;
using System.Linq;
using DradeZa.Feed.DataImport.Extensions;
using Omg.Types;

namespace DradeZa.Feed.DataImport.ServiceContract.Extensions
{
    /// <summary>
    /// Helpers for the lists that transport types hold.
    /// </summary>
    public static class TransportTypeExtensions
    {
        /// <summary>
        /// Removes from the target's list every entry whose key is not among the keys of the source
        /// list, so that only entries still listed in the source stay. A null source gives no keys
        /// to compare with and leaves the list as it is; so does a null list.
        /// </summary>
        public static void CleanTargetListList<TTarget, TList, TItem, TSourceList, TSourceItem, TKey>(this TTarget target, Func<TTarget, TList> getList, Func<TItem, TKey> getKey, TSourceList source, Func<TSourceItem, TKey> getSourceKey)
            where TList : ISequence<TItem>
            where TSourceList : IEnumerable<TSourceItem>
        {
            if (target == null || source == null)
            {
                return;
            }

            var keys = new HashSet<TKey>(source.Select(getSourceKey));
            getList(target).FilterByPredicate(item => !keys.Contains(getKey(item)));
        }

        /// <summary>
        /// <see cref="CleanTargetListList{TTarget,TList,TItem,TSourceList,TSourceItem,TKey}"/> with
        /// the types taken from the arguments.
        /// </summary>
        public static void CleanTargetListList<TTarget, TItem, TSourceItem, TKey>(this TTarget target, Func<TTarget, ISequence<TItem>> getList, Func<TItem, TKey> getKey, IEnumerable<TSourceItem> source, Func<TSourceItem, TKey> getSourceKey)
        {
            CleanTargetListList<TTarget, ISequence<TItem>, TItem, IEnumerable<TSourceItem>, TSourceItem, TKey>(target, getList, getKey, source, getSourceKey);
        }
    }
}

using System.Collections.Generic;
using System.Collections.ObjectModel;

// In the namespace shared by every UI module, so each of them can add ranges to its collections.
namespace MelbeVex.Ui
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// Adds the items one by one, so an ObservableCollection raises one Add per item; returns
        /// the collection.
        /// </summary>
        public static Collection<T> AddRange<T>(this Collection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                collection.Add(item);
            }

            return collection;
        }
    }
}

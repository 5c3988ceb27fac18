// Stand-in for the collection helper of DevExpress.XtraPrinting.Native.
using System;
using System.Collections.Generic;

namespace DevExpress.XtraPrinting.Native
{
    public static class CollectionExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
                action(item);
        }
    }
}

/*
 * Grows a list by appending new T instances or nulls until position index exists, leaving existing
 * items untouched; FillWithDefaultValuesUntilIndex then returns that item, and a negative index
 * adds nothing and throws on access.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Infrastructure.Common;

public static class ListHelper
{
    public static T FillWithDefaultValuesUntilIndex<T>(this IList<T> list, int index) where T : new()
    {
        for (var i = 0; i <= index; i++)
        {
            if (list.Count <= i)
            {
                list.Add(new T());
            }
        }

        return list[index];
    }

    public static void FillWithNullUntilIndex(this IList<GradeOfExecution?> list, int index)
    {
        for (var i = 0; i <= index; i++)
        {
            if (list.Count <= i)
            {
                list.Add(null);
            }
        }
    }
}
